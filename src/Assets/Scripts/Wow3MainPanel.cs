/*
 * Hosts the world-war main city and hands calls to its child panels. show opens the science page,
 * the popup methods pass a screen position on, and showArmyPanel picks the troop from shared data.
 * Awake hides the army panel and both popups. Return hides this panel and opens the world-war
 * panel.
 */
using UnityEngine;

/// <summary>
/// 世界战争主城: 科技页(下方是各部队)、部队详情、科技弹窗与科研任务
/// </summary>
public class Wow3MainPanel : BaseMonoBehaviour
{
    public Wow3SciencePanel sciencePanel;
    public Wow3ArmyPanel armyPanel;
    public Wow3SciencePopupPanel popupPanel;
    public Wow3ScienceAllpopupPanel popupAllPanel;
    public Wow3ScienceMissionPanel missionPanel;
    public GameObject returnBtn;

    void Awake()
    {
        armyPanel.gameObject.SetActive(false);
        popupPanel.gameObject.SetActive(false);
        popupAllPanel.gameObject.SetActive(false);
        UIEventListener.Get(returnBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == returnBtn)
        {
            gameObject.SetActive(false);
            main.showWorldWarPanel();
        }
    }

    public void show()
    {
        sciencePanel.showScience();
    }

    /// <summary>
    /// 训练科技(步兵、骑兵、炮兵、坦克)的弹窗
    /// </summary>
    public void showPopupPanel(Vector3 pos)
    {
        popupPanel.showMovie(pos);
    }

    /// <summary>
    /// 一项科技的弹窗
    /// </summary>
    public void showPopupAllPanel(int id, Vector3 pos)
    {
        popupAllPanel.showMovie(id, pos);
    }

    /// <summary>
    /// 收到征兵信息后显示该部队
    /// </summary>
    public void showArmyPanel()
    {
        // con.troopid counts from 1 and troopList from 0, so troop 1 is element 0. _info must be
        // set before the army panel's show.
        armyPanel._info = Data.worldWar.troop.troopList[Data.worldWar.con.troopid - 1];
        armyPanel.show();
    }

    /// <summary>
    /// 进行中的科研
    /// </summary>
    public void showMissonPanel()
    {
        missionPanel.show();
    }
}
