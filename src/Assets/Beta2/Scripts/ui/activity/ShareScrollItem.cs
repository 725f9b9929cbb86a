/*
 * Shows one share-reward row: show stores the share info, fills the reward slots parsed from its
 * reward string, and sets the title, progress count and claim button from its state. Clicking the
 * button plays a sound and opens the lucky-share panel with the stored info, and showTaken later
 * switches the row to its claimed look.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShareScrollItem : BaseMonoBehaviour {
		public UIButton getBtn;
		public UILabel titleTxt;
		public UILabel getTxt;
		public UILabel countTxt;
		public ItemBox item1;
		public ItemBox item2;
		public ItemBox item3;
		public ItemBox item4;
		public ItemBox item5;
		public ItemBox item6;
		public UIGrid grid;
		ArrayList itemList;
	
		public ActivityData.ShareInfo _info;
	
		UILabel getBtnTxt;

		public void  Awake (){
				getBtnTxt = getBtn.transform.FindChild ("txt").GetComponent<UILabel> ();
				getBtnTxt.text = Manager.Language.GetString ("BtnGet");
				getTxt.text = Manager.Language.GetString ("BtnGeted");
				UIEventListener.Get (getBtn.gameObject).onClick = onClick;
		}

		void onClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);
				if (go == getBtn.gameObject) {
						main.showLuckySharePanel (_info);
				}
		}
	
		public void show (ActivityData.ShareInfo info)
		{
				_info = info;
				// The slot list is built once, on the first show, so the reward slots keep the
				// fixed order item1 to item6.
				if (itemList == null) {
						itemList = new ArrayList () {item1, item2, item3, item4, item5, item6};
				}
				// Every slot is hidden first, so slots from an earlier, longer reward list don't
				// stay visible.
				for (int i=0; i<itemList.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.gameObject.SetActive (false);
				}
				List<ItemInfo> list = ResInfo.str2itemList (info.res);
				for (int i=0; i<list.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.show (list [i], true);
						item.gameObject.SetActive (true);
				}
		
				// Repositioning after the slots are toggled makes the grid lay out only the active
				// boxes.
				grid.Reposition ();
				// State 2 hides the button and shows the claimed label; state 1 shows an enabled
				// button; any other state shows it disabled.
				getBtn.gameObject.SetActive (info.state!=2);
				getTxt.gameObject.SetActive (info.state==2);
				titleTxt.text = info.name;
				getBtn.isEnabled = info.state == 1;
				string color = "00ff00";
				if (info.state != 2) {
						color = "ffffff";
				}
				// For example, num 3, max 5 and state 2 give "[00ff00]3 / 5[-]", the count in
				// green.
				countTxt.text = "[" + color + "]" + info.num + " / " + info.max + "[-]";
		}
	
		/// <summary>
		/// Relies on show having run first, since it reads the stored _info.
		/// </summary>
		public void showTaken ()
		{
				_info.state = 2;
				getBtn.gameObject.SetActive (_info.state != 2);
				getTxt.gameObject.SetActive (_info.state == 2);
		}
}
