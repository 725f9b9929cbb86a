/*
 * Adds reward tier rows to a scroll view for area or emperor rewards. Both overloads clone the
 * same areaItemObject under the grid, or under the scroll view when there is no grid, activate it,
 * and call the matching KnightWarAreaReawardItem.show overload.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 武王战排行榜滚动条
/// </summary>
public class KnightWarAreaRewardSv : DynamicScrollView
{
    public GameObject areaItemObject;

    public GameObject addItem(KingWarData.AreaRewardListInfo info)
    {
        GameObject itemObj;
        if (grid)
        {
            itemObj = NGUITools.AddChild(grid.gameObject, areaItemObject);
        }
        else
        {
            itemObj = NGUITools.AddChild(scroll.gameObject, areaItemObject);
        }
        itemObj.SetActive(true);
        KnightWarAreaReawardItem item = itemObj.GetComponent<KnightWarAreaReawardItem>();
        item.show(info);

        return itemObj;
    }

    /// <summary>
    /// Emperor tiers reuse the area prefab. The row's show overload is what compares against the
    /// emperor rank instead of the area rank.
    /// </summary>
    public GameObject addItem(KingWarData.EmperorRewardListInfo info)
    {
        GameObject itemObj;
        if (grid)
        {
            itemObj = NGUITools.AddChild(grid.gameObject, areaItemObject);
        }
        else
        {
            itemObj = NGUITools.AddChild(scroll.gameObject, areaItemObject);
        }
        itemObj.SetActive(true);
        KnightWarAreaReawardItem item = itemObj.GetComponent<KnightWarAreaReawardItem>();
        item.show(info);
        return itemObj;
    }
}
