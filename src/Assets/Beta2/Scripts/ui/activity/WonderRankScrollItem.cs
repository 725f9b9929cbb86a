/*
 * One rank-reward tier row: it shows the tier's reward boxes, its starting rank and its first
 * value, and sets the Get button from the player's rank info. The button is usable only when the
 * tier's start equals the player's rank and state is 1. A state of 2 swaps the button for the
 * taken label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class WonderRankScrollItem : BaseMonoBehaviour {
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
		public ActivityData.ActBoxInfo _info;
		public ActivityData.RankInfo _mInfo;
		public string actId;
		UILabel txt;

		public void  Awake ()
		{
				txt = transform.FindChild ("getBtn/txt").GetComponent<UILabel> ();
				txt.text = Manager.Language.GetString ("BtnGet");
				UIEventListener.Get (getBtn.gameObject).onClick = onClick;
		}
	
		void onClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);
				if (go == getBtn.gameObject) {
						// The row switches to taken and sets state 2 before any server reply
						// arrives.
						getBtn.gameObject.SetActive (false);
						getTxt.gameObject.SetActive (true);
						_mInfo.state = 2;						
						JsonData msg = new JsonData ();
						// The request's type field carries the rank info's id.
						msg ["type"] = _mInfo.id;
						Socket.Send (CMD.ActRank_reward, msg);
				}
			
		}
	
		public void show (ActivityData.ActBoxInfo info, ActivityData.RankInfo mInfo)
		{
				_info = info;
				_mInfo = mInfo;
				if (itemList == null) {
						itemList = new ArrayList () {item1, item2, item3, item4, item5, item6};
				}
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
		
				grid.Reposition ();
				// For example, tier start 3 with player rank 5 gives a visible but disabled
				// button. With rank 3, state 1 enables the button, state 2 hides it for the taken
				// label, and any other state leaves it visible but disabled.
				if (info.start != mInfo.rank ) {
						getBtn.gameObject.SetActive (true);						
						getBtn.isEnabled = false;
						getTxt.gameObject.SetActive (false);						
				} else {						
						getBtn.gameObject.SetActive (mInfo.state != 2);
						getTxt.gameObject.SetActive (mInfo.state == 2);
						getBtn.isEnabled = mInfo.state == 1;
				}
				
				titleTxt.text = string.Format (Manager.Language.GetString ("WonderRankScrollItem.titleTxt"), info.start);
				countTxt.text = info.first;
		}

		public void showTaken ()
		{
				// Redraws the button from the current state. Unlike show, the mismatched-rank
				// branch leaves the taken label as it was.
				if (_info.start != _mInfo.rank) {
						getBtn.gameObject.SetActive (true);
						getBtn.isEnabled = false;
				} else {
						getBtn.gameObject.SetActive (_mInfo.state != 2);
						getTxt.gameObject.SetActive (_mInfo.state == 2);
						getBtn.isEnabled = _mInfo.state == 1;
				}
		}
}
