/*
 * Shows the reward list for an arena tier chosen by the caller through show(rank), plus that
 * tier's name from Cache.ArenaInfoList. It clears and refills the same scroll view type used by
 * the reward panel. Its only button hides the panel.
 */
using UnityEngine;
using System.Collections;
public class RankAwardShowPanel : BaseMonoBehaviour {
	public GameObject returnBtn;
	
	public UILabel rankTxt;
	
	public Award2ScrollView list;
	
	private ArrayList rankList;
	
	public void Awake() {
		UIEventListener.Get(returnBtn).onClick = onClick;
	}

	public void OnEnable () {
		if (Socket != null) {
		}
	}
	public void OnDisable () {
		if (Socket != null) {
			
		}
	}
	
	public void Start () {
		
	}
	
	private void onClick (GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}
	
	public void show (int rank) {
		gameObject.SetActive(true);
		getLadderRankInfo(rank);
		showList(rankList);
		// The name lookup uses rank as passed, so the 0-to-1 mapping applied in getLadderRankInfo
		// does not affect it.
		arena_info info = (arena_info)Cache.ArenaInfoList[rank];
		rankTxt.text = string.Format(Manager.Language.GetString("RankAwardShowPanel.rankTxt"), info.name);
	}
	
	private void showList(ArrayList infoList) {
		list.removeItems();
		ArrayList rankList = infoList;
		for (int i = rankList.Count, j = 0; j < i; j++) {
			arena_rank_reward info = (arena_rank_reward)rankList[j];
			list.addItem(info, j);
		}
		list.Reposition();
	}
	
	private void getLadderRankInfo(int rank) {
		Hashtable rankInfo = Cache.ArenaRankRewardList;
		rankList = new ArrayList();
		int id = rank;
		// A tier of 0 is treated as tier 1 when picking rewards.
		id = id == 0 ? 1 : id;
		ArrayList keys = new ArrayList(rankInfo.Keys);
		keys.Sort();
		foreach(object key in keys) {
			arena_rank_reward info = (arena_rank_reward)rankInfo[key];
			// Keeps only entries whose arena_rank equals the tier, in sorted key order.
			if (info.arena_rank == id) {
				rankList.Add(info);
			}
		}
	}
}
