/*
 * Shows a hero's next awakening step, meaning the skill it unlocks, and lets the player request it
 * from the server. The panel listens for the RoleWake_start reply only while enabled. When the
 * reply arrives it reloads the hero from local data, redraws the panel and plays a star-burst
 * effect. During the effect the awake button is disabled until the scale tween ends, then an alpha
 * fade hides the effect. The back button hides the panel and reopens the hero awake list.
 */
using UnityEngine;
using System.Collections;using System;
using LitJson;

public class HeroWakePanel : BaseMonoBehaviour {

    public HeroBox hero;
    public UISprite lineBar;
    public GameObject backBtn;
    public GameObject awakeBtn;
    UIButton btn;

    public UILabel nameTxt;
    public UILabel skillTxt;
    public UILabel hpTxt;
    public UILabel needTxt;
    public UILabel atkTxt;
    public UILabel starTxt;
    public UILabel cpiTxt;

    HeroInfo _info;
    ArrayList starList;
    public UILabel levelMax;

    public HeroAwakeList herolist;

    public GameObject effect;
    public UISpriteAnimation winStar;

    public void Awake() {


        UIEventListener.Get(backBtn).onClick = OnClick;
        UIEventListener.Get(awakeBtn).onClick = OnClick;
        // The UIButton is cached so the effect sequence can disable and re-enable it.
        btn = awakeBtn.GetComponent<UIButton>();

        starList = new ArrayList();
        // Ten star objects are gathered in order; showStar toggles them by index.
        for (int i = 1; i <= 10; i++) {
            GameObject star = transform.FindChild("bg/Grid/starGray" + i + "/star").gameObject;
            starList.Add(star);
        }

    }

    public void OnEnable() {
        // Registering in OnEnable and removing in OnDisable keeps the callback active only while
        // the panel is visible, and the two must stay paired.
        if (Socket)
            Socket.addCallBack(CMD.RoleWake_start, wakeCallback);
    }


    public void OnDisable() {
        if (Socket)
            Socket.removeCallBack(CMD.RoleWake_start, wakeCallback);
    }

    void wakeCallback(JsonData msg) {
        // Reads the updated hero by pid from local data instead of the reply payload, so the
        // redraw reflects whatever the reply handling stored there.
        HeroInfo minfo = (HeroInfo)Data.hero.heroHash[_info.pid];
        show(minfo);
        showEffect();
    }

    void OnClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (backBtn == go) {
            gameObject.SetActive(false);
            herolist.show();
        } else {
            JsonData data2 = new JsonData();
            data2["pid"] = _info.pid;
            Socket.Send(CMD.RoleWake_start, data2);
        }
    }

    void showEffect() {
        SoundUtils.PlaySFX("win");
        effect.SetActive(true);
        winStar.gameObject.SetActive(true);
        TweenScale ts = effect.GetComponent<TweenScale>();
        ts.duration = 0.5f;
        ts.delay = 0;
        ts.enabled = true;
        ts.ResetToBeginning();
        ts.PlayForward();
        // The alpha tween is reused if present, otherwise added, and stays disabled until the
        // scale tween finishes.
        TweenAlpha ta = effect.GetComponent<TweenAlpha>() ?? effect.AddComponent<TweenAlpha>();
        ta.enabled = false;
        ta.from = 1;
        ta.to = 0;
        ta.duration = 0.15f;
        ta.delay = 0.3f;
        ta.ResetToBeginning();
        btn.isEnabled = false;
        // Both delegates are added as one-shot, so repeated effects do not stack handlers: when
        // the 0.5 s scale finishes the button re-enables, and the 0.15 s fade starts after its 0.3
        // s delay and then hides the effect.
        EventDelegate.Add(ts.onFinished, delegate() {
            btn.isEnabled = true;
            ta.PlayForward();
            EventDelegate.Add(ta.onFinished, delegate() {
                effect.SetActive(false);
                winStar.gameObject.SetActive(false);
            }, true);
        }, true);
        winStar.ResetToBeginning();
        winStar.Play();
    }
    
    public void show(HeroInfo info) {
        gameObject.SetActive(true);

        // Resetting the effect and re-enabling the button here keeps an interrupted effect from
        // leaving the panel dimmed or locked.
        this.effect.SetActive(false);
        this.winStar.gameObject.SetActive(false);
        this.btn.isEnabled = true;

        _info = info;

        nameTxt.text =Manager.Language.GetString("HeroWakePanel.nameTxt")+ " "+HeroConstants.getHeroName(info.name, info.baseInfo.appraise);
        hero.show(info.mod + "", info.baseInfo.appraise,true);
        // The entry at wake_id + 1 describes the next awakening; its open_skill selects which
        // hero_skill_N property of the base info holds the skill id.
        hero_awake heroAwake = (hero_awake)Cache.HeroAwakeList[info.wake_id + 1];
        hero_awake curUp = (hero_awake)Cache.HeroAwakeList[info.wake_id];

        // With no next entry or no matching property, pInfo stays null and the default skill text
        // is shown.
        System.Reflection.PropertyInfo pInfo = heroAwake == null ? null : info.baseInfo.GetType().GetProperty("hero_skill_" + heroAwake.open_skill);
        if (pInfo != null) {
            Skill_info skillInfo = (Skill_info)Cache.SkillInfo[pInfo.GetValue(info.baseInfo, null)];
            skillTxt.text = ItemConstants.getColorNameByQuality(skillInfo.name, skillInfo.appraise) + "";
        } else {
            skillTxt.text =Manager.Language.GetString("HeroWakePanel.skillTxt");
        }
                
        // Looks up the awakening requirement by hero quality and parses its req string into an
        // item.
        hero_awake_appraise hiawapp = (hero_awake_appraise)Cache.HeroAwakeAppraiseList[_info.quality];
        ItemInfo item= ResInfo.str2item(hiawapp.req);
    }

    void showStar(int count) {
        for (int i = 0; i < starList.Count; i++) {
            GameObject star = (GameObject)starList[i];
            // Shows the first count stars; count 3 activates indices 0 to 2 and hides the rest.
            star.SetActive( count > i );
        }
    }

    void showText(string[] strArr) {

        // strArr[0] picks the stat, "hp" or "atk", and strArr[1] is the green bonus shown after
        // the hero's current value; other keys change nothing.
        if (strArr[0] == "hp") {
            hpTxt.text = _info.hp + " + [00ff00]"+ strArr[1] + "[-]" ;

        } else if (strArr[0] == "atk") {
            atkTxt.text = _info.atk + " + [00ff00]" + strArr[1] + "[-]";

        }

    }
}
