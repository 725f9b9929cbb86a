/*
 * One row of the hero comment board: it shows a message's author, text, like count and flags, and
 * sends a like request for that message. The panel calls show to fill it and showLike once the
 * server confirms a like.
 */
using UnityEngine;
using LitJson;

public class BBSScrollItem : BaseMonoBehaviour
{
    public HeroBox hero;
    public GameObject goodBtn;
    public GameObject yellowBg;
    public GameObject bestSign;
    public UISprite cSign;
    public UILabel nameTxt;
    public UILabel msgTxt;
    public UILabel goodTxt;
    /// <summary>
    /// Public so the panel can match rows by message id.
    /// </summary>
    public BBSData.Msg _info;
    hero_info _hinfo;
    public void Awake()
    {
        UIEventListener.Get(goodBtn).onClick = onClick;
    }
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == goodBtn)
        {
            JsonData jsonData = new JsonData();
            jsonData["heroid"] = _hinfo.uid;
            // Both the hero uid and the message id are sent; the displayed count changes only when
            // the reply reaches the panel.
            jsonData["msgid"] = _info.id;
            Socket.Send(CMD.Comment_like, jsonData);
        }
    }
    public void show(hero_info hInfo, BBSData.Msg info, bool isSelf)
    {
        _hinfo = hInfo;
        _info = info;
        msgTxt.text = info.msg;
        nameTxt.text = info.role_name;
        goodTxt.text = "+ " + info.like;
        bestSign.SetActive(info.best == 1);
        if (info.league_pos != 0)
        {
            league_position lp = (league_position)Cache.LeaguePositionList[info.league_pos + string.Empty];
            cSign.spriteName = info.league_id + "sicon";
        }
        else
        {
            cSign.spriteName = info.league_id + "sicon";
        }
        hero.show(info.mod, info.quality, false);
        yellowBg.SetActive(isSelf);
        // Preset entries (uid "sys") cannot be liked, so their like button is hidden.
        goodBtn.gameObject.SetActive(info.uid != "sys");
    }

    public void showLike()
    {
        // Updates the stored message as well, so the count stays in step if the row is shown
        // again.
        ++_info.like;
        goodTxt.text = "+ " + _info.like;
    }
}
