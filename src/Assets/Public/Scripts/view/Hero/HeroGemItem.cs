/*
 * One hero slot in the gem panel. show(pos, Lock) resets the slot to an empty state and, for a
 * locked slot, shows unlock text from Cache.HeroNumList. show(HeroInfo) fills in the avatar, name,
 * cpi, gem wake level and stars, and hides the hero when given null. Clicking a filled slot asks
 * the panel to clear other selections and show this hero's details, then lights this frame and
 * clears its red tip.
 */
using System;
using UnityEngine;

/// <summary>
/// 宝石面板中的角色头像
/// </summary>
public class HeroGemItem : BaseMonoBehaviour
{

	public UISprite major;
	public BaseAvatar Avatar;
	public UILabel heroNameTxt = null;
	public UILabel cpiTxt = null;
	public GameObject nameBg = null;
	public GameObject red;
	public UISprite starBox;
	public UISprite star;
	public UILabel starLabel;
	public UILabel skillLabel;
	public GameObject select;
	public GameObject selectSign;
	public HeroInfo info;
	public GameObject con;
	public HeroGemPanel panel;
	/// <summary>
	/// Set by show(pos, Lock) and read again by show(HeroInfo) for the lock image, so the slot
	/// version should run first.
	/// </summary>
	public bool isLock = false;
	public GameObject lockImg;
	public UISprite ring;
	public UISprite classSign;

	public int index;

	public void show(int pos,bool Lock)
	{
		isLock = Lock;
		lockImg.SetActive (isLock);
		major.gameObject.SetActive(false);
		Avatar.gameObject.SetActive(false);
		nameBg.SetActive (false);
		starBox.gameObject.SetActive(false);
		skillLabel.gameObject.SetActive (false);
		red.SetActive(false);
		if (isLock) {
			// Cache.HeroNumList is indexed by slot position; a non-null entry gives the level
			// named in the unlock message.
			hero_num limit = (hero_num)Cache.HeroNumList [pos];
			if (limit != null) {
				heroNameTxt.text = String.Format(Manager.Language.GetString("HeroCommon.heroNameTxt.state1"),limit.level);
			} else {
				heroNameTxt.text = Manager.Language.GetString ("HeroCommon.heroNameTxt.state2");
			}
		}
		cpiTxt.text = string.Empty;
		index = pos;
	}

	public void show(HeroInfo hinfo){
		lockImg.SetActive (isLock);
		info = hinfo;
		if (hinfo == null) {
			hideHero ();
			return;
		}
		//非主角背景特殊处理
		if (hinfo.pos > 0) {
			UISprite sprite = GetComponent<UISprite> ();
			sprite.spriteName = "StoneTable";
			UISprite selectBg = select.GetComponent<UISprite> ();
			selectBg.spriteName = "StoneTableclick";
		}
		nameBg.SetActive(true);
		// A hero with upgrade_level 3 is shown as the quality-colored name followed by "+3".
		heroNameTxt.text = info.upgrade_level > 0 ? HeroConstants.getHeroName(info.name, info.quality) + "+" + info.upgrade_level : HeroConstants.getHeroName(info.name, info.quality);
		Avatar.gameObject.SetActive (true);
		Avatar.show (hinfo.mod);

		major.spriteName = "type"+info.baseInfo.weapon_type;
		major.gameObject.SetActive(true);
		cpiTxt.gameObject.SetActive (true);
		cpiTxt.text = string.Empty+hinfo.cpi;
		checkTip ();
		
		string text = string.Format(Manager.Language.GetString("HeroGemItem.skillLabel"), info.gem_wake);
		if (info.gem_level > 0) {
			// The gem level is appended in yellow using NGUI color markup.
			text += " [ffff00]Lv." + info.gem_level + "[-]";
		}
		skillLabel.text = text;
		skillLabel.gameObject.SetActive (info.gem_wake > 0);
		starLabel.text = info.getWakeLevel() + string.Empty;
		starBox.gameObject.SetActive (info.wake_level > 0);
		// The ring sprite is one step ahead of the star sprite: star_step 2 gives "Ring3" and
		// "Star2".
		starBox.spriteName = "Ring" + (info.star_step + 1);
		star.spriteName = "Star" + info.star_step;
		classSign.spriteName = HeroConstants.getClassStr (hinfo.baseInfo);
		ring.gameObject.SetActive (!GlobalTools.isBanshu);
	}
    

	public void Awake()
	{
		UIEventListener.Get (con).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// Empty slots, where info is null, ignore clicks apart from the sound.
		if (info != null) {
			showSelect ();
		}
	}


	/// <summary>
	/// 选中时的方框
	/// </summary>
	public void showSelect()
	{
		// The panel clears every slot's selection first, so only this frame stays lit.
		panel.hideSelect ();
		panel.showSelectInfo (info, this);
		select.SetActive (true);
		selectSign.SetActive (true);

		// The red tip is cleared on selection, and checkTip leaves it off while select is active.
		red.SetActive (false);
	}

	private void hideHero()
	{
		hideSelect ();
		starBox.gameObject.SetActive(false);
		lockImg.SetActive (false);
		major.gameObject.SetActive(false);
		Avatar.gameObject.SetActive (false);
		heroNameTxt.text = Manager.Language.GetString("HeroCommon.heroNameTxt.state4");
		cpiTxt.gameObject.SetActive (false);
		ring.gameObject.SetActive (false);
	}

	public void hideSelect()
	{
		select.SetActive (false);
		selectSign.SetActive (false);
	}

	/// <summary>
	/// 是否在宝石下一级提示列表中
	/// </summary>
	public void checkTip()
	{
		if (!select.gameObject.activeSelf && info != null) {
			// The red tip lights when this hero's pid is in Data.hero.gemTipHero.
			red.SetActive (Data.hero.gemTipHero.IndexOf (info.pid) != -1);
		}
	}
}
