/*
 * Runs a monster encounter dialog. show fills the description, resets the dialogue state and
 * starts the avatar panel, whose callback showTalk shows the first line and enables the button.
 * Each click advances through the "|"-separated lines of event_des. Once they run out, the click
 * sends a Rich_event request with params 0 and hides the panel. While enabled, and only if Socket
 * is set, the panel registers a Rich_event callback and binds the guide to the button, undoing
 * both on disable.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class MonsterPanel : BaseMonoBehaviour
{
    public AvatarPanel avatarPanel;
    public UILabel talkTxt;
    public UILabel nameTxt;
    public UILabel btnTxt;
    public UILabel descTxt;
    public HeroBox hero;
    public UIButton okBtn;

    /// <summary>
    /// Holds the dialogue lines from event_des; count indexes the next line showTalk will display.
    /// </summary>
    private string[] _sayInfo;
    private int count = 0;
    public void Awake()
    {
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
    }

    dungeon_event _info;
    public void OnEnable()
    {

        if (Socket != null)
        {
            Socket.addCallBack(CMD.Rich_event, onInfoBack);

            main.gameGuide.bind(okBtn.gameObject, new System.Collections.ArrayList()
        { 
            17013, 
        });
            // While the mystery guide is active, enabling and disabling each move nowGuide forward
            // one step before showing it.
            if (Data.mystery.isGuide)
            {
                main.gameGuide.showGuide(++Data.mystery.nowGuide);
            }
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Rich_event, onInfoBack);
            main.gameGuide.unbind(okBtn.gameObject);

            if (Data.mystery.isGuide)
            {
                main.gameGuide.showGuide(++Data.mystery.nowGuide);
            }
        }

        // Stops any Invoke calls pending on this component so they cannot fire after it is hidden.
        CancelInvoke();
    }

    void onInfoBack(JsonData msg)
    {
    }


    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // With no event shown, a click only hides the panel and sends nothing.
        if (_info == null)
        {
            gameObject.SetActive(false);
            return;
        }

        if (_sayInfo != null && count < _sayInfo.Length)
        {
            showTalk();
        }
        else
        {
            JsonData jw = new JsonData();
            jw["params"] = 0;
            Socket.Send(CMD.Rich_event, jw);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 山贼，打劫
    /// </summary>
    public void show(dungeon_event info)
    {
        gameObject.SetActive(true);
        _info = info;

        if (string.IsNullOrEmpty(info.event_des))
        {
            count = 0;
            _sayInfo = null;
            talkTxt.text = Manager.Language.GetString("MonsterAttackPanel.talkTxt", "");
        }
        else
        {
            count = 0;
            _sayInfo = StringUtil.Split(info.event_des, "|");
        }

        descTxt.text = string.Format(Manager.Language.GetString("MonsterAttackPanel.descTxt", ""), Cache.getDescByCpi(Data.role.cpi, info.cpi));
        // The button stays disabled until avatarPanel calls showTalk, which enables it.
        okBtn.isEnabled = false;

        avatarPanel.show(true, info.model_left, info.model, false, showTalk);
        if (!string.IsNullOrEmpty(info.event_des))
            talkTxt.text = string.Empty;
        nameTxt.text = string.Empty;
        hero.hide();
    }

    void showTalk()
    {
        okBtn.isEnabled = true;
        if (_sayInfo == null || count >= _sayInfo.Length)
        {
            return;
        }
        string content = _sayInfo[count];
        count++;

        // Skips empty entries, such as one left by a trailing "|", by moving on to the next line.
        if (string.IsNullOrEmpty(content))
        {
            showTalk();
            return;
        }

        // Each entry needs at least three "#" parts: speaker, model, text, and an optional button
        // label; "role#x#Hi" makes the player speak.
        string[] info = StringUtil.Split(content, "#");
        bool isRole = info[0] == "role";
        bool hasLeftModel = !string.IsNullOrEmpty(_info.model_left);
        if (!isRole)
        {
            isRole = _info.model_left == info[1];
        }
        string name = isRole ? Data.role.role_name : info[0];
        // When a left model exists, the raw speaker field is used as the name, even for the
        // player.
        if (hasLeftModel)
        {
            name = info[0];
        }

        string mod = isRole ? Data.hero.master.mod + "" : info[1];
        if (isRole && hasLeftModel)
        {
            mod = _info.model_left;
        }
        string text = info[2];
        string btnNext = info.Length > 3 ? info[3] : Manager.Language.GetString("BtnEnsure","");

        nameTxt.text = HeroConstants.getHeroName(name, isRole ? Data.hero.master.quality : 2);
        talkTxt.text = text;

        hero.show(mod, isRole ? Data.hero.master.quality : 2, true);
        btnTxt.text = btnNext;

        // The dot emotion marks the speaker: the left avatar for the player, the right one
        // otherwise.
        if (isRole)
        {
            avatarPanel.avatar1.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatarRight.hideEmotion();
        }
        else
        {
            avatarPanel.avatarRight.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatar1.hideEmotion();
        }
    }
}
