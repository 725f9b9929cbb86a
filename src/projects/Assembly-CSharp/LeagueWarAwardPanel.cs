/*
 * Shows the league war ranking rewards. show() opens the panel, writes the player's rank and fills
 * the scroll view from a reward list built from the cache once, sorted by key. While the panel is
 * enabled, a League_getWarRank reply refreshes Data.leagueWar and redraws the same list. The
 * return button only hides the panel.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class LeagueWarAwardPanel : BaseMonoBehaviour {

	public GameObject returnBtn;
	public UILabel rankTxt;
	public UILabel descTxt;
	public LeagueWarAwardScrollView list;

	/// <summary>
	/// Built on first use and reused afterwards, so later cache changes are not picked up.
	/// </summary>
	private ArrayList rankList;//排行list

	private UILabel defaultTxt;//跨服联赛战队排行榜

	public void Awake() {
		defaultTxt = transform.FindChild("bg/Label").GetComponent<UILabel>();
		defaultTxt.text=Manager.Language.GetString("LeagueWarAwardPanel.defaultTxt");
		UIEventListener.Get(returnBtn).onClick = onClick;
	}
	
	public void OnEnable() {
		if (Socket != null) {
			Socket.addCallBack(CMD.League_getWarRank, onRankInfo);
		}
	}
	
	public void OnDisable() {
		if (Socket != null) {
			Socket.removeCallBack(CMD.League_getWarRank, onRankInfo);
		}
	}
	
	private void onRankInfo(JsonData msg) {
		Data.leagueWar.initData(msg["data"]);
		Data.leagueWar.initRankInfo();
		getLadderRankInfo();
		showList(rankList);
	}

	public void Start() {
		
	}
	
	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}
	//显示排行奖励panel
	public void show() {
		gameObject.SetActive(true);
		rankTxt.text = Data.leagueWar.rank+"";
		descTxt.text = string.Empty;
		getLadderRankInfo();
		showList(rankList);
	}
	
	private void showList(ArrayList infoList) {
		// Clears the old items before adding, so repeated shows and replies do not duplicate rows;
		// each item also receives its index.
		list.removeItems();
		ArrayList ll = infoList;
		int leng = ll.Count;
		for (int i = 0; i < leng; i++) {
			league_war_rank_reward info =  (league_war_rank_reward)ll[i];
			list.addItem(info,i);
		}
		list.Reposition();
	}

	// 排行榜奖励list
	private void getLadderRankInfo() {
		// The keys are sorted so the rows follow key order rather than Hashtable order.
		if (rankList != null) {return;}
		Hashtable ladderInfo_Hash = Cache.LeagueWarRankRewardList;
		rankList = new ArrayList();
		ArrayList keys = new ArrayList(ladderInfo_Hash.Keys);
		keys.Sort();
		foreach (object key in keys) {
			league_war_rank_reward info=(league_war_rank_reward)ladderInfo_Hash[key];
			rankList.Add(info);
		}
	}
}
