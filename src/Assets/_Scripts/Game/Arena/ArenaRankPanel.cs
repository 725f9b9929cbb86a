/*
 * Shows the arena leaderboard: a title with the arena name and the player's reward rank, a
 * reset-time tip, and one scroll row per entry in Data.arena.rankList. While the panel is enabled,
 * an Arena_like reply refreshes the like buttons on every row.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class ArenaRankPanel : BaseMonoBehaviour {
	public GameObject returnBtn;
	
	public UILabel rankTxt;
	public UILabel tipTxt;
	
	public ArenaRankScrollView list;
	
	private setting_info arena_balance_time;
	public void Awake () {
		UIEventListener.Get(returnBtn).onClick = onClick;
	}
	
	public void OnEnable() {
		if (Socket != null) {
			Socket.addCallBack(CMD.Arena_like, onLikeBack);
		}
	}
	
	public void OnDisable() {
		if (Socket != null) {
			Socket.removeCallBack(CMD.Arena_like, onLikeBack);
		}
	}
	
	public void onLikeBack(JsonData msg) {
		list.showLike();
	}
	
	private void onClick (GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}
	
	public void show () {
		gameObject.SetActive(true);
		arena_info info = (arena_info)Cache.ArenaInfoList[Data.arena.id];
		
		if (arena_balance_time == null) {
			arena_balance_time = (setting_info)Cache.SettingInfo["arena_balance_time"];
			// The setting is cached on the first show, so tipTxt is formatted only once per panel
			// instance.
			tipTxt.text = string.Format(Manager.Language.GetString("ArenaRankPanel.tipTxt"), arena_balance_time.value);
		}
		
		rankTxt.text = string.Format(Manager.Language.GetString("ArenaRankPanel.rankTxt"), info.name, Data.arena.rewardInfo.rank);
		showList();
	}
	
	
	private void showList() {
		// The list is cleared and rebuilt in rankList order on every show, so each row is a fresh
		// prefab instance.
		list.removeItems();
		ArrayList rankList = Data.arena.rankList;
		for (int i = rankList.Count, j = 0; j < i; j++) {
			ArenaData.RankList info = (ArenaData.RankList)rankList[j];
			list.addItem(info);
		}
		list.Reposition();
	}
}
