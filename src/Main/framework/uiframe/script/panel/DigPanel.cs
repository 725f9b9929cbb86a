/*
 * Runs a mining event panel. show displays the stone and an intro line, and keeps the OK button
 * disabled until the typing finishes. Clicking OK swings the hoe and drains a progress bar on a
 * repeating timer. When the bar empties, a Rich_event request with params 0 goes out and the panel
 * hides 0.8 seconds later. The reply handler types the event's completion text and shows the
 * button again.
 */
using UnityEngine;
using System.Collections;
using LitJson;

#region
using JetBrains.Annotations;
#endregion

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]

public class DigPanel : BaseMonoBehaviour
{

    public UILabel talkTxt;
    public TypewriterEffect typeEffect;
    public UILabel btnTxt;
    public UILabel nameTxt;
    public AvatarPanel avatarPanel;
    public UISprite mine;
    public GameObject hoe;
    public UISprite line;
    public UIButton okBtn;
    public HeroBox hero;

    private dungeon_event _info;

    public void Awake()
    {
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        okBtn.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Rich_event, onInfoBack);
            // The OK button is tied to two guide steps at once.
            main.gameGuide.bind(okBtn.gameObject, new ArrayList() { 17003, 17005 }, Vector2.zero, GuideManager.Dir.UP,false);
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
        CancelInvoke();
    }

    private void onInfoBack(LitJson.JsonData msg)
    {
        talkTxt.text = _info.done_des;
        typeEffect.ResetToBeginning();
        // One-shot handler; the button reappears only after the completion text has finished
        // typing.
        EventDelegate.Add(typeEffect.onFinished, delegate { okBtn.gameObject.SetActive(true); }, true);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        okBtn.gameObject.SetActive(false);
        var tweenRotation = hoe.GetComponent<TweenRotation>();
        tweenRotation.enabled = true;
        // The bar loses 0.05 every 0.08 seconds, so a full bar of 1 empties after about 20 ticks,
        // roughly 1.6 seconds.
        InvokeRepeating("showLine", 0.08f, 0.08f);
    }

    void showLine()
    {
        line.fillAmount = line.fillAmount - 0.05f;

        // Uses <= rather than == so that float drift just past zero still ends the dig.
        if (line.fillAmount <= 0)
        {
            CancelInvoke("showLine");
            var data = new LitJson.JsonData();
            data["params"] = 0;
            Socket.Send(CMD.Rich_event, data);
            var tweenRotation = hoe.GetComponent<TweenRotation>();
            tweenRotation.enabled = false;
            Invoke("showHide", 0.8f);
        }
    }

    void showHide()
    {
        gameObject.SetActive(false);
    }

    public void show(dungeon_event info)
    {
        gameObject.SetActive(true);
        _info = info;
        // The stone sprite name is built from the event's item string.
        mine.spriteName = "bigstone" + info.item;
        nameTxt.text = HeroConstants.getHeroName(Data.role.role_name, Data.hero.master.quality);
        hero.show(Data.hero.master.mod, Data.hero.master.quality);
        okBtn.gameObject.SetActive(true);
        // The button is shown but disabled; the one-shot handler below enables it when the intro
        // text finishes typing.
        okBtn.isEnabled = false;
        btnTxt.text = Manager.Language.GetString("DigPanel.btnTxt");
        var tweenRotation = hoe.GetComponent<TweenRotation>();
        tweenRotation.enabled = false;
        line.fillAmount = 1;
        line.gameObject.SetActive(true);
        talkTxt.text = Manager.Language.GetString("DigPanel.talkTxt");
        typeEffect.ResetToBeginning();
        EventDelegate.Add(typeEffect.onFinished, delegate { okBtn.isEnabled = true; }, true);
        showItem(info.item);
        avatarPanel.show(false, null, "sheif", true);
    }

    void showItem(string resStr)
    {
    }

}
