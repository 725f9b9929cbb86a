/*
 * Shows a level-gift box built from a reward string and, when tapped, opens the award panel for
 * the next unclaimed level gift.
 */
using UnityEngine;

public class LevelGift1 : BaseMonoBehaviour {

	public UILabel levelTxt;
	public ItemBox itembox;

	
	// Use this for initialization
	public void Awake () {
		UIEventListener.Get(gameObject).onClick = onClick;
	}
	
	public void show(string resStr){
		gameObject.SetActive(true);
		var reslist = ResInfo.str2itemList(resStr);
		
		itembox.icon.spriteName = "package3";
		itembox.heroBg.spriteName = "iconColor"+reslist[0].baseInfo.appraise;
		itembox.countTxt.text = "x" + StringUtil.formatCount(reslist[0].num);
	}
	
	void onClick (GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		// Gift entries are keyed from 1, so with 2 gifts already claimed this looks up entry 3.
		act_level_gift info = (act_level_gift)Cache.ActLevelGiftList[Data.levelGift.list.Length+1];
		main.showGiftAward1Panel(info, true, true);
		
	}
}
