/*
 * The template is hidden in Start, and each clone is activated explicitly. addItem puts the clone
 * under the grid, or under the scroll view when there is no grid, and passes the day's config and
 * claim state to ColorDiamondWelfareItem.show.
 */
using UnityEngine;

public class ColorDiamondScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start () {
		itemObject.SetActive (false);
	}
	
	public GameObject addItem (so_many_gold info, string buyed, bool canShow, bool canGetMonth) {
		GameObject newGo;
		GameObject gobject = itemObject;
		if (grid) {
			newGo = NGUITools.AddChild (grid.gameObject, gobject);
		} else {
			newGo = NGUITools.AddChild (scroll.gameObject, gobject);
		}
		newGo.SetActive (true);
		ColorDiamondWelfareItem item = newGo.GetComponent <ColorDiamondWelfareItem> ();
		item.show (info, buyed, canShow, canGetMonth);
		return newGo;
	}
}
