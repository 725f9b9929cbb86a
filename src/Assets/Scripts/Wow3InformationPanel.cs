/*
 * Asks the server for one player's profile and fills the labels when the reply arrives. show only
 * sends the request with uid and type and does not activate the panel. onRole is registered only
 * while the panel is enabled; it reads the name, level, alliance, power and x/y from the reply's
 * data and formats them with localized templates.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 世界战争中一个玩家的信息: 名字、等级、联盟、战力与坐标
/// </summary>
public class Wow3InformationPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel unionTxt;
    public UILabel powerTxt;
    public UILabel posTxt;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
    }

    void OnEnable()
    {
        Socket.addCallBack(CMD.WorldWar_role, onRole);
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.WorldWar_role, onRole);
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// type: 1 从地图、聊天、联盟、排行打开, 2 从好友打开
    /// </summary>
    public void show(string uid, int type)
    {
        JsonData data = new JsonData();
        data["uid"] = uid;
        data["type"] = type;
        Socket.Send(CMD.WorldWar_role, data);
    }

    /// <summary>
    /// Each cast needs its field to hold that JSON type; a different type makes the cast throw.
    /// </summary>
    void onRole(JsonData msg)
    {
        JsonData data = msg["data"];
        nameTxt.text = (string)data["role_name"];
        levelTxt.text = string.Format(Manager.Language.GetString("Wow3InformationPanel.levelTxt"), (int)data["level"]);
        unionTxt.text = string.Format(Manager.Language.GetString("Wow3InformationPanel.unionTxt"), (string)data["alliance_name"]);
        powerTxt.text = string.Format(Manager.Language.GetString("Wow3InformationPanel.powerTxt"), (int)data["power"]);
        posTxt.text = string.Format("X:{0} Y:{1}", (int)data["x"], (int)data["y"]);
    }
}
