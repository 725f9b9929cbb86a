/*
 * Adds one fort entry to the dynamic scroll list. The item prefab is instantiated under the grid
 * when one is assigned, otherwise directly under the scroll view, and is then filled through
 * Wow3BattleCity.show.
 */
using UnityEngine;
using LitJson;

public class Wow3BattleCityScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(WorldWarData.NewTroopFortInfo info)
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
        Wow3BattleCity bc = go.GetComponent<Wow3BattleCity>();
        bc.show(info);
        return go;
    }
}
