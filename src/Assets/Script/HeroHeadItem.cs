/*
 * A card showing one hero's portrait, level, name, power and star ring. It can be made draggable,
 * and clicking it opens the hero's card panel. With showExp, it polls the hero's data every second
 * to move the experience bar and play a level-up effect.
 */
using UnityEngine;

public class HeroHeadItem : BaseMonoBehaviour
{
    public UISpriteAnimation levelEffect;
    public UISpriteAnimation expGetEffect;
    public GameObject blackIcon;
    public UISprite starBox;
    public UISprite star;
    public UISprite major;
    public UISprite exp;
    public UISprite expLine;
    public HeroBox hero;
    public UILabel heroLv;
    public UILabel starLabel;
    public UILabel nameTxt;
    public UILabel cpiTxt;
    public HeroHeadDrag drag;
    public HeroInfo info;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        main.showCardPanel(info);

    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Null info shows the empty icon and returns early. The name and power labels then keep their
    /// previous text.
    /// </summary>
    public void show(HeroInfo hinfo, bool isDrag = false, bool showExp = false)
    {
        info = hinfo;

        blackIcon.SetActive(info == null);
        starBox.gameObject.SetActive(info != null);
        hero.gameObject.SetActive(info != null);
        major.gameObject.SetActive(info != null);
        heroLv.gameObject.SetActive(info != null);

        if (info == null) return;

        hero.show(info.baseInfo.model, info.baseInfo.appraise, false);

        heroLv.text = info.level.ToString();
        major.spriteName = HeroConstants.getMajor(info.baseInfo);
        nameTxt.text = HeroConstants.getHeroName(hinfo);
        if(info.upgrade_level > 0){
            nameTxt.text = nameTxt.text + "+" + info.upgrade_level;
        }
        cpiTxt.text = hinfo.cpi + string.Empty;
        starLabel.text = info.getWakeLevel() + string.Empty;
        // This overrides the earlier activation: the ring shows only when wake_level is above 0.
        starBox.gameObject.SetActive(info.wake_level > 0);
        starBox.spriteName = "Ring" + info.star_step;
        star.spriteName = "Star" + info.star_step;

        drag.enabled = isDrag;

        exp.gameObject.SetActive(showExp);

        hero_exp heroExp = (hero_exp)Cache.HeroExpList[info.level + 1];
        // The bar holds the fraction of the next level's requirement. For example, exp 300 of 1000
        // gives 0.3.
        expLine.fillAmount = (float)info.exp / heroExp.getExp;

        if (showExp)
        {
            // The first poll comes after one second, then one per second until OnDisable cancels
            // it. Each further call to show with showExp adds another repeat.
            InvokeRepeating("showExp", 1, 1);
        }
    }


    private void showExp()
    {
        // The hero is re-read by pid each tick, so the bar tracks experience gained after show.
        info = Data.hero.getHeroInfo(info.pid);

        hero_exp heroExp = (hero_exp)Cache.HeroExpList[info.level + 1];
        expLine.fillAmount = (float)info.exp / heroExp.getExp;

        expGetEffect.gameObject.SetActive(true);

        // A level change is detected by comparing against the label text. The level-up animation
        // then restarts and the label is updated.
        if (heroLv.text != info.level + string.Empty)
        {
            levelEffect.gameObject.SetActive(true);
            levelEffect.ResetToBeginning();
            levelEffect.Play();
            heroLv.text = info.level + string.Empty;
        }
    }

    public void updateCpi()
    {
        cpiTxt.text = info.cpi + string.Empty;
    }

}
