/*
 * Fills the land panel's list: addItem clones itemObject under the grid, or under the scroll view
 * if no grid is set. It activates the clone, lets its KnightWarLandItem display one LandListInfo,
 * and returns the clone.
 */
using UnityEngine;

/// <summary>
/// 普通list
/// </summary>
public class KnightWarLandScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(KingWarData.LandListInfo info)
    {
        GameObject other;
        GameObject item = itemObject;
        if (grid)
        {
            other = NGUITools.AddChild(grid.gameObject, item);
        }
        else
        {
            other = NGUITools.AddChild(scroll.gameObject, item);
        }
        other.SetActive(true);
        KnightWarLandItem component = other.GetComponent<KnightWarLandItem>();

        component.show(info);

        return other;
    }

}
