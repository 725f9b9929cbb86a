/*
 * Builds leaderboard rows from the item prefab and can refresh every row's like button at once.
 */
using UnityEngine;

public class ArenaRankScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start () {
	
	}
	
	public void OnEnable () {
		
	}
	
	public GameObject addItem(ArenaData.RankList info) {
		GameObject child;
		GameObject obj = itemObject;
		// New rows are parented under grid when it is assigned, otherwise under scroll's object.
		if (grid) {
			 child = NGUITools.AddChild(grid.gameObject, obj);
		}else {
			 child = NGUITools.AddChild(scroll.gameObject, obj);
		}
		ArenaRankScrollItem item = child.GetComponent<ArenaRankScrollItem>();
		item.show(info);
		return child;
	}
	
	public void showLike () {
		int count = Length();
		for (int i = 0; i < count; i ++) {
			GameObject obj = getChild(i);
			ArenaRankScrollItem item = obj.GetComponent<ArenaRankScrollItem>();
			item.showLike();
		}
	}
}
