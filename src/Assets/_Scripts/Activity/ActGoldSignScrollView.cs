/*
 * Adds one sign-in row per call by cloning itemObject under the grid, or under the scroll view
 * when no grid is set, then filling it through show.
 */
using UnityEngine;
using static Debuger;


public class ActGoldSignScrollView : DynamicScrollView {
	
	public GameObject itemObject;
	
	public GameObject addItem(ActivityData.GoldSignSign info) {
		GameObject tempItem;
		
		GameObject obj = itemObject;
		
		if (grid) {
			tempItem = NGUITools.AddChild (grid.gameObject, obj);
		} else {
			tempItem = NGUITools.AddChild (scroll.gameObject, obj);
		}
		
		ActGoldSignItem tempSignItem = tempItem.GetComponent<ActGoldSignItem> ();
		tempSignItem.show (info);
		
		return tempItem;
	}
}
