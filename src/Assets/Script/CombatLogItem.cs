/*
 * Shows one combat record as a list row, and its replay button asks the server for that fight by
 * combat id. show must run before any click, because the click handler reads the record that show
 * stores.
 */
using UnityEngine;
using System;
using LitJson;

public class CombatLogItem :BaseMonoBehaviour
{
    public UISprite winImg;

    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel timeTxt;
    public UILabel typeTxt;

    public UISprite icon;

    public GameObject yellowBox;
    public GameObject replayBtn;

    public PlayerInfoPanel.CombatLog _info;
    // Use this for initialization
    public void Awake()
    {
        UIEventListener.Get(replayBtn).onClick = onClick;
    }

   void onClick(GameObject go)
    {   
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData _msg = new JsonData();
        _msg["id"] = _info.combatid;
        Socket.Send(CMD.Arena_combatlog, _msg);
    }

    public void show(PlayerInfoPanel.CombatLog info)
    {
        _info = info;
        gameObject.SetActive(true);
        // Only a win value of exactly 1 picks the win sprite; any other value shows the loss
        // sprite.
        winImg.spriteName = info.win == 1 ? "winmark" : "losemark";

        nameTxt.text =HeroConstants.getHeroName( info.role_name , info.quality);

        levelTxt.text =  info.level + "";
        // StringUtil turns the integer time into a DateTime, which is printed as day/month/year
        // with a 24-hour clock.
        DateTime time = StringUtil.ConvertIntDateTime(info.time);
        timeTxt.text = time.ToString("dd/MM/yyy HH:mm:ss");
       Res.showHeadIcon(icon, info.mod, true);
        typeTxt.text = info.type;
    }


   
}
