/*
 * Adds one troop entry to the dynamic scroll list. The prefab is instantiated under the grid if
 * one is assigned, otherwise under the scroll view, and is then filled through its Wow3MainItem
 * component's show method.
 */
using UnityEngine;
using LitJson;

public class Wow3BattleItemScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(WorldWarData.NewTroopInfo info)
    {
        GameObject go;
        GameObject item = this.itemObject;
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, item);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, item);
        }
        Wow3MainItem mi = go.GetComponent<Wow3MainItem>();
        mi.show(info);
        return go;
    }
}
