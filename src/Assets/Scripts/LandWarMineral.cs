/*
 * Controls one mineral spot on the land map. It shows either a gem that can be occupied, a
 * depleted gem, or the occupying hero with an HP bar. Clicking sends an occupy or attack request
 * depending on whether the spot has an owner. Animation helpers play a hero being thrown off, a
 * new one jumping in, hits, floating text and a countdown. gemInfo is the shared state every
 * method reads, and show() replaces it.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;

public class LandWarMineral : BaseMonoBehaviour
{
    public LandWarStars starPrefab;
    public GameObject textPrefab;
    UISprite mineral;
    UISprite hpProgress;
    BaseAvatar avatar;
    GameObject nameBg;
    GameObject clickSign;
    LandWarStars stars;
    /// <summary>
    /// Countdown value. showCount displays it and then decrements it.
    /// </summary>
    int nowCD;

    public LandWarData.Gem gemInfo;

    UILabel heroNameTxt;
    UILabel scoreTxt;
    UILabel shortNameTxt;
    UILabel countTimeTxt;
    UILabel noneTxt;
    UILabel tipTxt;
    UILabel clickTxt;

    void Awake()
    {
		clickTxt=transform.FindChild("unoccupy/Label").GetComponent<UILabel>();
		clickTxt.text=Manager.Language.GetString("LandWarMineral.clickTxt");

        mineral = transform.FindChild("mineral").GetComponent<UISprite>();
        // Keeps the mineral sprite at depth 1, below the other widgets on this spot.
        mineral.depth = 1;
        hpProgress = transform.FindChild("occupy/hpProgress").GetComponent<UISprite>();
        avatar = transform.FindChild("occupy/Avatar").GetComponent<BaseAvatar>();
        heroNameTxt = transform.FindChild("occupy/heroNameTxt").GetComponent<UILabel>();
        nameBg = transform.FindChild("occupy/nameBg").gameObject;
        scoreTxt = transform.FindChild("occupy/cpiTxt").GetComponent<UILabel>();
        shortNameTxt = transform.FindChild("occupy/ShortNameTxt").GetComponent<UILabel>();
        countTimeTxt = transform.FindChild("occupy/countTimeTxt").GetComponent<UILabel>();
        clickSign = transform.FindChild("unoccupy").gameObject;
        noneTxt = transform.FindChild("noneTxt").GetComponent<UILabel>();
    	noneTxt.text=Manager.Language.GetString("LandWarMineral.noneTxt");
        // The occupy group itself stays active. Its children are switched individually by
        // hideAvatar and showAvatar.
        transform.FindChild("occupy").gameObject.SetActive(true);
        UIEventListener.Get(gameObject).onClick = onClick;
        // Star display created once per spot. It is shown or hidden with the gem or the avatar.
        stars = NGUITools.AddChild(gameObject, starPrefab.gameObject).GetComponent<LandWarStars>();
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // A gem value of 0 means the spot is depleted, so clicks do nothing.
        if (gemInfo.gem == 0)
            return;
        JsonData js = new JsonData();
        if (!string.IsNullOrEmpty(gemInfo.owner))
        {
            js["id"] = gemInfo.id;
            js["pos"] = gemInfo.pos;
            // An owned spot is attacked. An unowned one is occupied. Both requests carry the land
            // id and the spot position.
            Socket.Send(CMD.UnionWar_fire, js);
        }
        else
        {
            js["id"] = gemInfo.id;
            js["pos"] = gemInfo.pos;
            Socket.Send(CMD.UnionWar_occupy, js);
        }
    }

    public void show(LandWarData.Gem value)
    {
        // When an owner is knocked off a spot that already shows something, the old avatar is
        // thrown out first. The callback then reapplies value, which by then has fly set to 0 and
        // takes the normal path, and plays the new avatar jumping in.
        if (value.fly == 1 && gemInfo!=null)
        {
            showUserOut(() =>
            {
                show(value);
                showUserIn();
            });
            value.fly = 0;
            return;
        }
        gemInfo = value;
        // Higher quality gives a lower sprite number. For example, quality 3 gives "mineral5".
        mineral.spriteName = "mineral" + (8 - value.quality);
        mineral.MakePixelPerfect();

        // Everything is hidden first, so only the state chosen below stays visible.
        hideAvatar();
        if (!string.IsNullOrEmpty(value.owner))
        {
            showAvatar();
        }
        else
        {
            showGem();
        }
    }

    public void showGemChange()
    {
        // HP as a fraction. For example, hp 30 of hp_max 120 fills a quarter of the bar.
        hpProgress.fillAmount = ((float)gemInfo.hp) / ((float)gemInfo.hp_max);
        if (gemInfo.score != 0)
        {
            int score = gemInfo.score;
            // The score is cleared once it is read, so calling this again does not show the same
            // floating text twice.
            gemInfo.score = 0;
            if(score!=0)
                showTipText(string.Format(Manager.Language.GetString("LandWarMineral.showTipText"),score), false);
        }
        // Depleted while occupied: the avatar is removed and the empty-gem state is shown.
        if (gemInfo.gem == 0)
        {
            hideAvatar();
            showGem();
        }
    }

    void hideAvatar()
    {
        heroNameTxt.gameObject.SetActive(false);
        scoreTxt.gameObject.SetActive(false);
        hpProgress.gameObject.SetActive(false);
        shortNameTxt.gameObject.SetActive(false);
        countTimeTxt.gameObject.SetActive(false);
        clickSign.gameObject.SetActive(false);
        noneTxt.gameObject.SetActive(false);
        nameBg.SetActive(false);
        avatar.gameObject.SetActive(false);
        stars.hideStar();
    }

    void showAvatar()
    {
        stars.showStar();
        avatar.gameObject.SetActive(true);
        avatar.show(gemInfo.rmod);
        avatar.changeDirect = BaseAvatar.Direct.Right;
        hpProgress.gameObject.SetActive(true);
        hpProgress.fillAmount = ((float)gemInfo.hp) / ((float)gemInfo.hp_max);
        heroNameTxt.gameObject.SetActive(true);
        shortNameTxt.gameObject.SetActive(true);
        nameBg.SetActive(true);
        heroNameTxt.text = HeroConstants.getHeroName(gemInfo.rname, gemInfo.rquality);
        shortNameTxt.text = gemInfo.uname;
    }


    void showGem()
    {
        if (gemInfo.gem == 0)
        {
            noneTxt.gameObject.SetActive(true);
            // A depleted gem is drawn grey with the "none" text and no stars.
            mineral.isGray = true;
            stars.hideStar();
        }
        else
        {
            // A gem that is still available shows the click prompt and its stars.
            clickSign.gameObject.SetActive(true);
            stars.showStar();
        }
    }

    public void showCD(int value=5)
    {
        nowCD=value;
        showCount();
    }

    void showCount()
    {
        // The 1-second DOScale to the current scale changes nothing visually and works as a timer
        // that calls this method again. showCD(3) shows 3, 2 and 1, then at 0 the label is hidden
        // and no new tween starts.
        countTimeTxt.text = nowCD + "";
        countTimeTxt.gameObject.SetActive(true);
        if (nowCD <= 0)
        {
            countTimeTxt.gameObject.SetActive(false);
        }
        else
        {
            // Kills any earlier tween on the label, so restarting the countdown does not run two
            // chains.
            countTimeTxt.transform.DOKill(false);
            countTimeTxt.transform.localScale = Vector3.one;
            countTimeTxt.transform.DOScale(Vector3.one, 1).OnComplete(showCount);
        }
        nowCD--;
    }

    void showUserIn()
    {
        avatar.gameObject.SetActive(true);
        // The new avatar starts up and to the right facing left, jumps to its place at (0, 40),
        // then turns right.
        avatar.transform.localPosition = new Vector3(100, 90);
        avatar.changeDirect = BaseAvatar.Direct.Left;
        avatar.showJumpTo(new Vector3(0, 40), () =>
        {
            avatar.changeDirect = BaseAvatar.Direct.Right;
            if (gemInfo.gem == 0)
            {
                hideAvatar();
                showGem();
            }
            else
            {
                // After jumping in, the new occupant gets a 3-second countdown.
                showCD(3);
            }
        });
    }

    void showUserOut(System.Action callback)
    {
        avatar.gameObject.SetActive(true);
        avatar.model.transform.localPosition = new Vector3(0, 0);
        // The model flies to (-600, 400) while spinning two full turns in 0.8 seconds. The shadow
        // stays hidden until the throw ends.
        avatar.model.transform.DOLocalMove(new Vector3(-600, 400), 0.8f);
        avatar.model.transform.localRotation = Quaternion.identity;
        avatar.shadow.gameObject.SetActive(false);
        avatar.model.transform.DOLocalRotate(new Vector3(0, 0, 720), 0.8f, RotateMode.FastBeyond360).OnComplete(() =>
        {
            avatar.shadow.gameObject.SetActive(true);
            // Puts the model back in place and hides the avatar before the callback runs, so the
            // next show starts from a clean state.
            avatar.model.transform.localPosition = new Vector3(0, 0);
            avatar.gameObject.SetActive(false);
            callback();
        });
    }

    public void showUserHurt(string value)
    {
        // Tints the model red, shakes the spot for 0.5 seconds, then returns the tint to white.
        avatar.model.material.DOColor(Color.red, 0.1f);
        transform.DOShakePosition(0.5f, 2, 15, 90, false, true).OnComplete
        (() => { avatar.model.material.DOColor(Color.white, 0.1f); });
        // Hit texts use a fresh label each time, so several hits can float at once.
        showTipText(value,true);
    }

    void showTipText(string value, bool isNew = false)
    {
        UILabel showTip;
        // The shared label is created lazily on first use and reused for non-new texts such as
        // score.
        if (!tipTxt)
        {
            tipTxt = NGUITools.AddChild(gameObject, textPrefab.gameObject).GetComponent<UILabel>();
        }
        if (isNew)
        {
            showTip = NGUITools.AddChild(gameObject, textPrefab.gameObject).GetComponent<UILabel>();
        }
        else
        {
            showTip = tipTxt;
        }
        showTip.color = Color.white;
        showTip.text = value;
        showTip.gameObject.SetActive(true);
        showTip.depth = 60;
        showTip.transform.localPosition = Vector3.one;
        // The rise takes a random 0.31 to 0.8 seconds, so stacked texts separate.
        showTip.transform.DOLocalMoveY(50, 0.3f + Random.Range(0.01f, 0.5f));
        // The fade starts after 0.6 seconds and lasts 0.2 seconds.
        DOTween.ToAlpha(()=>showTip.color,x=>showTip.color=x,0,0.2f).SetDelay(0.6f).OnComplete(()=>
        {
            // Unity's null check skips labels that were destroyed before the fade finished.
            if (showTip)
            {
                // Extra labels are destroyed. The shared one is only hidden so it can be reused.
                if (showTip != tipTxt)
                    Destroy(showTip.gameObject);
                else
                    showTip.gameObject.SetActive(false);
            }
        });
    }

    public void OnDestroy()
    {
        
    }
}
