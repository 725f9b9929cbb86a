/*
 * Shows one fight-log entry: the win/loss mark, the rank change, the opponent's name and level,
 * the fight time and a head icon. Pressing its replay button sends Arena_combatlog with that
 * entry's combat id.
 */
using UnityEngine;
using LitJson;
/// <summary>
/// 竞技场回放BUtiem
/// </summary>
public class ArenaReplayListScrollItem : BaseMonoBehaviour {
    /// <summary>
    /// 是否胜利
    /// </summary>
    public UISprite winImg;
    /// <summary>
    /// 升级标记
    /// </summary>
    public UISprite upSign;
    /// <summary>
    /// 变化排行文本
    /// </summary>
    public UILabel rankTxt;
    /// <summary>
    /// 人名
    /// </summary>
    public UILabel nameTxt;
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel levelTxt;
    /// <summary>
    /// 比赛时间
    /// </summary>
    public UILabel timeTxt;
    /// <summary>
    /// 大头像图片
    /// </summary>
    public UISprite icon;
    /// <summary>
    /// 包金币
    /// </summary>
    public GameObject yellowBox;
    /// <summary>
    /// 回放按钮
    /// </summary>
    public GameObject replayBtn;
    public ArenaData.ReplayList _info;

    public void Awake () {
        UIEventListener.Get (replayBtn).onClick = onClick;
	}
    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData param = new JsonData();
        // Uses the entry from the last show call, so show must run before the button is pressed.
        param["id"] = _info.combatid;
        Socket.Send(CMD.Arena_combatlog, param);
    }
    public void show(ArenaData.ReplayList info) {
        _info = info;
        gameObject.SetActive(true);
        winImg.spriteName = info.win == 1 ? "winmark" : "losemark";
        // A lower rank number is better. Old 5 and new 3 give −2, so "upmark" shows with the text
        // "2", and a difference of 0 hides the sign.
        upSign.gameObject.SetActive(info.newrank - info.oldrank != 0);
        upSign.spriteName = info.newrank - info.oldrank > 0 ? "downmark" : "upmark";
        rankTxt.text = Mathf.Abs(info.newrank - info.oldrank) + "";
        if (!string.IsNullOrEmpty (info.short_name)) {
            nameTxt.text = "(" + info.short_name + ")" + HeroConstants.getHeroName(info.role_name, info.quality);
        } else {
            nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
        }
        levelTxt.text = info.level + "";
        // time is converted from seconds by ConvertIntDateTime and shown as month-day and clock
        // time only.
        System.DateTime dt =  StringUtil.ConvertIntDateTime ( System.Convert.ToInt32( info.time));
        timeTxt.text = dt.ToString("MM-dd HH:mm:ss");
        Res.showHeadIcon(icon, info.mod, true);

    }
}
