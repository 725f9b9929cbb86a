/*
 * Clones itemObject under the grid, or under the scroll view when no grid is set, fills it from
 * the list info and returns it; the caller repositions afterwards.
 */
using UnityEngine;

public class CardCollectScrollView : DynamicScrollView {
	public GameObject itemObject;

	public GameObject addItem (ActivityData.CardCollectListInfo info) {
		GameObject obj;
		GameObject gobject = itemObject;
		if (grid) {
			obj = NGUITools.AddChild (grid.gameObject, gobject);
		} else {
			obj = NGUITools.AddChild (scroll.gameObject, gobject);
		}
		CardCollectItem item = obj.GetComponent <CardCollectItem> ();
		item.show (info);
		return obj;
	}
}
