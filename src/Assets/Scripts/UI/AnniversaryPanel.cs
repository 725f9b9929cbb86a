/*
 * Drives the anniversary event panel: five day tabs and an exchange tab whose lists and red-dot
 * tips come from server replies. OnEnable registers the reply handlers and calls show, which asks
 * for day 0 and for the tip states. onDayInfo stores the reply in Data.activity, enables tabs up
 * to the last open day, and either shows that day's list or switches to the exchange tab and
 * requests it. Tab clicks send the same requests, and `key` records which list showActAnniversary
 * should rebuild. The rebuild also fills the header text and starts a once-a-second countdown to
 * the event end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class AnniversaryPanel : BaseMonoBehaviour
{

	public GameObject day1;
	public GameObject day2;
	public GameObject day3;
	public GameObject day4;
	public GameObject day5;

	public GameObject dayTip1;
	public GameObject dayTip2;
	public GameObject dayTip3;
	public GameObject dayTip4;
	public GameObject dayTip5;
	public GameObject mallBtn;
	public GameObject mallBtntip;
	public UITexture charaterTex;

	public GameObject closeBtn;

	public AnniversaryScrollView Anniversarylist;
	public AnniversaryItem select;
	
	private string activityid = string.Empty;
	private int nowDay;

	public UILabel descTxt;
	public UILabel timeTxt1;
	public UILabel cdTxt;
	private UILabel gotoTxt;
	public UILabel numTxt;

	/// <summary>
	/// Selects the list showActAnniversary rebuilds: 0 for the day list, set by onDayInfo, and 1
	/// for the exchange list, set by onExchangeInfo.
	/// </summary>
	private int key ;
	/// <summary>
	/// Cached event row looked up by activityid; reduceTime reads its over_time on each tick.
	/// </summary>
	private act_anniversary info;
	static Dictionary<string,int> aay;

	public void Awake()
	{
		// Every button shares one handler, which tells them apart by comparing the clicked object.
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(day1).onClick = onClick;
		UIEventListener.Get(day2).onClick = onClick;
		UIEventListener.Get(day3).onClick = onClick;
		UIEventListener.Get(day4).onClick = onClick;
		UIEventListener.Get(day5).onClick = onClick;
		UIEventListener.Get (mallBtn).onClick = onClick;
	}

	public void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// A day tab clears its own red dot before the reply arrives, then requests that day's list
		// by number.
		if (go == day1) {
			dayTip1.gameObject.SetActive (false);
			JsonData jd = new JsonData ();
			jd ["day"] = 1;
			Socket.Send (CMD.ActAnniversary_getDayInfo,jd);
		} else if (go == day2) {
			dayTip2.gameObject.SetActive (false);
			JsonData jd = new JsonData ();
			jd ["day"] = 2;
			Socket.Send (CMD.ActAnniversary_getDayInfo,jd);
		} else if (go == day3) {
			dayTip3.gameObject.SetActive (false);
			JsonData jd = new JsonData ();
			jd ["day"] = 3;
			Socket.Send (CMD.ActAnniversary_getDayInfo,jd);
		} else if (go == day4) {
			dayTip4.gameObject.SetActive (false);
			JsonData jd = new JsonData ();
			jd ["day"] = 4;
			Socket.Send (CMD.ActAnniversary_getDayInfo,jd);
		} else if (go == day5) {
			dayTip5.gameObject.SetActive (false);
			JsonData jd = new JsonData ();
			jd ["day"] = 5;
			Socket.Send (CMD.ActAnniversary_getDayInfo,jd);
		} else if (go==mallBtn) {
			mallBtntip.gameObject.SetActive (false);
			// The exchange request carries no payload; its reply goes to onExchangeInfo.
			Socket.Send (CMD.ActAnniversary_getExchangeInfo);
		}  else if(go == closeBtn)
		{
			// Closing hides this panel; OnDisable then unregisters the socket handlers.
			main.hidAnniversaryPanel();
			main.showIndexPanel();
		}
	 } 

	public void OnEnable()
	{
		// Handlers are registered before show sends its requests, so the replies to those requests
		// reach this panel.
		if(Socket)
		{
			Socket.addCallBack(CMD.ActAnniversary_getDayInfo, onDayInfo);
			Socket.addCallBack(CMD.ActAnniversary_getExchangeInfo, onExchangeInfo);
			Socket.addCallBack(CMD.ActAnniversary_reward, onReward);
			Socket.addCallBack(CMD.ActAnniversary_exchange, onExchange);
			Socket.addCallBack(CMD.ActAnniversary_redTip, onredTip);

			show();
		}
	}

	public void OnDisable()
	{
		if(Socket)
		{
			// Each handler added in OnEnable is removed here, so a hidden panel stops reacting to
			// these replies.
			Socket.removeCallBack(CMD.ActAnniversary_getDayInfo, onDayInfo);
			Socket.removeCallBack(CMD.ActAnniversary_getExchangeInfo, onExchangeInfo);
			Socket.removeCallBack(CMD.ActAnniversary_reward, onReward);
			Socket.removeCallBack(CMD.ActAnniversary_exchange, onExchange);
			Socket.removeCallBack(CMD.ActAnniversary_redTip, onredTip);

		}
	}

	private void onReward(JsonData msg)
	{
		// Marks the item in `select` as claimed and redraws its count, green once num reaches max,
		// otherwise white.
		select.exchangeBtn.SetActive (false);
		select.alreadyTxt.gameObject.SetActive (true);
		select.countTxt.text = string.Format ("{0}{1}{2}{3}", select._info2.num >= select._info2.max ? "[00FF00]" : "[FFFFFFFF]", select._info2.num, "/", select._info2.max);
		// The coin count is re-read from the bag on every reward and exchange reply.
		numTxt.text = StringUtil.formatCount(Data.bag.getItemCount("1st_coin"));
	}     

	private void onExchange(JsonData msg)
	{
		// The reply's data carries the new count and the card id, which the selected item applies
		// to itself.
		int num = (int)msg["data"]["num"];
		int cardid=(int)msg ["data"] ["id"];
		select.onExchange (num, cardid);
		numTxt.text = StringUtil.formatCount (Data.bag.getItemCount ("1st_coin"));
	}

	private void onDayInfo(JsonData msg)
	{
		// The day list is the one to rebuild, whatever tab was shown before.
		key = 0 ;
		Data.activity.initAnniversaryInfo(msg["data"]);
		nowDay = Data.activity.actAnniversarytDayInfo.day;
		activityid =  Data.activity.actAnniversarytDayInfo.actId;
		int lastDay = Data.activity.actAnniversarytDayInfo.lastDay;

		// Tabs open up to lastDay; for example, lastDay 3 enables day1 to day3 and leaves day4 and
		// day5 disabled.
		day1.GetComponent<UIButton>().isEnabled = lastDay >= 1;
		day2.GetComponent<UIButton>().isEnabled = lastDay >= 2;
		day3.GetComponent<UIButton>().isEnabled = lastDay >= 3;
		day4.GetComponent<UIButton>().isEnabled = lastDay >= 4;
		day5.GetComponent<UIButton>().isEnabled = lastDay >= 5;
		// Days 1 to 5 select their tab and show the list at once. A larger day moves to the mall
		// tab and requests exchange info; its reply sets key to 1 and rebuilds the list.
		if (nowDay<=5) {
			switch (nowDay) {
			case 1:
				day1.GetComponent<UIToggle>().value=true;
				break;
			case 2:
				day2.GetComponent<UIToggle>().value=true;
				break;
			case 3:
				day3.GetComponent<UIToggle>().value=true;
				break;
			case 4:
				day4.GetComponent<UIToggle>().value=true;
				break;
			case 5:
				day5.GetComponent<UIToggle>().value=true;
				break;
			default:
				break;
			}
			showActAnniversary ();
		} else {
			mallBtn.GetComponent<UIToggle>().value=true;
			Socket.Send (CMD.ActAnniversary_getExchangeInfo);
		}
	}
	private void onExchangeInfo(JsonData msg){

		Data.activity.initActAnniversaryExchangeInfo(msg["data"]);
		key = 1 ;
		showActAnniversary ();
		
	}

	void onredTip(JsonData msg)
	{
		Data.activity.initAnniversaryTip (msg ["data"]);

		// Each tip entry sets one red dot to state 1. Days 1 to 5 map to their tabs, days above 5
		// to the mall tip, and day 0 or below matches no case and is ignored.
		for (int i=0; i<Data.activity.actAnniversarytredTip.actAnniversaryredTipList.Count; i++) {
			if (Data.activity.actAnniversarytredTip.actAnniversaryredTipList [i].day <= 5) {
				switch (Data.activity.actAnniversarytredTip.actAnniversaryredTipList [i].day) {
				case 1:
					dayTip1.gameObject.SetActive (Data.activity.actAnniversarytredTip.actAnniversaryredTipList [i].state == 1);
					break;
				case 2:
					dayTip2.gameObject.SetActive (Data.activity.actAnniversarytredTip.actAnniversaryredTipList [i].state == 1);
					break;
				case 3:
					dayTip3.gameObject.SetActive (Data.activity.actAnniversarytredTip.actAnniversaryredTipList [i].state == 1);

					break;
				case 4:
					dayTip4.gameObject.SetActive (Data.activity.actAnniversarytredTip.actAnniversaryredTipList [i].state == 1);
					break;
				case 5:
					dayTip5.gameObject.SetActive (Data.activity.actAnniversarytredTip.actAnniversaryredTipList [i].state == 1);
					break;
				default:
					break;
				}
			} else {
				mallBtntip.gameObject.SetActive (Data.activity.actAnniversarytredTip.actAnniversaryredTipList [i].state == 1);
			}
		}
	}

	public void show()
	{
		JsonData jd = new JsonData ();
		// Asks with day 0; onDayInfo then takes the day to select from the reply rather than from
		// this request.
		jd ["day"] = 0;
		Socket.Send (CMD.ActAnniversary_getDayInfo,jd);
		Socket.Send (CMD.ActAnniversary_redTip);
	}

	private void showActAnniversary()
	{
		// Both branches clear the scroll view before adding rows, so repeated replies never stack
		// old items.
		if (key == 0) {
			Anniversarylist.removeItems ();
			for (int i = 0; i < Data.activity.actAnniversarytDayInfo.actAnniversaryList.Count; i++) {
				Anniversarylist.addItem (Data.activity.actAnniversarytDayInfo.actAnniversaryList [i]);
			}
			Anniversarylist.Reposition ();
		} else if (key==1) {
			Anniversarylist.removeItems ();
			for (int i = 0; i < Data.activity.actAnniversarytExchangeInfo.actAnniversaryExchangeList.Count; i++) {
				Anniversarylist.addItem1 (Data.activity.actAnniversarytExchangeInfo.actAnniversaryExchangeList [i]);
			}
			Anniversarylist.Reposition ();
		}

		// activityid stays empty until the first day-info reply, so an exchange reply that arrives
		// earlier rebuilds only the list and leaves the header alone.
		if (activityid != string.Empty) {
			
			
			info = (act_anniversary)(Cache.actAnniversaryList[Convert.ToInt32(activityid)]);
			
			descTxt.text = info.desc;
			numTxt.text = StringUtil.formatCount(Data.bag.getItemCount("1st_coin"));
			
			DateTime opents = StringUtil.ConvertIntDateTime(info.open_time);
			DateTime opetts = StringUtil.ConvertIntDateTime(info.over_time);
			string timemm = opents.ToString("MM");
			string timemm2 = opetts.ToString("MM");
			// Builds the label, month name, day, month name, day; an event from 05 March to 12
			// April reads "March  05-April  12" after the localized prefix.
			timeTxt1.text = string.Format("{0}{1}{2}{3}{4}",Manager.Language.GetString("Event Duration:"),timeMM(timemm), opents.ToString("  dd-"),timeMM(timemm2),opetts.ToString("  dd"));
			
			// Cancelling first keeps repeated rebuilds from stacking timers, and the direct call
			// fills the label without a one-second blank.
			CancelInvoke("reduceTime");
			reduceTime();
			InvokeRepeating("reduceTime", 1, 1);
		}
	}

	void reduceTime()
	{
		// Time left is over_time minus the role's local time, in the same units as over_time.
		int endTime = info.over_time - Data.role.local_time;
		if(endTime > 0)
		{
			cdTxt.text = string.Format("{0}{1}", Manager.Language.GetString("ActFourPanel.cdTxt2"), StringUtil.timeFormat(endTime, true,true));
		}
		else
		{
			// Once time runs out, the label shows the ended text and the repeating call stops
			// itself.
			cdTxt.text = Manager.Language.GetString("ActFourPanel.cdTxt3");
			CancelInvoke("reduceTime");
		}
	}

	private string timeMM(string timemm)
	{
		// Maps the two-digit month from ToString("MM") to an English name; any other input is
		// returned unchanged.
		switch (timemm) {
		case "01":
			timemm = "January";
			break;
		case "02":
			timemm = "February";
			break;
		case "03":
			timemm = "March";
			break;
		case "04":
			timemm = "April";
			break;
		case "05":
			timemm = "May";
			break;
		case "06":
			timemm = "June";
			break;
		case "07":
			timemm = "July";
			break;
		case "08":
			timemm = "August";
			break;
		case "09":
			timemm = "September";
			break;
		case "10":
			timemm = "October";
			break;
		case "11":
			timemm = "November";
			break;
		case "12":
			timemm = "December";
			break;
		default:
			break;
		}
		return timemm;
	}

}
