/*
 * Adds one shop item under the grid, or under the scroll view when there is no grid, and fills it
 * from the given entry.
 */
using UnityEngine;
using LitJson;

public class Arena2ShopScrollView : DynamicScrollView
{
    
    public GameObject itemObject;

    public GameObject addItem(ArenaData.ShopList info)
    {
        GameObject obj;
        GameObject obj2 = itemObject;
        if (this.grid)
        {
            obj = NGUITools.AddChild(this.grid.gameObject, obj2);
        }
        else
        {
            obj = NGUITools.AddChild(this.scroll.gameObject, obj2);
        }
        Arena2ShopItem item = obj.GetComponent<Arena2ShopItem>();
        item.show(info);
        return obj;
    }
}
