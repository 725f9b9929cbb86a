/*
 * Builds LandWarGradeItem2 rows from union ranking entries, under the grid or under the scroll
 * view when no grid is set.
 */
using UnityEngine;

public class LandWarGradeScrollView2 : DynamicScrollView {

	public GameObject itemObject;

	public GameObject addItem(LandWarData.KnightRankInfo info) {
		GameObject item;
		GameObject prefab = itemObject;
		if (grid) {
			item = NGUITools.AddChild(grid.gameObject, prefab);
		}
		else {
			item = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		LandWarGradeItem2 comp = item.GetComponent<LandWarGradeItem2>();
		comp.show(info);
		return item;
	}
}
