/*
 * Instantiates the itemObject prefab under grid when it exists, otherwise under scroll, then fills
 * the new row through Wow3News3Item.show and returns it.
 */
using UnityEngine;

public class Wow3News3ScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(WorldWarData.News56List info)
    {
        GameObject item;

        GameObject obj = itemObject;

        if (grid)
        {
            item = NGUITools.AddChild(grid.gameObject, obj);
        }
        else
        {
            item = NGUITools.AddChild(scroll.gameObject, obj);
        }

        Wow3News3Item script = item.GetComponent<Wow3News3Item>();
        script.show(info);
        return item;
    }
}
