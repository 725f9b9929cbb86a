/*
 * One VIP reward row: it fills up to six reward boxes from the reward's res string, titles itself
 * with the VIP level, and shows the Get button only while the role's vip_gift is 1. The claim
 * request carries no payload, and VipPanel handles the reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VipScrollItem : BaseMonoBehaviour {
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
		public act_vip_reward _info;
		UILabel getBtnTxt;

		public void  Awake ()
		{
				getBtnTxt = getBtn.transform.FindChild ("txt").GetComponent<UILabel> ();
				getBtnTxt.text = Manager.Language.GetString ("BtnGet");
				getTxt.text = Manager.Language.GetString ("BtnGeted");
				UIEventListener.Get (getBtn.gameObject).onClick = onClick;
		}
	
		void onClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);
				if (go == getBtn.gameObject) {
						Socket.Send (CMD.ActVip_reward);
				}
			
		}
	
		public void show (act_vip_reward info)
		{
				_info = info;
				if (itemList == null) {
						itemList = new ArrayList () {item1, item2, item3, item4, item5, item6};
				}
				for (int i=0; i<itemList.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.gameObject.SetActive (false);
				}
				// Expects at most six reward entries, one per box.
				List<ItemInfo> list = ResInfo.str2itemList (info.res);
				for (int i=0; i<list.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.show (list [i], true);
						item.gameObject.SetActive (true);
				}
				for (int i=0; i<list.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.show (list [i], true);
						item.gameObject.SetActive (true);
				}
		
				grid.Reposition ();
				titleTxt.text = "VIP" + info.vip_level;
				getTxt.gameObject.SetActive (false);
				countTxt.text = "";
				// A vip_gift of 1 shows the Get button. Any other value, including 0 after a
				// claim, shows the taken label instead.
				getBtn.gameObject.SetActive (Data.role.vip_gift == 1);
				getTxt.gameObject.SetActive (Data.role.vip_gift != 1);
		}
}
