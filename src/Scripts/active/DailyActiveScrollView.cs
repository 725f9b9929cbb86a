/*
 * Scroll list of daily activity rows. Each row is cloned from a template object that Start hides,
 * and showUpdate removes a row by its activity id.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 日常活跃列表
/// </summary>
public class DailyActiveScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public void Start()
    {
        itemObject.SetActive(false);
    }

    public void OnEnable()
    {
    }

    public GameObject addItem(ActivityData.ActiveList info)
    {
        GameObject item;
        GameObject copy = itemObject;
        // New rows go under the grid when one is assigned, and straight under the scroll view
        // otherwise.
        if (grid)
        {
            item = NGUITools.AddChild(grid.gameObject, copy);
        }
        else
        {
            item = NGUITools.AddChild(scroll.gameObject, copy);
        }
        // The clone is activated explicitly, because the template it was copied from is inactive.
        item.SetActive(true);
        DailyActiveScrollItem sitem = item.GetComponent<DailyActiveScrollItem>();
        sitem.show(info);
        return item;
    }

    /// <summary>
    /// Only the first row whose id matches is removed. If no row matches, the list is left
    /// unchanged.
    /// </summary>
    public void showUpdate(int oldId)
    {
        int count = Length();
        for (int i = 0; i < count; i++)
        {
            GameObject go = getChild(i);
            DailyActiveScrollItem item = go.GetComponent<DailyActiveScrollItem>();
            if (item._info.id == oldId)
            {
                removeItem(go);
                break;
            }
        }

    }
}
