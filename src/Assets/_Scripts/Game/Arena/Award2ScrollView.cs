/*
 * Builds reward tier rows from the item prefab under grid, or under scroll when no grid is set,
 * and passes each row its tier and rank.
 */
using UnityEngine;

public class Award2ScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start () {
	
	}
	
	public void OnEnable () {
		
	}
	
	public GameObject addItem(arena_rank_reward info, int rank) {
		GameObject child;
		GameObject obj = itemObject;
		if (grid) {
			 child = NGUITools.AddChild(grid.gameObject, obj);
		}else {
			 child = NGUITools.AddChild(scroll.gameObject, obj);
		}
		Award2ScrollItem item = child.GetComponent<Award2ScrollItem>();
		item.show(info, rank);
		return child;
	}
}
