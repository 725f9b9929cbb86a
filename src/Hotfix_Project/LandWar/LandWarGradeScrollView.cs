/*
 * Adds one personal-ranking row from the item prefab, under the grid or under the scroll view when
 * no grid is set, and fills it.
 */
using UnityEngine;

public class LandWarGradeScrollView : DynamicScrollView {

	public GameObject itemObject;

	public GameObject addItem(LandWarData.PersonRankInfo info) {
		GameObject item;
		GameObject prefab = itemObject;
		if (grid) {
			item = NGUITools.AddChild(grid.gameObject, prefab);
		}
		else {
			item = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		LandWarGradeItem comp = item.GetComponent<LandWarGradeItem>();
		comp.show(info);
		return item;
	}
}
