/*
 * City siege ranking panel. InitPanel looks up its labels by child path, sets the localized static
 * texts and collects the ten row objects, all hidden. OnEnable registers for the rank event and
 * requests it. The reply stores the ranking in Data.worldWar, formats the settlement and close
 * times, and fills one row per ranking entry. show() fills the level score labels separately, from
 * the wow_siege_rank_point setting, so those labels need show() and not the server reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WowCityRankPanel : BaseMonoBehaviour {
    private UILabel titleTxt;
	private UILabel balanceTimeTxt;
	private UILabel closeTimeTxt;
	private UILabel descTxt;
	private UILabel tip3Txt;

	private UILabel rankTxt1;
	private UILabel rankTxt2;
	private UILabel rankTxt3;
	private UILabel rankTxt4;
	private GameObject rank1Obj;
    private GameObject rank2Obj;
    private GameObject rank3Obj;
    private GameObject rank4Obj;
    private GameObject rank5Obj;
    private GameObject rank6Obj;
    private GameObject rank7Obj;
    private GameObject rank8Obj;
    private GameObject rank9Obj;
    private GameObject rank10Obj;
    private UILabel tip1Txt;
    private UILabel tip2Txt;
    private UILabel Lv3Txt;
	private UILabel Lv3GradeTxt;
	private UILabel Lv4Txt;
	private UILabel Lv5Txt;
	private UILabel Lv6Txt;
    private UILabel Lv4GradeTxt;
    private UILabel Lv5GradeTxt;
    private UILabel Lv6GradeTxt;
	/// <summary>
	/// The ten row transforms in rank order; row i displays cityRankList[i].
	/// </summary>
	private List<Transform> rankTrans;
	
    // Use this for initialization
    private void Awake() {
		InitPanel();
    }
	
	private void InitPanel()
	{
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		balanceTimeTxt = transform.FindChild("balanceTimeTxt").GetComponent<UILabel>();
		closeTimeTxt = transform.FindChild("closeTimeTxt").GetComponent<UILabel>();
		descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
		tip3Txt = transform.FindChild("tip3Txt").GetComponent<UILabel>();

		rankTxt1 = transform.FindChild("Scroll View/Sprite/rankTxt1").GetComponent<UILabel>();
		rankTxt2 = transform.FindChild("Scroll View/Sprite/rankTxt2").GetComponent<UILabel>();
		rankTxt3 = transform.FindChild("Scroll View/Sprite/rankTxt3").GetComponent<UILabel>();
		rankTxt4 = transform.FindChild("Scroll View/Sprite/rankTxt4").GetComponent<UILabel>();
		rank1Obj = transform.FindChild("Scroll View/Sprite/rank1Obj").gameObject;
		rank2Obj = transform.FindChild ("Scroll View/Sprite (1)/rank2Obj").gameObject;
		rank3Obj = transform.FindChild ("Scroll View/Sprite (2)/rank3Obj").gameObject;
		rank4Obj = transform.FindChild ("Scroll View/Sprite (3)/rank4Obj").gameObject;
		rank5Obj = transform.FindChild ("Scroll View/Sprite (4)/rank5Obj").gameObject;
		rank6Obj = transform.FindChild ("Scroll View/Sprite (5)/rank6Obj").gameObject;
		rank7Obj = transform.FindChild ("Scroll View/Sprite (6)/rank7Obj").gameObject;
		rank8Obj = transform.FindChild ("Scroll View/Sprite (7)/rank8Obj").gameObject;
		rank9Obj = transform.FindChild ("Scroll View/Sprite (8)/rank9Obj").gameObject;
		rank10Obj = transform.FindChild ("Scroll View/Sprite (9)/rank10Obj").gameObject;

		tip1Txt = transform.FindChild("Sprite/tip1Txt").GetComponent<UILabel>();
		tip2Txt = transform.FindChild("Sprite/tip2Txt").GetComponent<UILabel>();

		Lv3Txt = transform.FindChild("excal1/Lv3Txt").GetComponent<UILabel>();
		// This child path ends with a space, so the scene object's name must match it exactly for
		// FindChild to find it.
		Lv3GradeTxt = transform.FindChild("excal1/Lv3GradeTxt ").GetComponent<UILabel>();
		Lv4Txt = transform.FindChild("excal1/Lv4Txt").GetComponent<UILabel>();
		Lv5Txt = transform.FindChild("excal1/Lv5Txt").GetComponent<UILabel>();
		Lv6Txt = transform.FindChild("excal1/Lv6Txt").GetComponent<UILabel>();
		Lv4GradeTxt = transform.FindChild("excal1/Lv4GradeTxt").GetComponent<UILabel>();
		Lv5GradeTxt = transform.FindChild("excal1/Lv5GradeTxt").GetComponent<UILabel>();
		Lv6GradeTxt = transform.FindChild("excal1/Lv6GradeTxt").GetComponent<UILabel>();
		// Caps descTxt at 296 pixels wide before its localized text is set.
		descTxt.maxWidth = 296;

		titleTxt.text = Manager.Language.GetString("WowCityRankPanel.titleTxt");
		descTxt.text = Manager.Language.GetString("WowCityRankPanel.descTxt");
		tip1Txt.text = Manager.Language.GetString("WowCityRankPanel.tip1Txt");
		tip2Txt.text = Manager.Language.GetString("WowCityRankPanel.tip2Txt");
		tip3Txt.text = Manager.Language.GetString("WowCityRankPanel.tip3Txt");
		rankTxt1.text = Manager.Language.GetString("WowCityRankPanel.rankTxt1");
		rankTxt2.text = Manager.Language.GetString("WowCityRankPanel.rankTxt2");
		rankTxt3.text = Manager.Language.GetString("WowCityRankPanel.rankTxt3");
		rankTxt4.text = Manager.Language.GetString("WowCityRankPanel.rankTxt4");

		// The order of this list decides which row shows which ranking index, since each row
		// object sits under its own parent sprite.
		rankTrans = new List<Transform>{rank1Obj.transform, rank2Obj.transform, rank3Obj.transform, rank4Obj.transform, rank5Obj.transform, rank6Obj.transform, rank7Obj.transform, rank8Obj.transform, rank9Obj.transform, rank10Obj.transform};
		// Rows stay hidden until a rank reply fills them.
		for(int i =0; i < rankTrans.Count; i++)
		{
			rankTrans[i].gameObject.SetActive(false);
		}
	}
	
	public void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.WorldWar_cityRankEvent, OnMsg);
		}
		// The reply arrives through OnMsg, which was registered just above.
		Socket.Send(CMD.WorldWar_cityRankEvent);
	}
	
	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_cityRankEvent, OnMsg);
		}
	}
	
	private void OnMsg(object msg)
	{
		// Stored first, because InitValue reads cityRankList.
		Data.worldWar.initCityRnakList((msg as LitJson.JsonData)["data"]);
		// The end and close times are inserted into the localized formats exactly as the server
		// sends them.
		string endTime = (msg as LitJson.JsonData)["data"]["end_time"].ToString();
		string closeTime = (msg as LitJson.JsonData)["data"]["close_time"].ToString();
		balanceTimeTxt.text = string.Format(Manager.Language.GetString("WowCityRankPanel.balanceTimeTxt"), endTime);
		closeTimeTxt.text = string.Format(Manager.Language.GetString("WowCityRankPanel.closeTimeTxt"), closeTime);
		InitValue();
	}
	
	public void show()
	{
		gameObject.SetActive(true);
		Lv3Txt.text = Manager.Language.GetString("WowCityRankPanel.Lv3Txt");
		Lv4Txt.text = Manager.Language.GetString("WowCityRankPanel.Lv4Txt");
		Lv5Txt.text = Manager.Language.GetString("WowCityRankPanel.Lv5Txt");
		Lv6Txt.text = Manager.Language.GetString("WowCityRankPanel.Lv6Txt");

		setting_info info = (setting_info)Cache.SettingInfo["wow_siege_rank_point"];
		// The setting is a ;-separated list of key:value pairs, and entries 2 to 5 hold the scores
		// for levels 3 to 6. For example, a:0;b:0;c:10;d:20;e:30;f:40 gives 10, 20, 30 and 40.
		// Fewer than six entries, or an entry with no colon, throws.
		string[] lvValue = info.value.Split(';');
		Lv3GradeTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreTxt"), lvValue[2].Split(':')[1]);
		Lv4GradeTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreTxt"), lvValue[3].Split(':')[1]);
		Lv5GradeTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreTxt"), lvValue[4].Split(':')[1]);
		Lv6GradeTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreTxt"), lvValue[5].Split(':')[1]);

	}

	private void InitValue() {
		// Every row is hidden first, so a shorter list than the previous one leaves no stale rows
		// showing.
		for(int i = 0; i < rankTrans.Count;i++)
		{
			rankTrans[i].gameObject.SetActive(false);
		}
		// The list must have at most ten entries, because each index is also used on rankTrans.
		for(int i = 0; i < Data.worldWar.cityRankList.Count; i++)
		{
			WorldWarData.CityRankInfo _cityRankInfo = Data.worldWar.cityRankList[i];
			
			UISprite rankImg = rankTrans[i].FindChild("rankImg").GetComponent<UISprite>();
			UILabel rankLabel = rankTrans[i].FindChild("rankLabel").GetComponent<UILabel>();
			UILabel unionName = rankTrans[i].FindChild("unionName").GetComponent<UILabel>();
			UILabel grade = rankTrans[i].FindChild("grade").GetComponent<UILabel>();
			UISprite rewardImg = rankTrans[i].FindChild("rewardImg").GetComponent<UISprite>();
			UILabel rewardNum = rankTrans[i].FindChild("rewardNum").GetComponent<UILabel>();
			
			// Ranks 1 to 3 show the sprite rank1 to rank3. Higher ranks hide the sprite and show
			// the number as text.
			rankImg.spriteName = "rank"+_cityRankInfo.rank;
			rankImg.MakePixelPerfect();
			rankLabel.text = _cityRankInfo.rank.ToString();
			rankImg.gameObject.SetActive(_cityRankInfo.rank <= 3);
			rankLabel.gameObject.SetActive(_cityRankInfo.rank > 3);
			unionName.text = _cityRankInfo.name;
			grade.text = _cityRankInfo.score.ToString();
			// Ranks 1, 2 and 3 get icon1 to icon3, ranks 4 and 5 get icon4, and any other rank
			// gets icon5. For example, rank 7 gives icon5.
			rewardImg.spriteName = _cityRankInfo.rank == 1 ? "icon1" : _cityRankInfo.rank == 2 ? "icon2" : _cityRankInfo.rank == 3 ? "icon3" : _cityRankInfo.rank <= 5 ? "icon4" : "icon5";
			rewardImg.MakePixelPerfect();
			// The reward amount is looked up by rank and parsed from the res string of that entry,
			// so every displayed rank needs an entry in Cache.WowSiegeRankReward.
			wow_siege_rank_reward info = (wow_siege_rank_reward)Cache.WowSiegeRankReward[_cityRankInfo.rank];
			rewardNum.text = string.Format("x{0}", ResInfo.str2info(info.res).num);
			
			// The row is shown only after all its fields are filled.
			rankTrans[i].gameObject.SetActive(true);
		}
	}
}
