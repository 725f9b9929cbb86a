/*
 * Shows the bonus tier currently held, for hero levels or for equipment, together with the next
 * tier to aim for and a summed value line. Both buttons only hide the panel. Each show overload
 * sets the title and captions, then branches on whether info is null. With info, it reads the
 * following tier from the cache while id is below the list count. Without info, it presents cache
 * entry 1 as the first target. Awake must run before show, because it resolves by child path the
 * labels that show writes to.
 */
using System;
using UnityEngine;

public class HeroExpWelfarePanel : BaseMonoBehaviour
{
	public UILabel descTxt1;

	public UILabel descTxt2;

	public UILabel descTxt3;

	public UILabel cpiTxt;

	public GameObject closeBtn;

	public GameObject okBtn;

	private UILabel title;

	private UILabel cpiDefaultTxt;

	private UILabel defaultTxt;

	private UILabel okBtnTxt;

	public void Awake()
	{
		this.title = base.transform.FindChild("BG/title").GetComponent<UILabel>();
		this.cpiDefaultTxt = this.cpiTxt.transform.FindChild("Label").GetComponent<UILabel>();
		this.defaultTxt = base.transform.FindChild("BG/Label").GetComponent<UILabel>();
		this.okBtnTxt = this.okBtn.transform.FindChild("Label").GetComponent<UILabel>();
		this.okBtnTxt.text = Manager.Language.GetString("BtnEnsure");
		// Both buttons share one handler, and each branch only deactivates the panel.
		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.okBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
	}

	public void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == this.closeBtn)
		{
			base.gameObject.SetActive(false);
		}
		else if (go == this.okBtn)
		{
			base.gameObject.SetActive(false);
		}
	}

	public void show(hero_level_bonus info)
	{
		base.gameObject.SetActive(true);
		this.title.text = Manager.Language.GetString("HeroExpWelfarePanel.exp.title");
		this.cpiDefaultTxt.text = Manager.Language.GetString("HeroExpWelfarePanel.exp.cpiDefaultTxt");
		this.defaultTxt.text = Manager.Language.GetString("HeroExpWelfarePanel.exp.defaultTxt");
		if (info != null)
		{
			this.descTxt1.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.exp.descTxt1.state1"), info.level_req, info.num_req);
			this.descTxt2.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.exp.descTxt2"), info.bonus_rate);
			// The next tier is taken from id + 1 while id is below the count. Otherwise the
			// final-tier text replaces it.
			if (info.id < Cache.HeroLevelBonusList.Count)
			{
				hero_level_bonus hero_level_bonus = (hero_level_bonus)Cache.HeroLevelBonusList[info.id + 1];
				this.descTxt3.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.exp.descTxt3.state1"), hero_level_bonus.level_req, hero_level_bonus.num_req);
			}
			else
			{
				this.descTxt3.text = Manager.Language.GetString("HeroExpWelfarePanel.exp.descTxt3.state2");
			}
			this.cpiTxt.gameObject.SetActive(true);
			// Sums level_bonus_cpi over fightList slots 1 through fight_max inclusive, so slot 0
			// is never read. For example, fight_max 3 with heroes in slots 1 and 3 worth 10 and 25
			// shows 35, and an empty slot 2 is skipped.
			int num = 0;
			for (int i = 1; i <= Data.role.fight_max; i++)
			{
				if (Data.hero.fightList[i] != null)
				{
					HeroInfo heroInfo = (HeroInfo)Data.hero.fightList[i];
					if (heroInfo != null)
					{
						num += heroInfo.level_bonus_cpi;
					}
				}
			}
			this.cpiTxt.text = num.ToString();
		}
		else
		{
			this.descTxt1.text = Manager.Language.GetString("HeroExpWelfarePanel.exp.descTxt1.state2");
			this.descTxt2.text = string.Empty;
			// With no tier held, cache entry 1 is shown as the first target, descTxt2 is blanked
			// and the summed value is hidden.
			hero_level_bonus hero_level_bonus2 = (hero_level_bonus)Cache.HeroLevelBonusList[1];
			this.descTxt3.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.exp.descTxt3.state1"), hero_level_bonus2.level_req, hero_level_bonus2.num_req);
			this.cpiTxt.gameObject.SetActive(false);
		}
	}

	public void show(new_equip_bonus info, int bonusAll)
	{
		base.gameObject.SetActive(true);
		this.title.text = Manager.Language.GetString("HeroExpWelfarePanel.equ.title");
		this.cpiDefaultTxt.text = Manager.Language.GetString("HeroExpWelfarePanel.equ.cpiDefaultTxt");
		this.defaultTxt.text = Manager.Language.GetString("HeroExpWelfarePanel.equ.defaultTxt");
		if (info != null)
		{
			this.cpiTxt.gameObject.SetActive(true);
			this.descTxt1.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.equ.descTxt1.state1"), HeroConstants.getHeroName(info.color, info.effect_base + 1), info.enhance);
			if (info.id < Cache.NewEquipBonusList.Count)
			{
				// Beyond descTxt2, the next tier also feeds descTxt3, which shows the current and
				// next bonus_rate side by side.
				new_equip_bonus new_equip_bonus = (new_equip_bonus)Cache.NewEquipBonusList[info.id + 1];
				this.descTxt2.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.equ.descTxt2.state1"), HeroConstants.getHeroName(new_equip_bonus.color, new_equip_bonus.effect_base + 1), new_equip_bonus.enhance);
				this.descTxt3.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.equ.descTxt3.state1"), info.bonus_rate, new_equip_bonus.bonus_rate);
			}
			else
			{
				this.descTxt2.text = Manager.Language.GetString("HeroExpWelfarePanel.equ.descTxt2.state2");
				// At the final tier only the current bonus_rate is formatted.
				this.descTxt3.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.equ.descTxt3.state2"), info.bonus_rate);
			}
		}
		else
		{
			this.descTxt1.text = Manager.Language.GetString("HeroExpWelfarePanel.equ.descTxt1.state2");
			new_equip_bonus new_equip_bonus2 = (new_equip_bonus)Cache.NewEquipBonusList[1];
			this.descTxt2.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.equ.descTxt2.state1"), HeroConstants.getHeroName(new_equip_bonus2.color, new_equip_bonus2.effect_base + 1), new_equip_bonus2.enhance);
			// 0 fills the current-rate slot because no tier is held yet.
			this.descTxt3.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.equ.descTxt3.state1"), 0, new_equip_bonus2.bonus_rate);
		}
		// The value line is shown on every path, including the null-info one, and bonusAll is
		// formatted as a percentage. For example, 12 is shown as "12%".
		this.cpiTxt.gameObject.SetActive(true);
		this.cpiTxt.text = string.Format("{0}%", bonusAll);
	}
}
