/*
 * Builds applicant rows by cloning a hidden template under the grid, or under the scroll view when
 * no grid is set. Each clone is activated, filled and linked back to this view.
 */
using UnityEngine;
using LitJson;

public class KnightAddScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public void Start()
    {
        // The template is hidden so it never shows as a row. Clones are activated explicitly in
        // addItem.
        itemObject.SetActive(false);
    }
    void OnEnable()
    {

    }

    public GameObject addItem(KnightData.MemberInfo info)
    {
        GameObject go;
        GameObject src = itemObject;
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, src);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, src);
        }
        go.SetActive(true);
        KnightAddScrollItem item = go.GetComponent<KnightAddScrollItem>();
        item.show(info);
        // This back-reference is what KnightAddScrollItem uses to remove itself.
        item.panel = this;
        return go;
    }
}
