/*
 * addItem instantiates itemObject under grid when one is set, otherwise under scroll. It activates
 * the copy before calling KnightWarDuelRewardItem.show, so the item's Awake has built its box list
 * by then.
 */
using UnityEngine;
using Message;

public class KnightWarDuelRewardScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public GameObject addItem(KingWarData.AreaRewardListInfo info)
    {
        GameObject child;
        GameObject prefab = itemObject;
        if (grid)
        {
            child = NGUITools.AddChild(grid.gameObject, prefab);
        }
        else
        {
            child = NGUITools.AddChild(scroll.gameObject, prefab);
        }
        child.SetActive(true);
        var item = child.GetComponent<KnightWarDuelRewardItem>();
        item.show(info);

        return child;
    }
}
