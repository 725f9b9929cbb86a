/*
 * Shows one hero's row in a list. show copies a HeroInfo into sprites, labels and button states,
 * and keeps it so that ButtonClick can pass the same hero to the owning list's awake, experience
 * or upgrade panel, or to the card panel. Awake wires all five clickable objects to ButtonClick,
 * so show must run before a click for _info to be set.
 */
using UnityEngine;
using LitJson;

public class HerolistItem : BaseMonoBehaviour
{
	/// <summary>
	/// The owning list, which opens the awake, experience and upgrade panels for this row's hero.
	/// </summary>
	public HeroAwakeList list;

	public UISprite jinhua;
	public UISprite juexing;
	public UISprite major;
	public UISprite star;
	public UISprite starGray;
	public HeroBox hero;
	public UILabel starTxt;
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel fightTxt;
	public UILabel jinhuaTxt;
	public UIButton awakeBtn;
	public UIButton upBtn;
	public UIButton selfBtn;
	public UIButton expBtn;

	public GameObject online;

	/// <summary>
	/// The hero from the last show call. It is null until show runs.
	/// </summary>
	private HeroInfo _info;

	public void Awake ()
	{
		UIEventListener.Get(awakeBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get(upBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get(selfBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get(expBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get( hero.gameObject).onClick = ButtonClick;
	}

	private void ButtonClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);

		// Clicks are matched in turn. upBtn matches none of the earlier checks, so it reaches the
		// final branch and opens the upgrade panel.
		if (awakeBtn.gameObject == go) {
			list.showAwakePanel(_info);
		}else if(hero.gameObject ==go){
			main.showCardPanel(_info);
		}else if (selfBtn.gameObject == go) {
		}else if(expBtn.gameObject ==go){
			list.showExpPanel(_info);
		}else{
			list.showUpgradePanel(_info);
		}
	}

	public void show (HeroInfo info)
	{
		_info = info;

		jinhua.spriteName = HeroConstants.getQualityGradeUp (info.upgrade_level);
		major.spriteName = HeroConstants.getMajor (info.baseInfo);
		hero.show (info.mod+string.Empty, info.baseInfo.appraise, false);
		// The star and awakening sprites show only when wake_level is above zero. The evolution
		// badge shows only when upgrade_level is above zero: level 0 hides it, and level 2 shows
		// it as "+2".
		star.gameObject.SetActive (info.wake_level > 0);
		jinhua.gameObject.SetActive (info.upgrade_level > 0);
		juexing.gameObject.SetActive (info.wake_level > 0);
		online.SetActive(Data.hero.isOnline(info));

		starTxt.text = info.wake_level + string.Empty;
		nameTxt.text = "" + ItemConstants.getColorNameByQuality(info.name,info.quality);
		levelTxt.text = "" + info.level;
		fightTxt.text = "战力 " + info.cpi;
		jinhuaTxt.text = "+" + info.upgrade_level + string.Empty;

		// selfBtn and upBtn never show together. A hero whose master is 1 gets selfBtn, and every
		// other hero gets upBtn.
		selfBtn.gameObject.SetActive (info.master == 1);
		upBtn.gameObject.SetActive (!selfBtn.gameObject.activeSelf);

		selfBtn.isEnabled = false;
		long count = Data.bag.getItemCount (info.baseInfo.hero_card);
		hero_upgrade upgrade = Cache.getUpgradeByQuality(info.quality,info.upgrade_level + 1);

		// upgrade is null when no next upgrade level exists for this quality. Otherwise the button
		// needs at least card_num hero cards: 5 cards against card_num 10 leaves it disabled.
		upBtn.isEnabled = upgrade != null && count >= upgrade.card_num;

		// Enabled when the bag holds any of the three experience card items.
		expBtn.isEnabled = Data.bag.getItemCount ("exp_hero_card_1") > 0 || Data.bag.getItemCount ("exp_hero_card_2") > 0 || Data.bag.getItemCount ("exp_hero_card_3") > 0;

		hero_awake awakeInfo = (hero_awake)(Cache.HeroAwakeList[_info.wake_id + 1]);
		hero_awake_appraise appraise = (hero_awake_appraise)Cache.HeroAwakeAppraiseList[_info.quality];
	
		ItemInfo appraiseInfo = ResInfo.str2item(appraise.req);
	}
}
