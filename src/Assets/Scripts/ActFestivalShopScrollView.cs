/*
 * Adds one shop row by instantiating itemObject under grid when grid is set, or under scroll
 * otherwise, then fills it through ActFestivalShopItem.show and returns the new object.
 */
using UnityEngine;

public class ActFestivalShopScrollView : DynamicScrollView {
    public GameObject itemObject;

    public GameObject addItem (ActivityData.ActFestivalShopDetail info) {
        GameObject go;
        GameObject prefab = itemObject;
        if (grid) {
            go = NGUITools.AddChild(grid.gameObject,prefab);
        }else{
            go = NGUITools.AddChild(scroll.gameObject,prefab);
        }
        ActFestivalShopItem item = go.GetComponent<ActFestivalShopItem>();
        item.show(info);
        return go;
    }
}
