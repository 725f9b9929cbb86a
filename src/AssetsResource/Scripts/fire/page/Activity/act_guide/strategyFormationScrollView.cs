/*
 * A scroll list that adds one question-and-answer entry per hero_strategy_des. It parents entries
 * under the grid when one is set, otherwise under the scroll view, and activates each entry.
 */
using UnityEngine;

public class strategyFormationScrollView : DynamicScrollView 
{
    
    public GameObject itemObject;
    public GameObject addItem(hero_strategy_des info)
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
        strategyFormationItem script = go.GetComponent<strategyFormationItem>();
        script.show(info);
        return go;
    }

}
