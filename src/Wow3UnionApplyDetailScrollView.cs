/*
 * Clones the itemObject template as a child of the grid, or of the scroll object when no grid is
 * set, activates it and fills it with one application record.
 */
using UnityEngine;

public class Wow3UnionApplyDetailScrollView : DynamicScrollView {

    public GameObject itemObject;

    public GameObject addItem(WorldWarData.AllianceApplyInfo info) {
        GameObject item;
        GameObject obj = itemObject;
        if (grid) {
            item = NGUITools.AddChild(grid.gameObject, obj);
        }
        else {
            item = NGUITools.AddChild(scroll.gameObject, obj);
        }
        item.SetActive(true);
        Wow3UnionApplyDetailItem script = item.GetComponent<Wow3UnionApplyDetailItem>();
        script.show(info);
        return item;
    }

}
