/*
 * Creates one combo entry by cloning itemObject under grid, or under scroll when no grid is
 * assigned, then fills it through CardComboItem.show(id) and returns it.
 */
using UnityEngine;

public class CardComboScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(int id)
    {
        GameObject repairObject = itemObject;

        GameObject go;
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, repairObject);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, repairObject);
        }
        CardComboItem script = go.GetComponent<CardComboItem>();
        script.show(id);

        return go;
    }
}
