/*
 * Adds rows to a dynamic scroll list. It instantiates itemObject under the grid when one is
 * assigned, or otherwise directly under the scroll view, then hands the item data to
 * WorldWarMarchItem.show and returns the new row.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;

public class WorldWarMarchScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(ItemInfo info, int type,int maxNum = 0)
    {
        GameObject obj;
        GameObject prefab = itemObject;
        if (grid) {
            obj = NGUITools.AddChild(grid.gameObject, prefab);
        } else {
            obj = NGUITools.AddChild(scroll.gameObject, prefab);
        }
        WorldWarMarchItem item = obj.GetComponent<WorldWarMarchItem>();
        item.show(info, type,maxNum);
        return obj;
    }
}
