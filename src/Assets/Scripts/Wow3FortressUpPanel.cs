/*
 * Shows the fortress level from shared world-war data. The upgrade button sends the fortress x and
 * y. No reply handler is registered here, so the label changes only when show runs again.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 军事建筑升级: 显示当前等级, 升级按钮发送升级请求 (结果由 Wow3FortressPanel 接收)
/// </summary>
public class Wow3FortressUpPanel : BaseMonoBehaviour
{
    public GameObject upBtn;
    public UILabel levelTxt;

    void Awake()
    {
        UIEventListener.Get(upBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == upBtn)
        {
            JsonData data = new JsonData();
            data["x"] = Data.worldWar.fort.x;
            data["y"] = Data.worldWar.fort.y;
            Socket.Send(CMD.WorldWar_upfortress, data);
        }
    }

    public void show()
    {
        gameObject.SetActive(true);
        levelTxt.text = string.Format(Manager.Language.GetString("Wow3FortressUpPanel.levelTxt"), Data.worldWar.fort.level);
    }
}
