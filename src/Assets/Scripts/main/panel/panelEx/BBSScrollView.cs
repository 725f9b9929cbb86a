/*
 * Scroll view for comment rows that creates rows from a prefab and updates a row's like count.
 */
using UnityEngine;
using LitJson;

public class BBSScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public void Start()
    {

    }

    public void OnEnable()
    {
    }

    /// <summary>
    /// Places the new row under the grid when one is set, otherwise directly under the scroll view,
    /// then activates and fills it.
    /// </summary>
    public GameObject addItem(hero_info hinfo, BBSData.Msg info, bool self = false)
    {
        GameObject item;
        GameObject prefab = itemObject;
        if (grid)
        {
            item = NGUITools.AddChild(grid.gameObject, prefab);
        }
        else
        {
            item = NGUITools.AddChild(scroll.gameObject, prefab);
        }

        BBSScrollItem bitem = item.GetComponent<BBSScrollItem>();
        item.SetActive(true);
        bitem.show(hinfo, info, self);
        return item;
    }

    public void updateLike(int like)
    {
        // The argument is compared with each row's message id; only the first match is updated.
        for (int i = 0, len = Length(); i < len; ++i)
        {
            GameObject go = getChild(i);
            BBSScrollItem bbitem = go.GetComponent<BBSScrollItem>();
            if (like == bbitem._info.id)
            {
                bbitem.showLike();
                break;
            }
        }
    }
}
