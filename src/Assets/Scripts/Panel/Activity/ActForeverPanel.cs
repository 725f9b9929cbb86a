/*
 * Drives the panel for a permanent card activity, with its state kept in Data.activity.actForever
 * and refreshed from the server. OnEnable registers the info and reward callbacks and asks for
 * info. onInfo stores the reply and calls show, which picks the button for the current state,
 * draws the price as digit sprites, fills the log lines and starts a one-second countdown. A
 * reward reply only re-requests info, so every redraw goes through onInfo. OnDisable removes both
 * callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActForeverPanel : BaseMonoBehaviour {
	public GameObject closeBtn;
	public GameObject buyBtn;
	public GameObject getBtn;
	public GameObject getTxt;
	public Transform tipTxts;
	public Transform nums;

	List<UILabel> tipTxtList;
	List<UISprite> numList;
	setting_info act_card_forever_bonus;
	public UILabel timeTxt;

	#region 页面UI
	UILabel moduletitleTxt;
	UILabel diamond;
	UILabel countdown;
	UILabel purchaseTxt;
	UILabel receiveTxt;

	/// <summary>
	/// Decimal text of the bonus item count, set in show and reused as the second format argument
	/// in showTipList.
	/// </summary>
	string price = string.Empty;

	void InitPanel () {
		moduletitleTxt = transform.FindChild ("BG/moduletitleTxt").GetComponent<UILabel>();
		diamond = transform.FindChild ("BG/diamond").GetComponent<UILabel> ();
		countdown = transform.FindChild ("BG/countdown").GetComponent<UILabel>();
		purchaseTxt = transform.FindChild ("buyBtn/purchaseTxt").GetComponent<UILabel>();
		receiveTxt = transform.FindChild ("getBtn/receiveTxt").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}
	void InitDefaultUIlabel () {
		moduletitleTxt.text = Manager.Language.GetString("ActForeverPanel.moduletitleTxt", string.Empty);
		diamond.text = Manager.Language.GetString("ActForeverPanel.diamond", string.Empty);;
		countdown.text = Manager.Language.GetString("ActForeverPanel.countdown", string.Empty);;
		purchaseTxt.text = Manager.Language.GetString("ActForeverPanel.purchaseTxt", string.Empty);;
		receiveTxt.text = Manager.Language.GetString("BtnGet", string.Empty);;
	}
	#endregion

	public void Awake()
	{
		InitPanel();
		tipTxtList = new List<UILabel>();
		// Children are named tipTxt1 to tipTxt7, so list index i-1 maps to tipTxt{i}; all stay
		// hidden until showTipList fills them.
		for (int i = 1; i <= 7; i++) {
			UILabel tipTxt = tipTxts.Find ("tipTxt" +i).GetComponent<UILabel> ();
			tipTxtList.Add (tipTxt);
			tipTxt.gameObject.SetActive (false);
		}
		
		numList = new List<UISprite>();
		for (int i = 1; i <= 4; i++) {
			UISprite num = nums.Find ("num"+i).GetComponent<UISprite> ();
			numList.Add (num);
			num.gameObject.SetActive (false);
		}

		// All three buttons share onClick, which tells them apart by comparing the sender.
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(buyBtn).onClick = onClick;
		UIEventListener.Get(getBtn).onClick = onClick;
	}
	
	public void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == closeBtn) {
			main.hideActForeverPanel ();
			main.showIndexPanel ();
		}else if(go == buyBtn) {
			main.hideActForeverPanel ();
			main.showRechargePanel();
		}else if(go == getBtn) {
			// The reply is handled in onReward, which re-requests info rather than changing the UI
			// here.
			Socket.Send(CMD.ActForever_reward, null, null);
		}
		return;
	}
	
	public void OnEnable() {
		if(Socket) {
			Socket.addCallBack(CMD.ActForever_getinfo, onInfo);
			Socket.addCallBack(CMD.ActForever_reward, onReward);

			// Callbacks are registered before the request so the reply reaches onInfo.
			Socket.Send (CMD.ActForever_getinfo, null, null);
		}
	}

	public void OnDisable() {
		if(Socket) {
			Socket.removeCallBack(CMD.ActForever_getinfo, onInfo);
			Socket.removeCallBack(CMD.ActForever_reward, onReward);
		}
	}
	
	void onInfo (LitJson.JsonData msg) {
		Data.activity.initActForever (msg["data"]);
		show ();
	}
	
	void onReward (LitJson.JsonData msg) {
		Socket.Send(CMD.ActForever_getinfo, null, null);
	}

	public void show () {
		// State 0 shows the buy button, 1 the claim button and 2 the claimed text.
		buyBtn.SetActive (Data.activity.actForever.state == 0);
		getBtn.SetActive (Data.activity.actForever.state == 1);
		getTxt.SetActive (Data.activity.actForever.state == 2);

		act_card_forever_bonus = (setting_info)Cache.SettingInfo["act_card_forever_bonus"];
		ItemInfo priceItem = ResInfo.str2item (act_card_forever_bonus.value);

		// For example, a count of 250 gives "250", drawn as sprites multiple2, multiple5 and
		// multiple0 on num1 to num3.
		price = priceItem.num.ToString ();

		for (int i = 0; i < price.Length; i++) {
			numList[i].spriteName = "multiple"+price[i];
			numList[i].gameObject.SetActive(true);
		}

		// With fewer than seven entries every line fits and nothing rotates; otherwise any running
		// rotation is cancelled first so repeated show calls don't stack timers.
		if (Data.activity.actForever.logList.Count < 7) {
			showTipList();
		} else {
			CancelInvoke("showTipListMovie");
			
			showTipList();
			InvokeRepeating("showTipListMovie", 1f, 1f);
		}

		// Cancelling first keeps a single countdown timer when show runs again after each info
		// reply.
		CancelInvoke ("reduceTime");
		reduceTime ();
		InvokeRepeating ("reduceTime", 1f, 1f);
	}

	void showTipListMovie() {
		// Rotates the shared log list in place, moving the first entry to the end, so [a,b,…,h]
		// becomes [b,…,h,a] and the seven visible lines scroll by one each second.
		string tipStr = Data.activity.actForever.logList[0];
		Data.activity.actForever.logList.Add (tipStr);
		Data.activity.actForever.logList.RemoveAt (0);
		
		showTipList ();
	}

	void showTipList () {
		for (int i = 0; i < Data.activity.actForever.logList.Count; i++) {
			// Only seven labels exist, so any entries past the seventh are not drawn.
			if (i >= 7)
				break;
			tipTxtList[i].text = string.Format (Manager.Language.GetString ("ActForeverPanel.tipTxtList", string.Empty), Data.activity.actForever.logList[i], price);
			tipTxtList[i].gameObject.SetActive(true);
		}
	}

	void reduceTime() {//每秒调用
		// Seconds left until the activity ends, taken from the end time and the role's local time.
		int serverChargeTime = (int)(Data.activity.actForever.end_time - Data.role.local_time);

		// More than a day left is shown in yellow and a day or less in red, so 90000 seconds is
		// yellow and 3600 is red.
		if (serverChargeTime > 86400) {
			timeTxt.text = string.Format ("{0}{1}", "[FFFF00]", StringUtil.timeFormat (serverChargeTime, true, true));
		} else if (serverChargeTime > 0 && serverChargeTime <= 86400) {
			timeTxt.text = string.Format ("{0}{1}", "[FF0000]", StringUtil.timeFormat (serverChargeTime, true, true));
		} else if (serverChargeTime <= 0) {
			timeTxt.text = Manager.Language.GetString("ActForeverPanel.timeTxt", string.Empty);
			// When time is up and nothing is waiting to be claimed, the activity is switched off,
			// the buy button disabled, the index gift button hidden and the countdown stopped; in
			// state 1 the timer keeps running and the claim button stays.
			if (Data.activity.actForever.state != 1) {
				Data.role.act_forever = 0;
				buyBtn.GetComponent<UIButton>().isEnabled = false;
				main.indexPanel.giftBtn12.SetActive (Data.role.act_forever == 1);
				main.indexPanel.giftGrid.Reposition ();
				CancelInvoke("reduceTime");
			}
		}
	}
}
