/*
 * Adds one troop row per call. It clones itemObject under the grid, or under the scroll object
 * when there is no grid, then fills it through WorldWarTroopItem.show.
 */
using UnityEngine;

public class WorldWarTroopScrollView : DynamicScrollView {
	public GameObject	itemObject;

	public GameObject addItem(WorldWarData.WarListInfo info)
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

	    var awItem = child.GetComponent<WorldWarTroopItem>();
	    awItem.show(info);
	    return child;
	}
}
