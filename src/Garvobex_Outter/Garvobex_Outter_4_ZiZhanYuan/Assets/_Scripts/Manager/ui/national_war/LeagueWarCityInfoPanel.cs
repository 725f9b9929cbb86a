/*
 * Shows the cities held by a chosen league (1, 2 or 3) together with the two timed land awards for
 * that league. show() opens the panel on the player's own league: it labels the league tabs,
 * checks the matching tab and calls showCitys. Each tab click also calls showCitys, which fills
 * the city slots and then calls showTime. Awake must run first, because it builds the slot table
 * and reads the award times from the league_war_balance_time setting.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class LeagueWarCityInfoPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject black;
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public WarCityItem city1;
	public WarCityItem city2;
	public WarCityItem city3;
	public WarCityItem city4;
	public WarCityItem city5;
	public WarCityItem city6;
	public WarCityItem city7;
	public WarCityItem city8;
	public WarCityItem city9;
	public WarCityItem city10;
	public WarCityItem city11;
	public LeagueWarLandAwardItem awardItem1;
	public LeagueWarLandAwardItem awardItem2;

	/// <summary>
	/// Setting whose comma-separated value supplies the award times; showTime reads entries 0 and
	/// 1, so the setting needs at least two entries.
	/// </summary>
	private setting_info league_war_balance_time;
	private string[] timeArr;
	/// <summary>
	/// City slots keyed by the ints 1 to 11, matching the 1-based index that showCitys counts up.
	/// </summary>
	private Hashtable cityList;
	public UILabel btnTxt1;
	public UILabel btnTxt11;
	public UILabel btnTxt2;
	public UILabel btnTxt22;
	public UILabel btnTxt3;
	public UILabel btnTxt33;
	private UILabel defaultTxt1;
	private UILabel defaultTxt2; 
	private UILabel defaultTxt3; 

	public void Awake()
	{
		defaultTxt1 = transform.FindChild ("bg/bg/Sprite1/Label").GetComponent<UILabel> ();
		defaultTxt2 = transform.FindChild ("bg/bg/Sprite1/Sprite2/Label1").GetComponent<UILabel> ();
		defaultTxt3 = transform.FindChild ("bg/bg/Sprite1/Sprite2/Label2").GetComponent<UILabel> ();

		defaultTxt1.text = Manager.Language.GetString ("LeagueWarCityInfoPanel.defaultTxt1");
		defaultTxt2.text = Manager.Language.GetString ("LeagueWarCityInfoPanel.defaultTxt2");
		defaultTxt3.text = Manager.Language.GetString ("LeagueWarCityInfoPanel.defaultTxt3");

		UIEventListener.Get(black).onClick = onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(btn1).onClick = onClick;
		UIEventListener.Get(btn2).onClick = onClick;
		UIEventListener.Get(btn3).onClick = onClick;

		// Read once here, so a setting that changes while this component exists is not picked up.
		league_war_balance_time = (setting_info)Cache.SettingInfo["league_war_balance_time"];
		timeArr = StringUtil.Split(league_war_balance_time.value, ",");

		cityList = new Hashtable { { 1, city1 }, { 2, city2}, { 3, city3 }, { 4, city4 }, { 5, city5 }, { 6, city6 }, { 7, city7 }, { 8, city8 }, { 9, city9 }, { 10, city10 }, { 11, city11 } };
	}

	public void OnEnable()
	{
		if(Socket)
		{
		}
	}

	public void OnDisable()
	{
		if(Socket)
		{
		}
	}

	/// <summary>
	/// Does nothing until landAward has been loaded. A cityType of 1 or 2 picks c1 or c2, and any
	/// other value falls through to c3.
	/// </summary>
	private void showTime(int cityType)
	{
		if (Data.leagueWar.landAward == null) {
			return;
		}
		LeagueWarData.ResInfo res;
		if (cityType == 1) {
			res = Data.leagueWar.landAward.res.c1;
		} else if (cityType == 2) {
			res = Data.leagueWar.landAward.res.c2;
		} else {
			res = Data.leagueWar.landAward.res.c3;
		}
		// Claim and claimed states only count when the viewed league is the player's own; on
		// another league's tab both items show rewards without a usable button.
		bool _isAward = Data.role.league_id == cityType;
		bool _isAward1 = _isAward;
		awardItem1.nowType = 1;
		awardItem2.nowType = 2;
		
		awardItem1.show(timeArr[0], res.h1, _isAward && Data.leagueWar.landAward.award_1 == 1, _isAward1 && Data.leagueWar.landAward.get_1 == 1);
		awardItem2.show(timeArr[1], res.h2, _isAward && Data.leagueWar.landAward.award_2 == 1, _isAward1 && Data.leagueWar.landAward.get_2 == 1);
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
			showCitys(1);
		}
		else if(btn2 == go)
		{
			showCitys(2);
		}
		else if(btn3 == go)
		{
			showCitys(3);
		}
	}

	public void show()
	{
		gameObject.SetActive(true);
		// Award display is refreshed here and again at the end of showCitys below.
		showTime(Data.role.league_id);
		btnTxt1.text = string.Format (Manager.Language.GetString ("LeagueWarCityInfoPanel.btnTxt"), Data.leagueWar.getLeagueName (1, true));
		btnTxt11.text = string.Format (Manager.Language.GetString ("LeagueWarCityInfoPanel.btnTxt"), Data.leagueWar.getLeagueName (1, true));
		btnTxt2.text = string.Format (Manager.Language.GetString ("LeagueWarCityInfoPanel.btnTxt"), Data.leagueWar.getLeagueName (2, true));
		btnTxt22.text = string.Format (Manager.Language.GetString ("LeagueWarCityInfoPanel.btnTxt"), Data.leagueWar.getLeagueName (2, true));
		btnTxt3.text = string.Format (Manager.Language.GetString ("LeagueWarCityInfoPanel.btnTxt"), Data.leagueWar.getLeagueName (3, true));
		btnTxt33.text = string.Format (Manager.Language.GetString ("LeagueWarCityInfoPanel.btnTxt"), Data.leagueWar.getLeagueName (3, true));

		// Any league_id other than 1 or 2 selects the third tab.
		GameObject go;
		if(Data.role.league_id == 1)
		{
			go = btn1;
		}
		else if(Data.role.league_id == 2)
		{
			go = btn2;
		}
		else
		{
			go = btn3;
		}
		UIToggle toggle = go.GetComponent<UIToggle>();
		toggle.value = true;
		showCitys(Data.role.league_id);
	}

	/// <summary>
	/// Walks mapList in order and places each map whose city.old_faction equals type into the next
	/// free slot, starting at 1. For example, if maps 0, 3 and 7 match, they fill slots 1, 2 and 3.
	/// </summary>
	private void showCitys(int type)
	{
		int index = 1;
		for(int i = 0, count = Data.leagueWar.mapList.Count; i < count; i ++)
		{
			LeagueWarData.Map info = (LeagueWarData.Map)Data.leagueWar.mapList[i];
			if(type == info.city.old_faction)
			{
				WarCityItem item = (WarCityItem)cityList[index];
				item.show(info);
				index ++;
			}
		}
		showTime(type);
	}
}
