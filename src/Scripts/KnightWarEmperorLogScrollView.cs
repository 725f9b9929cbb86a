/*
 * addItem instantiates itemObject under grid when one is set, otherwise under scroll. It activates
 * the copy before KnightWarEmperorLogItem.show fills it, so Awake has already localized its label.
 */
using UnityEngine;
using Message;


public class KnightWarEmperorLogScrollView : DynamicScrollView
{
   public GameObject itemObject;

    public GameObject addItem(KingWarData.EmperorLogInfo info)
    {
        GameObject child;
        GameObject prefab = itemObject;
        if (grid)
        {
            child = NGUITools.AddChild(grid.gameObject, prefab);
        }
        else
        {
            child = NGUITools.AddChild(scroll.gameObject, prefab);
        }
        child.SetActive(true);

        var item = child.GetComponent<KnightWarEmperorLogItem>();
        item.show(info);

        return child;
    }
}
