/*
 * One target row: it fills up to six reward boxes from the target's res string and colours the
 * title and progress count. It then shows either a Go button that opens the guide menu or a Get
 * button that sends the reward request. The server reply is handled by TargetPanel, which re-shows
 * or removes this row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class TargetScrollItem : BaseMonoBehaviour {
		public UIButton getBtn;
		public UIButton goBtn;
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
		/// <summary>
		/// Built lazily in show from the six box fields, so box order runs from item1 to item6.
		/// </summary>
		ArrayList itemList;
	
		/// <summary>
		/// Read back by TargetScrollView.showUpdate to find this row by id.
		/// </summary>
		public ActivityData.TargetList _info;
	
		UILabel goBtnTxt;
		UILabel getBtnTxt;

		public void  Awake ()
		{
				goBtnTxt = goBtn.transform.FindChild ("txt").GetComponent<UILabel> ();
				getBtnTxt = getBtn.transform.FindChild ("txt").GetComponent<UILabel> ();
				goBtnTxt.text = Manager.Language.GetString ("BtnGoto");
				getBtnTxt.text = Manager.Language.GetString ("BtnGet");
				getTxt.text = Manager.Language.GetString ("BtnGeted");
				UIEventListener.Get (getBtn.gameObject).onClick = onClick;
				UIEventListener.Get (goBtn.gameObject).onClick = onClick;
				
				// The taken label starts hidden, and show never turns it on.
				getTxt.gameObject.SetActive (false);
		}
	
		void onClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);
				if (go == getBtn.gameObject) {
						JsonData msg = new JsonData ();
						msg ["id"] = _info.id;
						Socket.Send (CMD.ActTarget_reward, msg);
				} else if (go == goBtn.gameObject) {
						main.indexPanel.showPanelByMenu (_info.target_info.guide_menu);
				}
		}
	
		public void show (ActivityData.TargetList info)
		{
				_info = info;
				if (itemList == null) {
						itemList = new ArrayList () {item1, item2, item3, item4, item5, item6};
				}
				for (int i=0; i<itemList.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.gameObject.SetActive (false);
				}
				List<ItemInfo> list = ResInfo.str2itemList (info.target_info.res);
				// Expects at most six reward entries, one per box; boxes past the entry count stay
				// hidden.
				for (int i=0; i<list.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.show (list [i], true);
						item.gameObject.SetActive (true);
				}

				getBtn.gameObject.SetActive (true);			
				grid.Reposition ();
	
				string color = "00ff00";
				// For example, num 3 and max 5 give white text "3 / 5" and the Go button, if the
				// menu's level is open. Num 5 and max 5 give green text and the Get button.
				if (_info.num < _info.max) {
						color = "ffffff";
				}
				goBtn.gameObject.SetActive (_info.num<_info.max && main.indexPanel.checkLevelOpen (_info.target_info.guide_menu));				
				getBtn.gameObject.SetActive (_info.num >= _info.max);
				titleTxt.text = "[" + color + "]" + info.target_info.title + "[-]";
				
				countTxt.text = "[" + color + "]" + _info.num + " / " + _info.max + "[-]";
		}
}
