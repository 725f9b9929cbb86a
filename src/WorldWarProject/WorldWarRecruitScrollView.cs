/*
 * Adds one recruit row to the scroll list. It instantiates itemObject under the grid when one is
 * set, and otherwise directly under the scroll. It then fills the row through the
 * WorldWarRecruitItem component on that prefab and returns the new object.
 */
using UnityEngine;

public class WorldWarRecruitScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(wow_troop_info wiInfo, wow_troop_multi wmInfo, int type, int maxNum = 0)
    {
        GameObject item;
        GameObject arenaItemPrefab = itemObject;
        if (grid)
        {
            item = NGUITools.AddChild(grid.gameObject, arenaItemPrefab);
        }
        else
        {
            item = NGUITools.AddChild(scroll.gameObject, arenaItemPrefab);
        }
        WorldWarRecruitItem worldWarRecruitItem = item.GetComponent<WorldWarRecruitItem>();
        worldWarRecruitItem.show(wiInfo, wmInfo, type, maxNum);
        return item;
    }
}
