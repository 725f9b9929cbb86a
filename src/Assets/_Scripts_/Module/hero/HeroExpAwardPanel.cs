/*
 * Pops up a notice for a reached hero-level or equipment bonus tier. Each show overload activates
 * the panel and writes a title and three localized lines. The first two lines come from the given
 * tier, and the third comes from the next tier in the cache. It then plays a scale tween and a
 * star animation. Clicking the black object hides the panel. Awake must run before show, because
 * show writes to labels that Awake finds by child path.
 */
using System;
using UnityEngine;

public class HeroExpAwardPanel : BaseMonoBehaviour
{
	public GameObject black;

	public UILabel descTxt1;

	public UILabel descTxt2;

	public UILabel descTxt3;

	public GameObject effect;

	public UISpriteAnimation winStar;

	private UILabel title;

	private UILabel defaultTxt;

	public void Awake()
	{
		// The child paths are fixed, so if the prefab hierarchy changes, FindChild returns null
		// and GetComponent throws.
		this.title = base.transform.FindChild("bg/descSp/Label").GetComponent<UILabel>();
		this.defaultTxt = base.transform.FindChild("bg/Label").GetComponent<UILabel>();
		this.defaultTxt.text = Manager.Language.GetString("ClickCancelTip");
		// Only the black object is wired to this handler, so the go == black branch is the only
		// way a click closes the panel.
		UIEventListener.Get(this.black).onClick = new UIEventListener.VoidDelegate(this.onClick);
	}

	public void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == this.black)
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Both animations restart from the beginning on each call, so repeated shows replay them. The
	/// star hides itself when it finishes through a one-shot delegate (the true argument), so
	/// handlers do not accumulate across shows.
	/// </summary>
	private void showEffect()
	{
		SoundUtils.PlaySFX("win");
		this.effect.SetActive(true);
		this.winStar.gameObject.SetActive(true);
		TweenScale component = this.effect.GetComponent<TweenScale>();
		component.duration = 0.5f;
		component.delay = 0f;
		component.enabled = true;
		component.ResetToBeginning();
		component.PlayForward();
		this.winStar.ResetToBeginning();
		this.winStar.Play();
		EventDelegate.Add(this.winStar.onFinished, delegate
		{
			this.winStar.gameObject.SetActive(false);
		}, true);
	}

	public void show(hero_level_bonus info)
	{
		base.gameObject.SetActive(true);
		this.title.text = Manager.Language.GetString("HeroExpAwardPanel.exp.title");
		this.descTxt1.text = string.Format(Manager.Language.GetString("HeroExpAwardPanel.exp.descTxt1"), info.level_req, info.num_req);
		this.descTxt2.text = string.Format(Manager.Language.GetString("HeroExpAwardPanel.exp.descTxt2"), info.bonus_rate);
		// The next tier is read at id + 1, and the final-tier text is used once id is no longer
		// below the list count. For example, id 3 with a count of 5 reads entry 4.
		if (info.id < Cache.HeroLevelBonusList.Count)
		{
			hero_level_bonus hero_level_bonus = (hero_level_bonus)Cache.HeroLevelBonusList[info.id + 1];
			this.descTxt3.text = string.Format(Manager.Language.GetString("HeroExpAwardPanel.exp.descTxt3.state1"), hero_level_bonus.level_req, hero_level_bonus.num_req);
		}
		else
		{
			this.descTxt3.text = Manager.Language.GetString("HeroExpAwardPanel.exp.descTxt3.state2");
		}
		// Both effects are switched off before showEffect turns them back on, so each show starts
		// them from a hidden state.
		this.effect.SetActive(false);
		this.winStar.gameObject.SetActive(false);
		this.showEffect();
	}

	public void show(new_equip_bonus info, int bonusAll)
	{
		base.gameObject.SetActive(true);
		this.title.text = Manager.Language.GetString("HeroExpAwardPanel.equ.title");
		// effect_base is offset by one before it is passed to getHeroName together with color.
		this.descTxt1.text = string.Format(Manager.Language.GetString("HeroExpAwardPanel.equ.descTxt1"), HeroConstants.getHeroName(info.color, info.effect_base + 1), info.enhance);
		this.descTxt2.text = string.Format(Manager.Language.GetString("HeroExpAwardPanel.equ.descTxt2"), bonusAll);
		if (info.id < Cache.NewEquipBonusList.Count)
		{
			new_equip_bonus new_equip_bonus = (new_equip_bonus)Cache.NewEquipBonusList[info.id + 1];
			this.descTxt3.text = string.Format(Manager.Language.GetString("HeroExpAwardPanel.equ.descTxt3.state1"), HeroConstants.getHeroName(new_equip_bonus.color, new_equip_bonus.effect_base + 1), new_equip_bonus.enhance);
		}
		else
		{
			this.descTxt3.text = Manager.Language.GetString("HeroExpAwardPanel.equ.descTxt3.state2");
		}
		this.effect.SetActive(false);
		this.winStar.gameObject.SetActive(false);
		this.showEffect();
	}
}
