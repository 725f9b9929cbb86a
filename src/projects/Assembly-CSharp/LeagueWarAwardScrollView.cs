/*
 * Instantiates a reward row under the grid, or under the scroll when no grid is set, and fills it
 * from one reward entry and its rank.
 */
using UnityEngine;

public class LeagueWarAwardScrollView : DynamicScrollView {
	
	public GameObject itemObject;
	
	public void Start() {
		
	}

	public void OnEnable(){
		
	}

	public GameObject addItem(league_war_rank_reward info,int rank) {
		GameObject go;
		GameObject child = itemObject;
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject, child);
		} else {
			go = NGUITools.AddChild(scroll.gameObject, child);
		}
		LeagueWarAwardScrollItem script = go.GetComponent<LeagueWarAwardScrollItem>();
		script.show(info,rank);
		
		return go;
	}
}
