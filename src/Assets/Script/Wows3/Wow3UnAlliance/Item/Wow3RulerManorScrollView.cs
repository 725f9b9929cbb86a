/*
 * Creates one territory row per call: clones itemObject under the grid if present, else under the
 * scroll view, activates the clone and fills it via Wow3Union0ccupyManorItem.show.
 */
using UnityEngine;
public class Wow3Union0ccupyMemberScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public GameObject addItem(WorldWarData.AllianceCityInfo info)
    {
        GameObject go;
        GameObject prefab = itemObject;
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, prefab);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, prefab);
        }
        go.SetActive(true);
        Wow3Union0ccupyManorItem item = go.GetComponent<Wow3Union0ccupyManorItem>();
        item.show(info);
        return go;
    }
}
