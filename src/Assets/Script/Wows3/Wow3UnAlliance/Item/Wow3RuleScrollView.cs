/*
 * Builds ranking rows: the template is hidden at Start, and addItem clones it under the grid when
 * one is set, otherwise under the scroll view, then fills the clone through Wow3UnRankItem.show,
 * which also activates it.
 */
using UnityEngine;
public class Wow3UnRankScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public void Start()
    {
        itemObject.SetActive(false);
    }

    public GameObject addItem(WorldWarData.AllianceRankInfo info, string name)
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
        Wow3UnRankItem item = go.GetComponent<Wow3UnRankItem>();
        item.show(info, name);
        return go;
    }
}
