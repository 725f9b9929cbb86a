/*
 * Result popup after a hero wake. show activates the panel, draws the hero, builds the description
 * from the hero_upgrade row for the hero's quality and current upgrade_level, and plays the
 * success effect. Awake sets two localized labels found by child path and makes a backdrop click
 * hide the panel.
 */
using UnityEngine;
using System;

public class HeroWakeSuccessPanel : BaseMonoBehaviour{

    public HeroEvolutionDown hero;
    public UILabel descTxt;
    public GameObject black;
    public GameObject effect;
    public UISpriteAnimation winStar;

    UILabel defaultTxt;
    UILabel Power;

    public void Awake() {
        // Both labels are looked up by fixed child paths, so renaming those children in the prefab
        // breaks Awake.
        defaultTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();
        defaultTxt.text = Manager.Language.GetString("ClickCloseTip");
        Power = transform.FindChild("bg/EvolutionDown/nameBg/txt").GetComponent<UILabel>();
        Power.text = Manager.Language.GetString("MagicGirlPanel.combatTxt1");
        UIEventListener.Get(black).onClick = OnClick;
    }

    void OnClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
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
        winStar.ResetToBeginning();
        winStar.Play();
        // The one-shot handler hides only the star; the effect stays visible until the next show
        // turns it off.
        EventDelegate.Add(winStar.onFinished, delegate() {
            winStar.gameObject.SetActive(false);
        }, true);
    }

    public void show(HeroInfo info) {
        gameObject.SetActive(true);

        effect.SetActive(false);
        winStar.gameObject.SetActive(false);
        
        hero.show(info);
        string txt = "";
        // This looks up the row for the current upgrade_level, not the next one. A null row leaves
        // descTxt with the text from the previous show.
        hero_upgrade hu = Cache.getUpgradeByQuality(info.quality, info.upgrade_level);

        if (hu != null) {
            string[] effstrArr = StringUtil.Split(hu.effect, ";");
            int atkc = 0;
            int hpc = 0;
            // The same "key:value" parsing as the upgrade panel; "hp:120" alone gives hpc 120 and
            // atkc 0.
            for (int i = 0; i < effstrArr.Length; i++) {
                string[] strArr = StringUtil.Split(effstrArr[i], ":");
                if (strArr[0] == "atk") {
                    atkc = Convert.ToInt32(strArr[1]);
                } else if (strArr[0] == "hp") {
                    hpc = Convert.ToInt32(strArr[1]);
                }
            }
                // Three formatted lines are appended in order: the level cap with a "Lv." prefix,
                // the attack and HP bonuses, and the row's effect_rate.
                txt += string.Format(Manager.Language.GetString("HeroEvolutionPanel.descTxt.1"), "Lv.", hu.level_cap);  
                txt += string.Format(Manager.Language.GetString("HeroEvolutionPanel.descTxt.2"), atkc, hpc);  
                txt += string.Format(Manager.Language.GetString("HeroEvolutionPanel.descTxt.3"), hu.effect_rate);  
            descTxt.text = txt;
        }

        
        showEffect();
    }

}
