/*
 * Upgrade screen for a hero's plus level. show draws both hero boxes and the current and next
 * stats from the hero_upgrade row for the next level. The upgrade button sends Roleupgrade_start
 * with the stored pid. The reply handler, registered only while the panel is enabled, reads the
 * hero again by pid, redraws through show and plays the success effect. Back hides the panel and
 * reopens the hero list.
 */
using UnityEngine;
using System;
using LitJson;

public class HeroUpgradePanel :BaseMonoBehaviour {

    public UISprite jinhua1;
    public UISprite jinhua2;
    public HeroBox hero1;
    public HeroBox hero2;
    public GameObject backBtn;
    public GameObject upBtn;

    public UILabel nameTxt;
    public UILabel jinhuaTxt1;
    public UILabel jinhuaTxt2;
    public UILabel needTxt;
    public UILabel skillTxt;
    public UILabel hpTxt;
    public UILabel atkTxt;

    /// <summary>
    /// Hero currently shown. show sets it; the upgrade button and the reply handler both read its
    /// pid, so show must run before either of them.
    /// </summary>
    HeroInfo _info;
    public HeroAwakeList herolist;

    public GameObject effect;
    public UISpriteAnimation winStar;
    UIButton btn;

    public void Awake() {
        UIEventListener.Get(backBtn).onClick = OnClick;
        UIEventListener.Get(upBtn).onClick = OnClick;
        btn = upBtn.GetComponent<UIButton>();
    }

    

    public void OnEnable() {
        // The reply handler is added on enable and removed on disable, so replies that arrive
        // while the panel is hidden are not handled here.
        if (Socket)
            Socket.addCallBack(CMD.Roleupgrade_start, callback);
    }


    public void OnDisable() {
        if (Socket)
            Socket.removeCallBack(CMD.Roleupgrade_start, callback);
    }

    void callback(JsonData msg) {

        // The hero is read again from Data.hero.heroHash by pid instead of reusing _info; show
        // then replaces _info with that entry.
        HeroInfo minfo = (HeroInfo)Data.hero.heroHash[_info.pid];
        show(minfo);
        showEffect();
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
        // The existing TweenAlpha is reused, or one is added if missing. It is disabled and reset
        // so the fade waits until the scale tween finishes.
        TweenAlpha ta = effect.GetComponent<TweenAlpha>()??effect.AddComponent<TweenAlpha>();
        ta.enabled = false;
        ta.from = 1;
        ta.to = 0;
        ta.duration = 0.15f;
        ta.delay = 0.3f;
        ta.ResetToBeginning();
        ta.ignoreTimeScale = false;
        // The upgrade button stays disabled while the scale tween plays. The one-shot finish
        // handler re-enables it and starts the fade, and when the fade ends the effect and star
        // are hidden.
        btn.isEnabled = false;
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
    void OnClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (backBtn == go) {
            gameObject.SetActive(false);
            herolist.show();
        } else{
            JsonData data2 = new JsonData();
            data2["pid"] = _info.pid;
            Socket.Send(CMD.Roleupgrade_start, data2);
        }
    }

    public void show(HeroInfo info) {
        gameObject.SetActive(true);

        this.effect.SetActive(false);
        this.winStar.gameObject.SetActive(false);
        // Resetting the effect and button here lets the reply handler call show and then
        // showEffect without leftover state from an earlier run.
        this.btn.isEnabled = true;

        _info = info;
        hero1.show(info.mod + "", info.baseInfo.appraise,true);
        hero2.show(info.mod + "", info.baseInfo.appraise,true);
        jinhua1.spriteName = HeroConstants.getQualityGradeUp(info.wake_level);
        jinhuaTxt1.text = "+" + info.upgrade_level + "";

        nameTxt.text = Manager.Language.GetString("HeroUpgradePanel.nameTxt")+" " + HeroConstants.getHeroName(info.name, info.baseInfo.appraise);

        ItemInfo itemInfo = ItemInfo.createItemInfoByBaseId(info.baseInfo.hero_card, 1);

        // The row is looked up by the next level, so upgrade_level 2 reads row 3. A null row takes
        // the else branch, which shows no further gain.
        hero_upgrade heroUp = (hero_upgrade)Cache.UpgradeList[info.upgrade_level + 1];
     string minfo="Lv.";
        if (GlobalTools.isBanshu) minfo = Manager.Language.GetString("PlayerItem.lvStr");
        if (heroUp != null) {
            // The effect string is parsed as ";"-separated "key:value" pairs. For example,
            // "atk:50;hp:300" gives atkc 50 and hpc 300. Other keys are ignored, a missing key
            // leaves its value at 0, and a repeated key keeps its last value.
            string[] effstrArr = StringUtil.Split(heroUp.effect, ";");
            int atkc = 0;
            int hpc = 0;
            for (int i = 0; i < effstrArr.Length; i++) {
                string[] strArr = StringUtil.Split(effstrArr[i], ":");
                if (strArr[0] == "atk") {
                    atkc = Convert.ToInt32(strArr[1]);
                } else if (strArr[0] == "hp") {
                    hpc = Convert.ToInt32(strArr[1]);
                }
            }
            // Shows the card count the row requires, then the count currently in the bag.
            needTxt.text = Manager.Language.GetString("HeroUpgradePanel.needTxt") + ItemConstants.getColorNameByQuality(itemInfo) + "( " + heroUp.card_num + " / " + Data.bag.getItemCount(info.baseInfo.hero_card) + " )";
            // The skill line shows the level before and after the upgrade, with the new level
            // inside a colour tag; skill_level 4 gives "Lv.3 → Lv.4" with the default prefix.
            skillTxt.text = minfo + Convert.ToInt32(heroUp.skill_level - 1) + "" +  " → [2ADB3E]" + minfo + heroUp.skill_level + "[-]";
            hpTxt.text = info.hp + " [2ADB3E]+ " + hpc + "[-]";
            atkTxt.text = info.atk + " [2ADB3E]+ " + atkc + "[-]";
            jinhuaTxt2.text = "+" + Convert.ToInt32(info.upgrade_level + 1) + "";
        } else {
            needTxt.text = Manager.Language.GetString("HeroUpgradePanel.needTxt1");
            // With no next row, both sides of the arrow show the current upgrade_level and both
            // stat bonuses read "+ 0".
            skillTxt.text = minfo + info.upgrade_level + "" + " → " + "" + minfo+info.upgrade_level;
            hpTxt.text = info.hp + "+ 0";
            atkTxt.text = info.atk + "+ 0";
            jinhuaTxt2.text = "+" + info.upgrade_level + "";
        }
    }
}
