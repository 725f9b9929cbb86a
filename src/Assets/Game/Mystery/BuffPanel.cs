/*
 * Shows a mystery buff event and reports the player's confirmation to the server. The event is
 * helpful when buff is 0 and harmful otherwise. show stores the event in _info and fills in the
 * name, portrait, typed talk text and effect rate, then picks the matching signs and emotion. The
 * OK button sends Rich_event with params 0. While the panel is enabled it listens for the
 * Rich_event reply, and onInfoBack shows the done text and a tip with the rate. show must run
 * before the reply arrives, because onInfoBack reads _info.
 */
using UnityEngine;
using LitJson;
using System;

public class BuffPanel : BaseMonoBehaviour
{
    public AvatarPanel avatarPanel;//两个立绘面板
    public TypewriterEffect typeEffect;
    public UIButton okBtn;
    public UISprite waterSign;//内容标记
    public UISprite effectSign;//背景
    public HeroBox hero;//日志形象
    /// <summary>
    /// show sets this, and the panel reads it again when the server replies.
    /// </summary>
    private dungeon_event _info;
    public UILabel talkTxt;
    public UILabel descTxt;
    public UILabel nameTxt;
    private UILabel okBtnTxt;

    public void Awake()
    {
        okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
        okBtnTxt.text = Manager.Language.GetString("BtnEnsure");
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        okBtn.gameObject.SetActive(false);
    }
    /// <summary>
    /// The reply handler is registered only while the panel is enabled and is removed in OnDisable,
    /// so hiding the panel also stops it from handling later replies.
    /// </summary>
    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Rich_event, onInfoBack);
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Rich_event, onInfoBack);
        }
        // This stops any Invoke calls still pending on this component.
        CancelInvoke();
    }
    void onInfoBack(JsonData msg)
    {
        talkTxt.text = _info.done_des;
        typeEffect.ResetToBeginning();
        EventDelegate.Add(typeEffect.onFinished, delegate ()
        {
            okBtn.gameObject.SetActive(true);
        }, true);
        gameObject.SetActive(false);
        // The rate is the second piece of effect when split on ':'; for an effect of x:20, the
        // rate is 20.
        string rate = StringUtil.Split(_info.effect,":")[1];
        // A non-zero buff takes the trap branch with an empty sign in the tip; zero takes the
        // spring branch with '+'.
        if (_info.buff!=0)
        {
            Tip.show(string.Format(Manager.Language.GetString("BuffPanel.onInfoBack.tip"),string.Empty,rate));
            waterSign.spriteName = "trapword";
            waterSign.MakePixelPerfect();
            effectSign.spriteName = "micronesiaBG2";
        }
        else
        {
            Tip.show(string.Format(Manager.Language.GetString("BuffPanel.onInfoBack.tip"),"+",rate));
            waterSign.spriteName = "springwaterword";
            effectSign.spriteName = "micronesiaBG4";
            waterSign.MakePixelPerfect();
        }

    }

    /// <summary>
    /// Every confirmation sends params 0; the server's reply then triggers onInfoBack.
    /// </summary>
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData msg = new JsonData();
        msg["params"] = 0;
        Socket.Send(CMD.Rich_event, msg);
    }

    public void show(dungeon_event info)
    {
        gameObject.SetActive(true);
        _info = info;
        //按钮
        okBtn.gameObject.SetActive(true);
        //出现
        nameTxt.text = HeroConstants.getHeroName(Data.role.role_name, Data.hero.master.quality);
        hero.show(Data.hero.master.mod, Data.hero.master.quality, true);
        //文字出现
        talkTxt.text = info.event_des;
        typeEffect.ResetToBeginning();
        // okBtn becomes enabled only after the typewriter finishes; the one-shot flag stops
        // handlers from piling up across repeated shows.
        EventDelegate.Add(typeEffect.onFinished, new EventDelegate.Callback(()=>
        {
            okBtn.isEnabled = true;
        }), true);
        //文字
        string rate = StringUtil.Split(info.effect,":")[1];
        // The same buff test as onInfoBack picks the description key, the emotion on avatar1 and
        // the two sprites.
        if (_info.buff == 0)
        {
            descTxt.text = string.Format(Manager.Language.GetString("BuffPanel.descTxt.1"),rate);
            avatarPanel.avatar1.showEmotion(BaseAvatar.Face.Love);
            waterSign.spriteName = "springwaterword";
            effectSign.spriteName = "micronesiaBG4";
            waterSign.MakePixelPerfect();
        }
        else
        {
            descTxt.text = string.Format(Manager.Language.GetString("BuffPanel.descTxt.2"),rate);
            avatarPanel.avatar1.showEmotion(BaseAvatar.Face.Chaos);
            waterSign.spriteName = "trapword";
            waterSign.MakePixelPerfect();
            effectSign.spriteName = "micronesiaBG2";
        }
        // Passing false keeps the right avatar hidden; with no left model, the left side shows the
        // fight-list heroes.
        avatarPanel.show(false);
    }
}
