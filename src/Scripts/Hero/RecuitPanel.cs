/*
 * Passes a hero_info straight to the confirmation or result child panel and keeps no state of its
 * own.
 */
using UnityEngine;

/// <summary>
/// 寻访: 英雄报名的确认与结果
/// </summary>
public class RecuitPanel : BaseMonoBehaviour
{
    public ConfirmPanel confirmPanel;
    public RecuitOKPanel okPanel;

    public void showConfirmPanel(hero_info info)
    {
        confirmPanel.show(info);
    }

    public void showRecuitOk(hero_info info)
    {
        okPanel.show(info);
    }
}
