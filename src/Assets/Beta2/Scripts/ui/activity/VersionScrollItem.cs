/*
 * One release-note row: it shows the version and release time, the unescaped notes text, and up to
 * six reward boxes, and it lays itself out again after the text changes. Its Get button sends a
 * fetch request with the release id. VersionScrollView later calls showBtnDisable to swap the
 * button for the taken label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LitJson;

public class VersionScrollItem : BaseMonoBehaviour {
		public release_logs _info;
		public UILabel getTxt;
		public UILabel descTxt;
		public UIButton getBtn;
		public UIGrid grid;
		public ItemBox item1;
		public ItemBox item2;
		public ItemBox item3;
		public ItemBox item4;
		public ItemBox item5;
		public ItemBox item6;
		ArrayList itemList;
		public GameObject items;
		public UITable table;
		public UILabel titleTxt;
		UILabel getBtnTxt;
		UILabel titleTxt2;

		public void  Awake ()
		{
				getBtnTxt = getBtn.transform.FindChild ("txt").GetComponent<UILabel> ();
				// The label sits at the fixed child path VersionItems/titleTxt under this row.
				titleTxt2 = transform.FindChild ("VersionItems/titleTxt").GetComponent<UILabel> ();
				titleTxt2.text = Manager.Language.GetString ("VersionScrollItem.titleTxt2");
				getBtnTxt.text = Manager.Language.GetString ("BtnGet");
				getTxt.text = Manager.Language.GetString ("BtnGeted");
				UIEventListener.Get (getBtn.gameObject).onClick = onClick;
		}
	
		void onClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);
				if (go == getBtn.gameObject) {
						JsonData msg = new JsonData ();
						msg ["id"] = _info.id;
						Socket.Send (CMD.ActVersion_fetch, msg);
				}
			
		}
	
		public void show (release_logs info)
		{
				_info = info;
				if (itemList == null) {
						itemList = new ArrayList () {item1, item2, item3, item4, item5, item6};
				}
				for (int i=0; i<itemList.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.gameObject.SetActive (false);
				}
				List<ItemInfo> resList = ResInfo.str2itemList (info.res);
				// The whole reward area is hidden when the release has no rewards.
				items.SetActive (resList.Count > 0);
				for (int i=0; i<resList.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.show (resList [i], true);
						item.gameObject.SetActive (true);
				}
				for (int i=0; i<resList.Count; i++) {
						ItemBox item = (ItemBox)itemList [i];
						item.show (resList [i], true);
						item.gameObject.SetActive (true);
				}
		
				grid.Reposition ();
				titleTxt.text = string.Format (Manager.Language.GetString ("VersionScrollItem.titleTxt"), info.version, info.release_time);
				// Regex.Unescape turns escape sequences stored in the text, such as \n, into the
				// characters they stand for.
				descTxt.text = Regex.Unescape (info.contents);
		
				// The table is laid out after the description is set so the row fits the new text
				// height, and the collider is then resized to the new bounds.
				table.Reposition ();
				NGUITools.UpdateWidgetCollider (gameObject);
		}
	
		public void showBtnDisable ()
		{
				getBtn.isEnabled = false;
				getBtn.gameObject.SetActive (false);
				getTxt.gameObject.SetActive (true);
		}
}
