/*
 * Clones the itemObject template under the grid, or under the scroll object when no grid is set,
 * activates it and fills it with one union record through its show method.
 */
using UnityEngine;

public class Wow3UnionApplyScrollView : DynamicScrollView {

    public GameObject itemObject;

    public GameObject addItem(WorldWarData.AllianceCheckInfo info) {
        GameObject item;
        GameObject obj = itemObject;
        if (grid) {
            item = NGUITools.AddChild(grid.gameObject, obj);
        }
        else {
            item = NGUITools.AddChild(scroll.gameObject, obj);
        }
        item.SetActive(true);
        Wow3UnionApplyItem script = item.GetComponent<Wow3UnionApplyItem>();
        script.show(info);
        return item;
    }

}
