/*
 * Adds one bench item under the grid, or under the scroll view when there is no grid, and gives it
 * its 1-based index and drag links before show.
 */
using UnityEngine;

/// <summary>
/// 部队布阵下方的英雄列表
/// </summary>
public class Wow3ArmyScrollView : DynamicScrollView
{
    public GameObject addItem(WorldWarData.NewTroopHeroInfo info, int downPos, Wow3ArmyPanel panel)
    {
        GameObject go = NGUITools.AddChild(grid ? grid.gameObject : scroll.gameObject, item);
        Wow3ArmyItem ai = go.GetComponent<Wow3ArmyItem>();
        ai.downPos = downPos;
        ai.dragItem.self = ai;
        ai.dragItem.scroll = this;
        ai.dragItem.formation = panel;
        ai.show(info);
        return go;
    }
}
