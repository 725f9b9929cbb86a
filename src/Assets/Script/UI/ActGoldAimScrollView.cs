/*
 * Adds gold sign rows: each overload instantiates itemObject under the grid if set, otherwise
 * under the scroll view. It hands the entry to the ActGoldAimItem show overload of its type; the
 * caller repositions afterwards.
 */
using UnityEngine;

public class ActGoldAimScrollView : DynamicScrollView {
	
	public GameObject itemObject;

	public GameObject addItem(ActivityData.GoldSignActive info) {
		GameObject go;
		GameObject prefab = itemObject;
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject, prefab);
		}
		else {
			go = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		ActGoldAimItem cell = go.GetComponent<ActGoldAimItem>();
		cell.show(info);
		return go;
	}
	public GameObject addItem(ActivityData.GoldSignRecharge info) {
		GameObject go;
		GameObject prefab = itemObject;
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject, prefab);
		}
		else {
			go = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		ActGoldAimItem cell = go.GetComponent<ActGoldAimItem>();
		cell.show(info);
		return go;
	}
}
