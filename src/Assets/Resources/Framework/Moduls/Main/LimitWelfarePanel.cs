/*
 * Shows a time-limited offer panel. When enabled, it registers two socket callbacks and asks the
 * server for the offer state. The info reply is stored in Data.activity and then drawn by show.
 * show reads the price and duration settings, fills the labels and the per-digit sprites, and
 * chooses between the buy button and the claimed text. It also starts a once-a-second countdown in
 * reduceTime, which disables buying once the deadline has passed. Disabling the panel unregisters
 * the callbacks, hides the ring on the index panel's gift button and stops the countdown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class LimitWelfarePanel : BaseMonoBehaviour {
	public LimitWelfareItem item1;
	public LimitWelfareItem item2;
	public LimitWelfareItem item3;
	public UIButton buyBtn;
	public UIButton closeBtn;
	public GameObject getedTxt;
	public Transform oldPrice;
	public bool canGet = false;
	
	/// <summary>
	/// One sprite per child of oldPrice, in child order; show sets one sprite per character of the
	/// old price string.
	/// </summary>
	List<UISprite>numList;

	setting_info act_first_pay_reward;
	setting_info act_week_card_bonus_price;
	setting_info act_week_card_bonus_old_price;
	setting_info act_week_card_bonus_time;
	/// <summary>
	/// Deadline on the same scale as Data.role.local_time; show sets it and reduceTime reads it
	/// every second.
	/// </summary>
	int showTime;



	public UILabel nowPrice;
	public UILabel descNowPrice;
	public UILabel timeTxt;
	public UILabel returnPercentTxt;
	UILabel descTxt;
	UILabel countTxt;
	void InitPanel()
	{
		descTxt = transform.FindChild("mbg/weekCard/descTxt").GetComponent<UILabel>();
		countTxt = transform.FindChild("mbg/bugBtn/countTxt").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}
	void InitDefaultUIlabel()
	{
		this.descTxt.text = Manager.Language.GetString("LimitWelfarePanel.descTxt", string.Empty);
		this.countTxt.text = Manager.Language.GetString("LimitWelfarePanel.countTxt", string.Empty);
		this.getedTxt.GetComponent<UILabel>().text = Manager.Language.GetString("LimitWelfarePanel.getedTxt", string.Empty);
	}
	public void Awake()
	{
		InitPanel();
		UIEventListener.Get (buyBtn.gameObject).onClick = onClick;
		UIEventListener.Get (closeBtn.gameObject).onClick = onClick;

		numList = new List<UISprite> ();
		for (int i = 0; i < oldPrice.childCount; i++) {
			numList.Add(oldPrice.GetChild(i).GetComponent<UISprite>());
		}
	}
	public void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == buyBtn.gameObject) {
			
			pay_info payInfo = (pay_info)Cache.PayInfo [1];
			// The price string is multiplied by 100, so "6" is passed as 600. The third argument
			// joins the pay id, login channel and server id with '|'.
			Manager.pay (float.Parse(payInfo.price) * 100f, payInfo.name, payInfo.id + "|" + Manager.loginMsg.channel + "|" + Data.role.server_id,payInfo.id+string.Empty,payInfo);
			
		} else if (go == closeBtn.gameObject) {
			BaseMonoBehaviour.main.hideLimitwelfare();
		}
	}



	public void OnEnable(){
		if (Socket) {
			// The callbacks are registered before the request is sent, so the reply reaches
			// onInfo. Nothing is registered or sent while Socket is unset.
			Socket.addCallBack(CMD.ActTimeLimit_getinfo, onInfo);
			Socket.addCallBack(CMD.ActTimeLimit_reward, onReward);
			Socket.Send (CMD.ActTimeLimit_getinfo);
		}
	}
	public void OnDisable(){
		Socket.removeCallBack(CMD.ActTimeLimit_getinfo, onInfo);
		Socket.removeCallBack(CMD.ActTimeLimit_reward, onReward);
		main.indexPanel.giftBtn6.transform.Find ("ring").gameObject.SetActive(false);
		
		CancelInvoke ("reduceTime");
	}


	void onInfo(JsonData msg)
	{
		Data.activity.initActTimeLimit (msg ["data"]);

		show ();
	}

	void onReward(JsonData msg)
	{
		// Only zeroes the role's act_timelimit value; the panel is not redrawn here.
		Data.role.update ("act_timelimit",0);
	}


	public void show()
	{
		act_week_card_bonus_time=(setting_info)Cache.SettingInfo["act_week_card_bonus_time"];

		// The setting value is multiplied by 3600, so a value of 72 gives reg_time + 259200.
		showTime = Data.role.reg_time + Convert.ToInt32(act_week_card_bonus_time.value) * 3600;

		// Called once directly so the label is right at once, because InvokeRepeating first fires
		// after one second.
		reduceTime ();
		InvokeRepeating("reduceTime",1f,1f);

		act_week_card_bonus_price=(setting_info)Cache.SettingInfo["act_week_card_bonus_price"];
		nowPrice.text=string.Format(Manager.Language.GetString("LimitWelfarePanel.nowPrice",string.Empty),act_week_card_bonus_price.value);
		descNowPrice.text=string.Format(Manager.Language.GetString("LimitWelfarePanel.descNowPrice",string.Empty),act_week_card_bonus_price.value);
		
		act_week_card_bonus_old_price=(setting_info)Cache.SettingInfo["act_week_card_bonus_old_price"];

		string str = act_week_card_bonus_old_price.value;
		for (int i = 0; i < str.Length; i++) {
			// Each character picks its sprite by being appended to "multiple", so "30" sets the
			// first two sprites to "multiple3" and "multiple0".
			numList[i].spriteName = "multiple"+str[i];
		}

		// A card value of 0 shows the buy button and 1 shows the claimed text; any other value
		// hides both.
		buyBtn.gameObject.SetActive (Data.activity.actTimeLimit.card == 0);
		getedTxt.SetActive (Data.activity.actTimeLimit.card == 1);
		// Old price divided by current price, times 100; for example, old 300 and current 30 give
		// 1000.
		float weekCardReturnPercent = (float)Convert.ToDouble (act_week_card_bonus_old_price.value) / (float)Convert.ToDouble (act_week_card_bonus_price.value) * 100;
		returnPercentTxt.text = String.Format (Manager.Language.GetString ("LimitWelfarePanel.returnPercentTxt", string.Empty), weekCardReturnPercent);

		item1.show (1);
		item2.show (2);
		item3.show (3);
	}
	public void reduceTime()
	{
		int timeTemp = showTime - Data.role.local_time;
		// A remainder of zero still shows as running; only a negative remainder ends the
		// countdown.
		if (timeTemp >= 0) {
			timeTxt.text=string.Format(Manager.Language.GetString("LimitWelfarePanel.timeTxt",string.Empty),StringUtil.timeFormat(timeTemp,true,true));
		}
		else
		{
			timeTxt.text="00:00:00";
			// Once the deadline passes, buying is switched off and the repeating call is
			// cancelled.
			buyBtn.isEnabled=false;
			CancelInvoke ("reduceTime");
		}
	}
}
