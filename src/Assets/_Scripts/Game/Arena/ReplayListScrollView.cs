/*
 * Builds battle log rows from the item prefab under grid, or under scroll when no grid is set, and
 * calls show on each.
 */
using UnityEngine;

public class ReplayListScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start () {
	
	}
	
	public void OnEnable () {
		
	}
	
	public GameObject addItem(ArenaData.ReplayList info) {
		GameObject child;
		GameObject obj = itemObject;
		if (grid) {
			 child = NGUITools.AddChild(grid.gameObject, obj);
		}else {
			 child = NGUITools.AddChild(scroll.gameObject, obj);
		}
		ReplayListScrollItem item = child.GetComponent<ReplayListScrollItem>();
		item.show(info);
		return child;
	}
}
