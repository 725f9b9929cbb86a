/*
 * Builds union rows by cloning itemObject under the grid, or under the scroll view when no grid is
 * set. Clones are not activated here.
 */
using UnityEngine;
using LitJson;

public class KnightApplyScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(KnightData.KnightInfo info)
    {
        GameObject go;
        GameObject src = itemObject;
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, src);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, src);
        }

        KnightApplyItem item = go.GetComponent<KnightApplyItem>();
        // KnightApplyItem.show activates the clone and fills its fields.
        item.show(info);
        return go;
    }

}
