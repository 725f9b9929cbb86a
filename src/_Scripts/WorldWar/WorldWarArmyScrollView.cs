/*
 * Adds one troop slider row to a dynamic scroll list. The itemObject prefab is cloned under the
 * grid when one is set, otherwise directly under the scroll, and its WorldWarArmySlider is filled
 * before the row is returned.
 */
using UnityEngine;

public class WorldWarArmyScrollView : DynamicScrollView {
    /// <summary>
    /// 一行兵力的用途: 2 征兵, 3 治疗, 4 休整, 5 状态
    /// </summary>
    public class Types {
        public const int cure = 3;
    }

    public GameObject itemObject;
    public GameObject addItem(wow_troop_info wiInfo, wow_troop_multi wmInfo,int type,int maxNum = 0)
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

        WorldWarArmySlider slider = item.GetComponent<WorldWarArmySlider>();
        slider.show(wiInfo, wmInfo, type, maxNum);
        return item;
    }
}
