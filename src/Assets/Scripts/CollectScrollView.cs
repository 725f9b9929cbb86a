/*
 * Clones a hidden template into the grid or scroll panel for each collection entry, giving each
 * CollectItem a reference to its owning panel before filling it.
 */
using UnityEngine;

public class CollectScrollView : DynamicScrollView {
    public GameObject itemObject;
    public void Start() {
        this.itemObject.SetActive(false);
    }

    public void OnEnable() {
    }

    /// <summary>
    /// Returns the CollectItem component of the new row, not its GameObject.
    /// </summary>
    public CollectItem addItem(hero_collect_info info, CollectPanel panel){
        GameObject what;
        GameObject child = itemObject;
        if (grid) what = NGUITools.AddChild(grid.gameObject, child);
        else what = NGUITools.AddChild(scroll.gameObject, child);

        what.SetActive(true);
        CollectItem item = what.GetComponent<CollectItem>();
        // The panel reference is set before show so the item already has it while filling itself.
        item.panel = panel;
        item.show(info);
        return item;
    }

    public void update()
    {
        int count = Length();
        for (int i = 0; i < count; i++)
        {
            GameObject go = this.getChild(i);
            CollectItem item = go.GetComponent<CollectItem>();
           
        }
    }
}
