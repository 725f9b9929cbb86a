/*
 * Shows one troop inside a fortress. Awake wires the close button. show() activates the panel,
 * rebuilds upInfoList from _info.heroList sorted by pos, and then fills the header labels and the
 * hero slots named upItem1, upItem2 and so on under upGrid. _info must be assigned before show()
 * is called.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 要塞中一支部队的详情: 编号、战力、兵力与各阵位的英雄
/// </summary>
public class Wow3FortDetailPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel powerTxt;
    public UILabel numTxt;
    public GameObject closeBtn;
    public Transform upGrid;

    /// <summary>
    /// Both showTopInfo and checkTroopInfo read this with no null check, so it must be set before
    /// show().
    /// </summary>
    public WorldWarData.NewTroopInfo _info;
    public List<WorldWarData.NewTroopHeroInfo> upInfoList = new List<WorldWarData.NewTroopHeroInfo>();

    void Awake()
    {
        // The handler is assigned to onClick rather than added to it, so it replaces any click
        // handler the button already had.
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            // Closing only hides the panel: _info and upInfoList stay, and the next show()
            // rebuilds the list from _info.
            gameObject.SetActive(false);
        }
    }

    public void show()
    {
        gameObject.SetActive(true);
        checkTroopInfo();
        showPanel();
    }

    public void showTopInfo()
    {
        titleTxt.text = string.Format(Manager.Language.GetString("Wow3MainItem.nameTxt"), _info.id);
        powerTxt.text = string.Format(Manager.Language.GetString("Wow3MainItem.powerTxt"), _info.power);
        numTxt.text = string.Format("{0} {1}/{2}", Manager.Language.GetString("Wow3ArmyPanel.troopsTxt"), _info.num, _info.max);
    }

    /// <summary>
    /// 部队的英雄按阵位排列
    /// </summary>
    public void checkTroopInfo()
    {
        // A new list is made on each call, so a reference to the previous list held elsewhere does
        // not change.
        upInfoList = new List<WorldWarData.NewTroopHeroInfo>();
        foreach (WorldWarData.NewTroopHeroInfo info in _info.heroList.Values)
        {
            upInfoList.Add(info);
        }
        // a.pos - b.pos sorts by ascending pos, so heroes at pos 3, 1 and 2 end up in the order 1,
        // 2, 3. Heroes with equal pos have no fixed order, because List.Sort is unstable.
        upInfoList.Sort((a, b) => a.pos - b.pos);
    }

    public void showPanel()
    {
        showTopInfo();
        // Slot i takes the i-th hero in sorted order, not the slot matching the hero's pos. For
        // example, heroes at pos 1 and 3 fill upItem1 and upItem2, with item.pos set to 1 and 3.
        for (int i = 0; i < Mathf.Max(upGrid.childCount, upInfoList.Count); i++)
        {
            Transform slot = upGrid.Find("upItem" + (i + 1));
            // A hero whose slot name does not exist under upGrid is skipped and not shown.
            if (slot == null) continue;
            // Slots past the hero count are hidden, so slots left over from an earlier, larger
            // troop disappear.
            slot.gameObject.SetActive(i < upInfoList.Count);
            if (i >= upInfoList.Count) continue;
            Wow3ArmyItem item = slot.GetComponent<Wow3ArmyItem>();
            item.pos = upInfoList[i].pos;
            item.show(upInfoList[i]);
        }
    }
}
