/*
 * Creates activity rows for ActFourPanel. Each addItem overload instantiates itemObject under the
 * grid when one is assigned, otherwise under the scroll view. It passes the entry to the
 * ActFourItem show overload of the same data type and returns the new row. Nothing is repositioned
 * here; the caller calls Reposition after adding all rows.
 */
using UnityEngine;

public class ActFourScrollView : DynamicScrollView {
	
	/// <summary>
	/// Prefab for every row; it must carry an ActFourItem component, since each overload calls show
	/// on it right after creation.
	/// </summary>
	public GameObject itemObject;
	public GameObject addItem(ActivityData.ActPayMoreInfo info) {
		GameObject go;
		GameObject prefab = itemObject;
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject, prefab);
		}
		else {
			go = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		ActFourItem cell = go.GetComponent<ActFourItem>();
		cell.show(info);
		return go;
	}
	public GameObject addItem(ActivityData.ActPayOnceInfo info) {
		GameObject go;
		GameObject prefab = itemObject;
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject, prefab);
		}
		else {
			go = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		ActFourItem cell = go.GetComponent<ActFourItem>();
		cell.show(info);
		return go;
	}
	public GameObject addItem(ActivityData.ActMallInfo info) {
		GameObject go;
		GameObject prefab = itemObject;
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject, prefab);
		}
		else {
			go = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		ActFourItem cell = go.GetComponent<ActFourItem>();
		cell.show(info);
		return go;
	}
	public GameObject addItem(ActivityData.ActMallSpecialInfo info) {
		GameObject go;
		GameObject prefab = itemObject;
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject, prefab);
		}
		else {
			go = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		ActFourItem cell = go.GetComponent<ActFourItem>();
		cell.show(info);
		return go;
	}
	public GameObject addItem(ActivityData.ActHeroBankInfo info) {
		GameObject go;
		GameObject prefab = itemObject;
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject, prefab);
		}
		else {
			go = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		ActFourItem cell = go.GetComponent<ActFourItem>();
		cell.show(info);
		return go;
	}
}
