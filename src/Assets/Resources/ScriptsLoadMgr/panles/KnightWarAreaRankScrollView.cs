/*
 * Adds ranking rows to a scroll view with three overloads. Each picks its prefab by data type:
 * area union, emperor entry or player role. Each clones the prefab under the grid, or under the
 * scroll view when there is no grid, activates the clone, and passes the data to that row
 * component's show.
 */
using UnityEngine;

//武王战排行榜滚动条
public class KnightWarAreaRankScrollView : DynamicScrollView
{
    public GameObject areaItemObject;
    public GameObject emperorItemObject;
    public GameObject roleItemObject;

    public GameObject addItem(KingWarData.AreaRankListinfo info)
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
        // The clone is activated here so it is visible even if the template it was copied from is
        // inactive.
        itemObj.SetActive(true);
        KnightWarAreaRankItem item = itemObj.GetComponent<KnightWarAreaRankItem>();
        item.show(info);
        return itemObj;
    }

    public GameObject addItem(KingWarData.EmperorListinfo info)
    {
        GameObject itemObj;
        if (grid)
        {
            itemObj = NGUITools.AddChild(grid.gameObject, emperorItemObject);
        }
        else
        {
            itemObj = NGUITools.AddChild(scroll.gameObject, emperorItemObject);
        }
        itemObj.SetActive(true);
        // The emperor prefab must carry KnightWarEmperorRankItem, otherwise GetComponent returns
        // null and show throws.
        KnightWarEmperorRankItem item = itemObj.GetComponent<KnightWarEmperorRankItem>();
        item.show(info);
        return itemObj;
    }

    public GameObject addItem(KingWarData.RoleRankListInfo info)
    {
        GameObject itemObj;
        if (grid)
        {
            itemObj = NGUITools.AddChild(grid.gameObject, roleItemObject);
        }
        else
        {
            itemObj = NGUITools.AddChild(scroll.gameObject, roleItemObject);
        }
        itemObj.SetActive(true);
        // The role prefab must likewise carry KnightwarRoleRankItem.
        KnightwarRoleRankItem item = itemObj.GetComponent<KnightwarRoleRankItem>();
        item.show(info);
        return itemObj;
    }
}
