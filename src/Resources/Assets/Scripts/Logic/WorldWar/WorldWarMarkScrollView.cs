/*
 * Adds one mark row per call. It clones itemObject under the grid, or under the scroll object when
 * no grid is set, then fills it through WorldWarMarkItem.show.
 */
using UnityEngine;

public class WorldWarMarkScrollView : DynamicScrollView {
	public GameObject	itemObject;

	public GameObject addItem(WorldWarData.MarkInfo info)
	{
	    GameObject child;

	    var prefab = itemObject;
	    if (grid)
	    {
	        child = NGUITools.AddChild(grid.gameObject, prefab);
	    }
	    else
	    {
	        child = NGUITools.AddChild(scroll.gameObject, prefab);

	    }

	    var awItem = child.GetComponent<WorldWarMarkItem>();
	    awItem.show(info);
	    return child;
	}
}
