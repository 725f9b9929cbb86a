/*
 * Creates one combat log row per call from the itemObject prefab, placing it under the grid when
 * one is assigned and under the scroll view otherwise, then fills it with the given record.
 */
using UnityEngine;

public class ComBatLogsScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(PlayerInfoPanel.CombatLog info)
    {

        GameObject g;
        GameObject prefab = itemObject;
        if (grid)
        {
            g = NGUITools.AddChild(grid.gameObject, prefab);
        }
        else
        {
            g = NGUITools.AddChild(scroll.gameObject, prefab);
    
        }
        CombatLogItem item = g.GetComponent<CombatLogItem>();
        item.show(info);
        return g;
    }

}
