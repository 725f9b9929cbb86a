/*
 * Draws one slot in the bag grid and shows a tooltip while the slot is held down. show stores the
 * ItemInfo. Hero items get a hero portrait and a lock sign, and all other items get a quality box
 * and an icon. The slot shows a compose arrow when enough items are owned, and shows a count label
 * when there is more than one.
 */
using System;
using UnityEngine;
using Vectrosity;



public class BagItem : BaseMonoBehaviour {

	public ItemInfo info;
	public UILabel itemCount;
	/// <summary>
	/// 选中
	/// </summary>
	public GameObject select;
	public GameObject lockSign;
	public UISprite arrow;
	public UISprite box;
	public UISprite icon;
	public HeroBox hero;
	public void Awake() {
		UIEventListener.Get (this.gameObject).onPress = onPress;
	}

	void onPress(GameObject go,bool state) {
		if (state) {
			string str;
			if (info.baseInfo.type == ItemInfo.TypeEquip) {
				// Equipment adds its level after the name, so a level 3 item reads as the coloured
				// name, "+3", and then the description on the next line.
				str = string.Format("{0}+{1}\n{2}", ItemConstants.getColorNameByQuality(info), info.level, info.baseInfo.desc);
			} else {
				str = string.Format("{0}\n{1}", ItemConstants.getColorNameByQuality(info), info.baseInfo.desc);
			}
			UITooltip.Show(str);
		} else {
			// Releasing the press hides the tooltip again.
			UITooltip.Hide();
		}
	}

	public void show(ItemInfo mInfo) {

		info = mInfo;
		if (info.baseInfo.type == ItemInfo.TypeHero) {
			box.gameObject.SetActive(false);
			hero.show(info.baseInfo.icon, info.baseInfo.appraise, false);
			lockSign.SetActive(mInfo.is_lock == 1);
		} else {
			hero.hide();
			box.gameObject.SetActive(true);
			icon.gameObject.SetActive(true);
			box.spriteName = ItemConstants.getBoxNameByQuality (info.baseInfo.appraise);
			Res.showItemIcon (icon, info.baseInfo.icon + string.Empty, true);
			lockSign.SetActive(false);
		}
		if (!string.IsNullOrEmpty (mInfo.baseInfo.compose)) {
			// The part of compose before the first colon is the amount needed. For "10:…", owning
			// 12 shows the arrow and owning 9 hides it.
			int num = Convert.ToInt32 (StringUtil.Split (mInfo.baseInfo.compose, ":") [0]);
			arrow.gameObject.SetActive(mInfo.num >= num);
		} else {
			arrow.gameObject.SetActive(false);
		}
		// The text is still written when hidden, so a single item keeps "x 1" in an inactive
		// label.
		itemCount.gameObject.SetActive (info.num > 1);
		itemCount.text = "x " + info.num;
	}

}
