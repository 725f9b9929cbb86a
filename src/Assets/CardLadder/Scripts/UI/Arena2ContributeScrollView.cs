/*
 * Instantiates the itemObject prefab under the grid, or under the scroll object when no grid is
 * set, and passes the contribute entry to the new row's Arena2ContributeItem.
 */
using UnityEngine;
using LitJson;

public class Arena2ContributeScrollView : DynamicScrollView
{
	public UnityEngine.GameObject itemObject;
	public UnityEngine.GameObject addItem(ArenaData.ContributeList info) {
		UnityEngine.GameObject newObj;
		UnityEngine.GameObject icon = itemObject;
		if(grid) {
			newObj = NGUITools.AddChild(grid.gameObject, icon);
		} else {
			newObj = NGUITools.AddChild(scroll.gameObject, icon);
		}
		
		// The prefab must carry an Arena2ContributeItem, or show cannot run.
		Arena2ContributeItem item = newObj.GetComponent<Arena2ContributeItem>();
		item.show(info);
		
		return newObj;
	}
}
