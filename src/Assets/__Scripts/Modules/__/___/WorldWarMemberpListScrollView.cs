/*
 * Instantiates itemObject under the grid if one is assigned, or under the scroll view otherwise.
 * It then forwards the troop info, multi info, type and maxNum to the WorldWarRecruitItem on the
 * new row and returns the row object.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;

public class WorldWarMemberlistScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(wow_troop_info wiInfo, wow_troop_multi wmInfo, int type, int maxNum = 0)
    {
        GameObject obj;
        GameObject prefab = itemObject;
        if (grid) {
            obj = NGUITools.AddChild(grid.gameObject, prefab);
        } else {
            obj = NGUITools.AddChild(scroll.gameObject, prefab);
        }
        WorldWarRecruitItem item = obj.GetComponent<WorldWarRecruitItem>();
        item.show(wiInfo, wmInfo, type, maxNum);
        return obj;
    }
}
