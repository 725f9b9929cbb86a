/*
 * Shows a result popup after a hero stone upgrade. Awake sets the localized close tip and makes a
 * click on the black backdrop hide the panel. show fills the rank labels, skill name, skill
 * description and skill box from its arguments, activates the panel and then plays a sound, a
 * scale tween and a star animation.
 */
using UnityEngine;

public class HeroStoneSuccess2Panel : BaseMonoBehaviour{
    public SkillBox skill;
    public UILabel skillNameTxt;
    public UILabel skillTxt;
    public UILabel currentTxt;
    public UILabel nextTxt;
    public UISprite numSign;
    public GameObject black;
    public GameObject effect;
    public UISpriteAnimation winStar;

    UILabel defaultTxt;

    public void Awake() {
        defaultTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();
        defaultTxt.text = Manager.Language.GetString("ClickCloseTip");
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
        // The handler is added as one-shot, so it runs once when the animation ends, hides the
        // star and is then removed; each show adds a fresh one.
        EventDelegate.Add(winStar.onFinished, delegate() {
            winStar.gameObject.SetActive(false);
        }, true);
    }

    public void show(Skill_info skillInfo, int quality, int level, int skillLevel, int atk) {
        // Both labels use the rarity for the given quality, wrapped in that quality's colour name,
        // but only the current label formats the level into it.
        currentTxt.text = string.Format(Manager.Language.GetString("HeroStoneSuccess2Panel.currentTxt.1"),ItemConstants.getColorNameByQuality(string.Format(Manager.Language.GetString("HeroStoneSuccess2Panel.currentTxt.2"),HeroConstants.getHeroRarityByQuality(quality),level),quality));
        nextTxt.text = string.Format(Manager.Language.GetString("HeroStoneSuccess2Panel.nextTxt.1"),ItemConstants.getColorNameByQuality(string.Format(Manager.Language.GetString("HeroStoneSuccess2Panel.nextTxt.2"),HeroConstants.getHeroRarityByQuality(quality)),quality)); 
        // The sprite name is the level followed by "s", so level 3 selects "3s".
        numSign.spriteName = level + "s";

        skillNameTxt.text = ItemConstants.getColorNameByQuality(skillInfo.name, skillInfo.appraise) + "";
        skillTxt.text = skillInfo.skillDesc(skillLevel, atk);
        skill.show(skillInfo, level, atk,true);
        
        gameObject.SetActive(true);

        // The effect and star are switched off first so that showEffect restarts the tween and
        // animation from their first frame.
        effect.SetActive(false);
        winStar.gameObject.SetActive(false);
        showEffect();
    }
}
