/*
 * Builds bag entries: addItem picks the equipment prefab or the plain item prefab by the item's
 * base type, adds a copy under the list and fills its BagItem with the item.
 */
using UnityEngine;

public class BagScrollView : DynamicScrollView {
    public int itemType;
    public GameObject itemObject;
    public GameObject equipObject;

    public void Start() {

    }

    public void OnEnable() {

    }

    /// <summary>
    /// 添加物品至背包
    /// </summary>
    /// <param name="info">Info.</param>
    public GameObject addItem(ItemInfo info) {
        GameObject prefab;

        if (info.baseInfo.type == ItemInfo.TypeEquip) {
            prefab = equipObject;
        } else {
            prefab = itemObject;
        }
        // When no grid is assigned, the copy is parented straight to the scroll object.
        GameObject item = NGUITools.AddChild(grid ? grid.gameObject : scroll.gameObject, prefab);
        BagItem bag = item.GetComponent<BagItem>();
        bag.show(info);
        return item;
    }
}
