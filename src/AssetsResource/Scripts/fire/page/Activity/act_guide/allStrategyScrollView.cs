/*
 * A scroll list that adds one strategy title entry per hero_strategy. It activates each new
 * object, so an inactive prefab still shows.
 */
using UnityEngine;

public class allStrategyScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public GameObject addItem(hero_strategy info)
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
        allStrategyItem script = go.GetComponent<allStrategyItem>();
        script.show(info);
        return go;
    }
}
