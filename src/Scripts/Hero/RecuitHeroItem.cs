/*
 * One hero slot on the recruit screen. showInfo draws a full candidate card, or, when there is no
 * hero, a placeholder with "???" and a random quote. showRecuit draws the slimmer version used on
 * the signing result popup. Both set a ring for appraise 3 and above and a light effect for
 * appraise 5 and above. A click on the recruit button opens the parent panel's confirm dialog, and
 * a click on the plate opens the hero's card.
 */
using UnityEngine;
using System;

public class RecuitHeroItem : BaseMonoBehaviour
{
    public RecuitPanel recuit;
    public GameObject defaultImg;
    public UISprite qualityImg;
    public UISprite pan;
    public BaseAvatar Avatar;
    public UISprite ring;
    public UISprite lightEffect;
    public GameObject whiteLight;
    public UIButton recuitBtn;

    public UISprite majorSign;
    public UILabel heroName;
    public UILabel qualityTxt;
    public UILabel saysTxt;

    /// <summary>
    /// Hero currently shown. Null means the slot shows the placeholder and the recruit button is
    /// disabled.
    /// </summary>
    private hero_info _info;

    public void Awake()
    {
        if (recuitBtn != null)
        {
            UIEventListener.Get(recuitBtn.gameObject).onClick = ButtonClick;
        }
        if (pan != null)
        {
            UIEventListener.Get(pan.gameObject).onClick = ButtonClick;
        }
    }

    private void ButtonClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // 报名
        if (recuitBtn.gameObject == go)
        {
            recuit.showConfirmPanel(_info);
        }
        // 查看
        else if (pan.gameObject == go)
        {
            main.showCardPanel(_info);
        }
    }

    public void showInfo(hero_info info)
    {
        // A null hero counts as recruitable here, so it falls through to the placeholder. A hero
        // that Data.recuit rejects is also set to null, so the slot looks empty.
        var canRecuit = info == null || Data.recuit.checkCanRecuit(info.uid);
        _info = canRecuit ? info : null;

        defaultImg.SetActive(_info == null);
        whiteLight.SetActive(_info != null);

        recuitBtn.isEnabled = _info != null;
        majorSign.gameObject.SetActive(_info != null);
        qualityImg.gameObject.SetActive(_info != null);
        heroName.gameObject.SetActive(_info != null);
        Avatar.gameObject.SetActive(_info != null);

        if (_info != null)
        {
            qualityImg.spriteName = HeroConstants.getQualityBG(_info.appraise);
            pan.spriteName = HeroConstants.getQualityPan(_info.appraise);

            Avatar.show(_info.model);

            // Example: appraise 4 gets a quality ring with a restarted scale tween but no light
            // effect; appraise 5 gets both.
            if (_info.appraise >= 3)
            {
                ring.spriteName = HeroConstants.getQualityRing(_info.appraise);
            }
            if (_info.appraise >= 3)
            {
                var ts = ring.gameObject.GetComponent<TweenScale>();
                // ResetToBeginning before PlayForward replays the scale animation each time the
                // slot is refilled.
                ts.ResetToBeginning();
                ts.PlayForward();
            }
            ring.gameObject.SetActive(_info.appraise >= 3);
            lightEffect.gameObject.SetActive(_info.appraise >= 5);
            lightEffect.color = HeroConstants.getHeroColor(_info.appraise);
            majorSign.spriteName = "major" + _info.weapon_type;

            heroName.text = ItemConstants.getColorNameByQuality(_info.name, _info.appraise);
            qualityTxt.text = HeroConstants.getHeroRarityByQuality(_info.appraise);
            saysTxt.text = _info.quote;
            var uisa = whiteLight.GetComponent<UISpriteAnimation>();
            uisa.Play();

            // Fades the name, class sign, quality background and model in together.
            playTween(heroName.gameObject);
            playTween(majorSign.gameObject);
            playTween(qualityImg.gameObject);
            playTween(Avatar.model.gameObject);
        }
        else
        {
            ring.gameObject.SetActive(false);
            pan.spriteName = HeroConstants.getQualityPan(1);
            // Random.Range with ints excludes the upper bound, so the key ends in a number from 1
            // to 9.
            saysTxt.text = Manager.Language.GetString("Hero.says." + UnityEngine.Random.Range(1, 10));
            heroName.text = "???";
        }
    }

    public void showRecuit(hero_info info)
    {
        // Unlike showInfo, this makes no recruitability check and leaves the name, quality and
        // class sign unchanged.
        _info = info;

        defaultImg.SetActive(_info == null);
        whiteLight.SetActive(_info != null);

        Avatar.gameObject.SetActive(_info != null);
        lightEffect.gameObject.SetActive(false);

        if (_info != null)
        {
            Avatar.show(_info.model);
            pan.spriteName = HeroConstants.getQualityPan(_info.appraise);
            if (_info.appraise >= 3)
            {
                ring.spriteName = HeroConstants.getQualityRing(_info.appraise);
            }
            if (_info.appraise >= 3)
            {
                var ts = ring.gameObject.GetComponent<TweenScale>();
                ts.ResetToBeginning();
                ts.PlayForward();
            }
            ring.gameObject.SetActive(_info.appraise >= 3);
            lightEffect.gameObject.SetActive(_info.appraise >= 5);
            lightEffect.color = HeroConstants.getHeroColor(_info.appraise);
            saysTxt.text = _info.quote;
            var uisa = whiteLight.GetComponent<UISpriteAnimation>();
            uisa.Play();
        }
        else
        {
            ring.gameObject.SetActive(false);
            pan.spriteName = HeroConstants.getQualityPan(1);
            saysTxt.text = Manager.Language.GetString("Hero.says." + UnityEngine.Random.Range(1, 10));
        }
    }

    private void playTween(GameObject go)
    {
        // Reuses an existing TweenAlpha or adds one, then runs it from 0.1 to 1 alpha after a 0.5
        // second delay.
        var tw = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        if (tw)
        {
            tw.delay = 0.5f;
            tw.from = 0.1f;
            tw.to = 1;
            tw.ResetToBeginning();
            tw.PlayForward();
        }
    }

    public void Jump()
    {
        // The jump animation plays only when the avatar is showing, that is, when the slot holds a
        // hero.
        if (Avatar.gameObject.activeSelf)
        {
            Avatar.showJump(Vector2.zero, Vector2.zero, null);
        }
    }
}
