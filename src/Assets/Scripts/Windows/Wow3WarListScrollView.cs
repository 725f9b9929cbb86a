/*
 * Adds one war-list row to the scroll list by cloning the item prefab under the grid, or under the
 * scroll object when no grid is set, then activating it and filling its WorldWarBackItem from the
 * given info.
 */
using UnityEngine;
public class Wow3WarListScrollView : DynamicScrollView
{
	public GameObject itemObject;

	public GameObject addItem(WorldWarData.WarListInfo info)
	{
		GameObject go;
		GameObject prefab = itemObject;
		if (grid)
		{
			go = NGUITools.AddChild(grid.gameObject, prefab);
		}
		else
		{
			go = NGUITools.AddChild(scroll.gameObject, prefab);
		}
		go.SetActive(true);
		WorldWarBackItem component = go.GetComponent<WorldWarBackItem>();
		component.show(info);
		return go;
	}
}
