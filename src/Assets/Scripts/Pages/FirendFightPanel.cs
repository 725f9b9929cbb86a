/*
 * Runs the friendship battle panel. It wires clicks on six opponent slots, three chests and three
 * buttons to server requests, and redraws from Data.firendFight when replies arrive. Socket reply
 * handlers are registered in OnEnable, which then requests the state, and removed in OnDisable.
 * Fight, refresh and reward replies all end in show(), either directly or through a new getinfo
 * request. The isAtk flag is shared state that blocks a second fight request while one is pending.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class FirendFightPanel : BaseMonoBehaviour
{
	public GameObject backBtn;
	public UIButton freshBtn;
	public UIButton exchangeBtn;
	public UILabel freshTxt;
	public UILabel firendTxt;
	public UISprite box1;
	public UISprite box2;
	public UISprite box3;
	public GameObject round1;
	public GameObject round2;
	public GameObject round3;
	private ArrayList playerItemList;
	private ArrayList fightItemList;
	private ArrayList winItemList;
	private friendship_award boxInfo1;
	private friendship_award boxInfo2;
	private friendship_award boxInfo3;
	/// <summary>
	/// Set when a fight request is sent and cleared by the fight and info replies and on enable or
	/// disable, so taps made while a fight is pending are ignored.
	/// </summary>
	bool isAtk = false;

	public void Awake()
	{
		UIEventListener.Get(backBtn).onClick = onClick;
		UIEventListener.Get(freshBtn.gameObject).onClick = onClick;
		UIEventListener.Get(exchangeBtn.gameObject).onClick = onClick;
		UIEventListener.Get(box1.gameObject).onClick = onBoxClick;
		UIEventListener.Get(box2.gameObject).onClick = onBoxClick;
		UIEventListener.Get(box3.gameObject).onClick = onBoxClick;
		playerItemList = new ArrayList();
		fightItemList = new ArrayList();
		winItemList = new ArrayList();
		// Each slot i (0–5) has a matching win marker, so the player and win lists stay
		// index-aligned for show().
		for (int i = 0; i < 6; i++) {
			PlayerItem item = transform.FindChild("bg/PlayerGrid/playerItem" + (i + 1)).gameObject.GetComponent<PlayerItem>();
			playerItemList.Add(item);

			UIEventListener.Get(item.gameObject).onClick = delegate(GameObject go)
			{
				SoundUtils.PlaySFX(SoundUtils.effect.click);
				if (isAtk || item.died == 1)
					return;
				JsonData jsonData = new JsonData();
				// The name prefix "playerItem" is 10 characters long, so the numeric suffix is
				// turned into a zero-based index; for example, playerItem3 sends index 2.
				jsonData["index"] = Convert.ToInt32(go.name.Substring(10)) - 1;
				Socket.Send(CMD.FriendWar_fight, jsonData);
				isAtk = true;
			};
			winItemList.Add(transform.FindChild("bg/WinGrid/WinItem" + (i + 1)).gameObject);
		}
		for (int i = 0; i < 7; i++) {
			GameObject fightItem = transform.FindChild("bg/CountGrid/numItem" + (i + 1)).gameObject;
			fightItemList.Add(fightItem);
		}

		// cdArr is an instance field, so this block runs once per panel object, and cdHour stays
		// fixed after Awake.
		if (cdArr == null) {
			setting_info m_SettingInfo = (setting_info)Cache.SettingInfo ["friendship_expire_time"];
			string[] strs = StringUtil.Split (m_SettingInfo.value, ",");
			cdArr = new int[strs.Length];
			for (int i = 0; i < strs.Length; i++) {
				int hour = Convert.ToInt32 (strs[i]);
				// A configured hour of 0 is stored as 24.
				if (hour == 0) {
					hour = 24;
				}
				cdArr [i] = hour;
			}
			int now = Data.role.local_time;
			cdHour = MathUtil.nearest(Convert.ToInt32 (StringUtil.timehour (now)), cdArr);
		}
	}

	private void onBoxClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.clickStone);
		JsonData jd = new JsonData ();
		// Strips the "box" prefix, so box2 sends the id "2" as a string.
		jd ["id"] = go.name.Substring ("box".Length);
		Socket.Send (CMD.FriendWar_reward, jd);
	} 

	public void OnEnable()
	{
		if (Socket != null) {
			Socket.addCallBack (CMD.FriendWar_getinfo, onInfoBack);
			Socket.addCallBack (CMD.FriendWar_fight, onFightBack);
			Socket.addCallBack (CMD.FriendWar_refresh, onInfoBack);
			Socket.addCallBack (CMD.FriendWar_reward,onRewardBack);
			// The callbacks are registered before the request, so the getinfo reply has a handler.
			Socket.Send (CMD.FriendWar_getinfo);
			Data.role.bind ("friendship", firendTxt);
			isAtk = false;

			PlayerItem pt = playerItemList[0] as PlayerItem;
			BaseMonoBehaviour.main.gameGuide.bind(pt.gameObject, (int)GuideType.furi1, new Vector2(), GuideManager.Dir.UP);

		}
	}

	public void OnDisable()
	{
		if (Socket != null) {
			Socket.removeCallBack (CMD.FriendWar_getinfo, onInfoBack);
			Socket.removeCallBack (CMD.FriendWar_fight, onFightBack);
			Socket.removeCallBack (CMD.FriendWar_refresh, onInfoBack);
			Socket.removeCallBack (CMD.FriendWar_reward,onRewardBack);
			Data.role.unbind ("friendship", firendTxt);
			isAtk = false;
			PlayerItem pt = playerItemList[0] as PlayerItem;
			BaseMonoBehaviour.main.gameGuide.unbind(pt.gameObject, (int)GuideType.furi1);
		}
		// This call sits outside the null check, so pending Invoke calls are cancelled even when
		// Socket is null.
		CancelInvoke ();
	}

	private void onRewardBack(JsonData msg){
		// Unlike onInfoBack, this handler does not call init() before redrawing.
		Data.firendFight.initData (msg ["data"]);
		show ();
	}

	private void onFightBack(JsonData msg)
	{
		isAtk = false;
		// The fight reply is not drawn directly; the panel asks for fresh state and redraws in
		// onInfoBack.
		Socket.Send(CMD.FriendWar_getinfo);
	}

	private void onInfoBack(JsonData msg)
	{
		Data.firendFight.initData(msg["data"]);
		Data.firendFight.init();
		show();
		isAtk = false;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		if (backBtn == go)
		{
			main.hideFriendFightPanel();
			main.showIndexPanel();
		}
		else if (freshBtn.gameObject == go)
		{
			friendship_refresh ret;
			// The cost row is looked up by the next refresh count. For example, refresh_num 2
			// reads key 3; if that key is missing, the key Count-1 is used.
			if (Cache.FriendshipRefreshList.ContainsKey(Data.firendFight.refresh_num + 1))
				ret = (friendship_refresh)Cache.FriendshipRefreshList[Data.firendFight.refresh_num + 1];
			else
				ret = (friendship_refresh)Cache.FriendshipRefreshList[Cache.FriendshipRefreshList.Count - 1];
			ResInfo ri = ResInfo.str2info(ret.cost);
			DiamondsDialog.show("提示", "本次刷新将扣除" + ri.num + "彩钻(优先消耗钻石)", Data.checkDiamondsTip(DiamondsTip.FirendFightFresh), delegate(bool boo, bool check)
			{
				// The refresh is sent only on confirm. The check flag records the tip setting for
				// DiamondsTip.FirendFightFresh.
				if (boo) {
					Socket.Send(CMD.FriendWar_refresh);
					if (check)
						Data.addDiamondsTip(DiamondsTip.FirendFightFresh);
				}
			});
		}
		else if (exchangeBtn.gameObject == go)
		{
			main.showExchangePanel();
		}
	}

	private void show()
	{
		for (int i = 0; i < 6; i++)
		{
			PlayerItem item = playerItemList[i] as PlayerItem;
			item.show( (FightList)Data.firendFight.playerList[i] );

			GameObject winItem =  winItemList[i] as GameObject;
			// A marker shows for each win so far; for example, win_num 2 lights markers 0 and 1.
			winItem.transform.FindChild("sign").gameObject.SetActive(i < Data.firendFight.win_num);
		}
		for (int i = 0; i < 7; i++)
		{
			GameObject fightItem = fightItemList[i] as GameObject;
			fightItem.transform.FindChild("gray").gameObject.SetActive(i < Data.firendFight.fight_num);
		}
		// Fewer than 7 used fights resets role.friendwar to 0.
		if ((7 - Data.firendFight.fight_num) > 0) {
			Data.role.friendwar = 0;
		}
		// show the chest state
		if (boxInfo1 == null)
		{
			// Chest definitions are read once from keys 1–3 and then kept.
			boxInfo1 = Cache.FriendshipAwardList[1] as friendship_award;
			boxInfo2 = Cache.FriendshipAwardList[2] as friendship_award;
			boxInfo3 = Cache.FriendshipAwardList[3] as friendship_award;
		}
		if (Data.firendFight.getRewardTaken(1) == true) { 
			box1.spriteName = "Thechest1open";
			round1.SetActive(false);
		} else {
			box1.spriteName = "Thechest1";
			round1.SetActive(true);
		}
		if (Data.firendFight.getRewardTaken(2) == true) {
			box2.spriteName = "Thechest2open";
			round2.SetActive(false);
		} else {
			box2.spriteName = "Thechest2";
			round2.SetActive(true);
		}
		if (Data.firendFight.getRewardTaken(3) == true) {
			box3.spriteName = "Thechest3open";
			round3.SetActive(false);
		} else {
			box3.spriteName = "Thechest3";
			round3.SetActive(true);
		}
		// These lines set the final ring visibility. A ring shows only when win_num reaches that
		// chest's threshold and the chest is not yet taken.
		round1.SetActive (Data.firendFight.win_num >= boxInfo1.win_num && !Data.firendFight.getRewardTaken(1));
		round2.SetActive (Data.firendFight.win_num >= boxInfo2.win_num && !Data.firendFight.getRewardTaken(2));
		round3.SetActive (Data.firendFight.win_num >= boxInfo3.win_num && !Data.firendFight.getRewardTaken(3));

		showFreshTime ();
		CancelInvoke ();
	}

	private int[] cdArr;
	int cdHour;
	private void showFreshTime()
	{
		// cdHour is converted to seconds before formatting; for example, 12 gives 43200.
		string ft = StringUtil.timeFormat (cdHour * 3600, true, false);
		freshTxt.text = "下次刷新 " + ft;
	}
}
