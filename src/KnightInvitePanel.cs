/*
 * Lists pending knight invitations in three fixed rows. Enabling the panel registers reply
 * handlers and requests the list. The list reply fills Data.knight.inviteList, and show() maps it
 * onto the rows by index and hides the unused rows. An accept reply stores the new union id,
 * closes this panel and the apply panel, and opens the knight panel. A reject reply lowers
 * invite_num and requests the list again.
 */
using System.Collections;
using LitJson;
using liteGame;
using UnityEngine;

public class KnightInvitePanel : BaseMonoBehaviour {
	private UILabel titleTxt ;
	private UILabel nameTxt ;
	private UILabel numberTxt ;
	public void Awake () {
		titleTxt = transform.FindChild ("title/titleTxt").GetComponent<UILabel>();
		nameTxt = transform.FindChild ("upBg/nameTxt").GetComponent<UILabel>();
		numberTxt = transform.FindChild ("upBg/numberTxt").GetComponent<UILabel>();
		titleTxt.text = Manager.Language.GetString("KnightInvitePanel.titleTxt");
		nameTxt.text = Manager.Language.GetString("KnightInvitePanel.nameTxt");
		numberTxt.text = Manager.Language.GetString("KnightInvitePanel.numberTxt");
		UIEventListener.Get (closeBtn).onClick = onClick ;
		// Holds item1 to item3 in that order; show() indexes it by invite position.
		KnightInviteList = new ArrayList () ;
		KnightInviteList.Add (item1);
		KnightInviteList.Add (item2);
		KnightInviteList.Add (item3);
	}

	void onClick (GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click); 
		if (go == closeBtn) {
			gameObject.SetActive (false);
		}
	}

	public void OnEnable () {
		if (Socket != null) {
			Socket.addCallBack (CMD.Union_getInviteList, onInviteListInfo);
			Socket.addCallBack (CMD.Union_accept, onAccept);
			Socket.addCallBack (CMD.Union_reject, onReject);
			Socket.Send(CMD.Union_getInviteList);
		} 
	}

	public void OnDisable () {
		if (Socket != null) {
			Socket.removeCallBack (CMD.Union_getInviteList, onInviteListInfo);
			Socket.removeCallBack (CMD.Union_accept, onAccept);
			Socket.removeCallBack (CMD.Union_reject, onReject);
		} 
	}

	void onInviteListInfo (JsonData msg) {
		Data.knight.initInviteInfo (msg["data"]["list"]);
		show () ;
	}

	void onAccept (JsonData msg) {
		// Deactivating first runs OnDisable, which removes this panel's callbacks before the other
		// panels are switched.
		gameObject.SetActive (false);
		Data.role.union_id = msg["data"]["id"].ToString();
		main.hideKnightApplyPanel();
		main.showKnightPanel();
	}

	void onReject (JsonData msg) {
		// The counter is lowered locally, and a fresh list is requested so the rejected invite no
		// longer appears.
		Data.knight.invite_num -- ;
		Socket.Send (CMD.Union_getInviteList) ;
	}

	#region extends
	public GameObject closeBtn ;
	public KnightInviteItem item1 ;
	public KnightInviteItem item2 ;
	public KnightInviteItem item3 ;
	public ArrayList KnightInviteList;
	#endregion
	public void show () {
		// All rows are hidden first, so rows left over from a longer earlier list do not stay
		// visible.
		foreach (KnightInviteItem ki_item in KnightInviteList) {
			GameObject go = ki_item.gameObject;
			go.SetActive(false);
		}
		for (int i = 0 ; i < Data.knight.inviteList.Count ; i++) {
			KnightInviteItem knightInvite = (KnightInviteItem)KnightInviteList[i];
			knightInvite.show ((KnightData.InviteInfo)Data.knight.inviteList[i]);
			knightInvite.gameObject.SetActive (true);
		}
	}
}
