/*
 * Clones a hidden row template into the grid, or into the scroll panel when no grid is set, and
 * fills each clone with one collection reward. After a claim is confirmed, it finds the row whose
 * threshold matches and disables its claim button.
 */
using UnityEngine;
using LitJson;
using static Debuger;

public class CollectRewardScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public void Start() {
        // The template is kept hidden so it never appears as a row; each clone is activated in
        // addItem.
        this.itemObject.SetActive(false);
    }

    public void OnEnable() { 
    }


    public GameObject addItem(hero_collect_reward info, int per)
    {
        GameObject what;

        GameObject child = itemObject;

        if (grid) what = NGUITools.AddChild(grid.gameObject, child);
        else what = NGUITools.AddChild(scroll.gameObject, child);

        what.SetActive(true);
        CollectRewardScrollItem item = what.GetComponent<CollectRewardScrollItem>();

        item.show(info, per);

        return what;
    }

    /// <summary>
    /// Walks rows in child order and updates only the first one whose threshold equals num.
    /// </summary>
    public void showUpdate(int oldId, int num)
    {
        int count = Length();
        for (int i = 0; i < count; i++)
        {
            GameObject go = this.getChild(i);
            CollectRewardScrollItem item = go.GetComponent<CollectRewardScrollItem>();
            if (item._info.num == num) {
                item.update();
                break;
            }

        }
    }
}
