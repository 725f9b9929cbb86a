/*
 * Creates a CollectBattleItem card under the grid, or under the scroll view when no grid is set,
 * fills it with the combo and its cpi with isHeroLimit false, and returns the new object to the
 * caller.
 */
using UnityEngine;

public class CollectBattleScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public GameObject addItem(combine_skill_info info, int cpi)
    {
        GameObject go;
        GameObject nextGo = itemObject;

        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, nextGo);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, nextGo);
        }

        CollectBattleItem shi = go.GetComponent<CollectBattleItem>();
        
        shi.show(info,cpi, false);
        return go;
    }
}
