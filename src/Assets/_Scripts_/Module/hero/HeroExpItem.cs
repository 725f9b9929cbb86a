/*
 * Drives one slot in the hero experience list. A slot shows a hero's avatar, name, class sign,
 * weapon type, cpi and level, or an empty or locked placeholder. Clicking a slot that holds a hero
 * tells the owning HeroExpPanel to clear selections and show this hero's details, then highlights
 * this slot. panel must be assigned before any click, which HeroExpScrollView.addItem does before
 * calling show.
 */
using UnityEngine;

public class HeroExpItem : BaseMonoBehaviour
{
	public UISprite major;

	public BaseAvatar Avatar;

	public UILabel heroNameTxt;

	public UILabel cpiTxt;

	public GameObject nameBg;

	public UISprite ring;

	public UISprite classSign;

	public UILabel levelLabel;

	public GameObject select;

	public GameObject selectSign;

	public HeroInfo info;

	public GameObject con;

	public HeroExpPanel panel;

	public bool isLock;

	public GameObject lockImg;

	public int index;

	public void Awake()
	{
		UIEventListener.Get(this.con).onClick = new UIEventListener.VoidDelegate(this.onClick);
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// A click is ignored while info is null.
		if (this.info != null)
		{
			this.showSelect();
		}
	}

	public void showSelect()
	{
		// The panel is asked to clear selections before this slot's own highlight objects are
		// switched on.
		this.panel.hideSelect();
		this.panel.showSelectInfo(this.info, this);
		this.select.SetActive(true);
		this.selectSign.SetActive(true);
	}

	public void show(HeroInfo hinfo)
	{
		this.info = hinfo;
		if (hinfo == null)
		{
			this.hideHero();
			return;
		}
		// Only heroes with a positive pos swap the background and highlight sprites to the
		// StoneTable pair.
		if (hinfo.pos > 0)
		{
			UISprite component = base.GetComponent<UISprite>();
			component.spriteName = "StoneTable";
			UISprite component2 = this.select.GetComponent<UISprite>();
			component2.spriteName = "StoneTableclick";
		}
		this.classSign.spriteName = HeroConstants.getClassStr(hinfo.baseInfo);
		this.ring.gameObject.SetActive(!GlobalTools.isBanshu);
		this.nameBg.SetActive(true);
		// "+N" is appended only when upgrade_level is positive. For example, upgrade_level 2
		// yields the name followed by "+2", while 0 yields the plain name.
		this.heroNameTxt.text = ((this.info.upgrade_level <= 0) ? HeroConstants.getHeroName(this.info.name, this.info.quality) : (HeroConstants.getHeroName(this.info.name, this.info.quality) + "+" + this.info.upgrade_level));
		this.Avatar.gameObject.SetActive(true);
		this.Avatar.show(hinfo.mod);
		this.major.spriteName = "type" + this.info.baseInfo.weapon_type;
		this.major.gameObject.SetActive(true);
		this.cpiTxt.gameObject.SetActive(true);
		// Concatenating with an empty string turns the numeric cpi into label text.
		this.cpiTxt.text = string.Empty + hinfo.cpi;
		this.showLevel();
	}

	/// <summary>
	/// Shows a slot without a hero. When it is locked, the label shows the level of the hero_num
	/// entry at pos, or a fallback text if that entry is null. The cpi text is cleared in either
	/// case.
	/// </summary>
	public void show(int pos, bool Lock)
	{
		this.isLock = Lock;
		this.lockImg.SetActive(this.isLock);
		this.major.gameObject.SetActive(false);
		this.Avatar.gameObject.SetActive(false);
		this.nameBg.SetActive(false);
		this.levelLabel.gameObject.SetActive(false);
		this.ring.gameObject.SetActive(false);
		if (this.isLock)
		{
			hero_num hero_num = (hero_num)Cache.HeroNumList[pos];
			if (hero_num != null)
			{
				this.heroNameTxt.text = string.Format(Manager.Language.GetString("HeroCommon.heroNameTxt.state1"), hero_num.level);
			}
			else
			{
				this.heroNameTxt.text = Manager.Language.GetString("HeroCommon.heroNameTxt.state2");
			}
		}
		this.cpiTxt.text = string.Empty;
		this.index = pos;
	}

	private void hideHero()
	{
		this.hideSelect();
		this.levelLabel.gameObject.SetActive(false);
		this.lockImg.SetActive(false);
		this.major.gameObject.SetActive(false);
		this.Avatar.gameObject.SetActive(false);
		this.heroNameTxt.text = Manager.Language.GetString("HeroCommon.heroNameTxt.state4");
		this.cpiTxt.gameObject.SetActive(false);
		this.ring.gameObject.SetActive(false);
	}

	public void hideSelect()
	{
		this.select.SetActive(false);
		this.selectSign.SetActive(false);
	}

	public void showLevel()
	{
		// The level label's visibility follows GlobalTools.isBanshu, the same flag that controls
		// the ring in show.
		this.levelLabel.gameObject.SetActive(!GlobalTools.isBanshu);
		this.levelLabel.text = this.info.level.ToString();
	}
}
