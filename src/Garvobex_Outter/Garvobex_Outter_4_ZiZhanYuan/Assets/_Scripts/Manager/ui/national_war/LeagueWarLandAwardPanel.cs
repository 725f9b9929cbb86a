/*
 * Panel with four award time tabs and a single claim button. Each time it is enabled, it requests
 * the city info from the server, labels the tabs from the league_war_balance_time setting and,
 * once the reply arrives, selects tab 1. showTime records the selected tab in nowType and enables
 * the claim button only when that award is available and not yet taken. Claiming sends
 * League_cityAward with h set to nowType and marks the award as claimed locally.
 */
using UnityEngine;
using System;
using LitJson;
public class LeagueWarLandAwardPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject black;
	public UIButton okBtn;
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public GameObject btn4;
	public UILabel btnTxt1;
	public UILabel btnTxt2;
	public UILabel btnTxt3;
	public UILabel btnTxt4;
	public LeagueWarLandAwardItem item1;
	public LeagueWarLandAwardItem item2;
	public LeagueWarLandAwardItem item3;
	
	private setting_info league_war_balance_time;
	/// <summary>
	/// The tab labels read entries 0 to 3, so the setting must have at least four comma-separated
	/// values.
	/// </summary>
	private string[] timeArr;
	/// <summary>
	/// Tab currently shown. It starts at 0 and becomes 1 to 4 after showTime runs.
	/// </summary>
	private int nowType = 0;
	private UILabel okBtnTxt;     
	
	public void Awake()
	{	
		okBtnTxt = okBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		okBtnTxt.text = Manager.Language.GetString ("BtnGetWelfare1");

		UIEventListener.Get(black).onClick = onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
		UIEventListener.Get(btn1).onClick = onClick;
		UIEventListener.Get(btn2).onClick = onClick;
		UIEventListener.Get(btn3).onClick = onClick;
		UIEventListener.Get(btn4).onClick = onClick;
		
		league_war_balance_time = (setting_info)Cache.SettingInfo["league_war_balance_time"];
		timeArr = StringUtil.Split(league_war_balance_time.value, ",");
	}
	
	public void OnEnable()
	{
		if(Socket)
		{
			// The request is sent before the handler is registered.
			Socket.Send(CMD.League_getCityInfo, null);
			Socket.addCallBack(CMD.League_getCityInfo, onCityInfo);

			btnTxt1.text = string.Format(Manager.Language.GetString ("LeagueWarLandAwardPanel.btnTxt"), timeArr[0]);
			btnTxt2.text = string.Format(Manager.Language.GetString ("LeagueWarLandAwardPanel.btnTxt"), timeArr[1]);
			btnTxt3.text = string.Format(Manager.Language.GetString ("LeagueWarLandAwardPanel.btnTxt"), timeArr[2]);
			btnTxt4.text = string.Format(Manager.Language.GetString ("LeagueWarLandAwardPanel.btnTxt"), timeArr[3]);
		}
	}
	
	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.League_getCityInfo, onCityInfo);
		}
	}
	
	private void onCityInfo(JsonData msg)
	{
		// After a reply, the panel always shows tab 1, even if a different tab toggle is checked.
		Data.leagueWar.initLandAward(msg["data"]);
		showTime(1);
	}

	private void showTime(int type)
	{
		nowType = type;
		bool state;
		bool isGet;
		LeagueWarData.RankInfo rank;
		// Types 1, 2 and 3 map to their own flags; any other value reads the fourth award.
		if (type == 1) {
			state = Data.leagueWar.landAward.award_1 == 1;
			isGet = Data.leagueWar.landAward.get_1 == 1;
			rank = Data.leagueWar.landAward.rank.h1;
		} else if (type == 2) {
			state = Data.leagueWar.landAward.award_2 == 1;
			isGet = Data.leagueWar.landAward.get_2 == 1;
			rank = Data.leagueWar.landAward.rank.h2;
		} else if (type == 3) {
			state = Data.leagueWar.landAward.award_3 == 1;
			isGet = Data.leagueWar.landAward.get_3 == 1;
			rank = Data.leagueWar.landAward.rank.h3;
		} else {
			state = Data.leagueWar.landAward.award_4 == 1;
			isGet = Data.leagueWar.landAward.get_4 == 1;
			rank = Data.leagueWar.landAward.rank.h4;
		}
		// Enabled only when award_N is 1 and get_N is not 1.
		okBtn.isEnabled = state && !isGet;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(closeBtn == go)
		{
			gameObject.SetActive(false);
		}
		else if(btn1 == go)
		{
			showTime(1);
		}
		else if(btn2 == go)
		{
			showTime(2);
		}
		else if(btn3 == go)
		{
			showTime(3);
		}
		else if(btn4 == go)
		{
			showTime(4);
		}
		else if(okBtn.gameObject == go)
		{	
			// Disabled before sending so the same award is not requested twice. The local flag is
			// set without waiting for the server.
			okBtn.isEnabled = false;
			JsonData data = new JsonData();
			data["h"] = nowType;
			Socket.Send(CMD.League_cityAward, data);
			// A nowType other than 1 to 3, including the initial 0, marks get_4.
			if (nowType == 1) {
				Data.leagueWar.landAward.get_1 = 1;
			} else if (nowType == 2) {
				Data.leagueWar.landAward.get_2 = 1;
			} else if (nowType == 3) {
				Data.leagueWar.landAward.get_3 = 1;
			} else {
				Data.leagueWar.landAward.get_4 = 1;
			}
		}

	}

	public void show()
	{	
		gameObject.SetActive(true);
		// Only checks the first tab toggle; the award state comes from the reply requested in
		// OnEnable.
		UIToggle toggle = btn1.GetComponent<UIToggle>();
		toggle.value = true;
	}
}
