/*
 * Shows a sequence of result cards, one per entry of a JSON object, where each key is a
 * combine-skill id and each value picks how its card is shown. show parses the entries into
 * infoList, and showMovie plays the card at indexCount. Value 2 plays the "effect" layout, 0 plays
 * the "uneffect" layout with struck-through stats, and 1 skips straight to the next entry. A click
 * on black advances through showNextMovie. Its BoxCollider is disabled while a card animates and
 * re-enabled by the last tween's callback, so clicks cannot skip a card mid-animation. After the
 * last entry the panel hides itself and resets the cursor.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class CollectBattleResultPanel : BaseMonoBehaviour 
{
    /// <summary>
    /// Root of the layout used for entries whose value is 2; the BG, titleTxt, signTxt, effectGrid
    /// and effectTxt fields below belong to it.
    /// </summary>
    public GameObject effect;
    public GameObject BG;
    public UILabel titleTxt;
    public UILabel signTxt;
    public UIGrid effectGrid;
    public UILabel effectTxt1;
    public UILabel effectTxt2;
    /// <summary>
    /// Head-icon sprites taken from effectGrid's children in model1..modelN order; filled in Awake.
    /// </summary>
    List<UISprite> effectList;

    /// <summary>
    /// Root of the layout used for entries whose value is 0; the fields below mirror the effect
    /// group.
    /// </summary>
    public GameObject uneffect;
    public GameObject unBG;
    public UILabel untitleTxt;
    public UILabel unSignTxt;
    public UIGrid uneffectGrid;
    public UILabel uneffectTxt1;
    public UILabel uneffectTxt2;
    List<UISprite> uneffectList;

    /// <summary>
    /// Full-screen click catcher; its BoxCollider gates advancing to the next entry.
    /// </summary>
    public GameObject black;

    UILabel defaultTxt1;
    UILabel defaultTxt2;

    /// <summary>
    /// Cursor into infoList; advanced by showNextMovie and set back to 0 only after the last entry.
    /// </summary>
    int indexCount;
    List<CollectResultInfo> infoList;



    void initPanel()
    {
        // Both labels are looked up by the child name "Label", so each root must have such a child
        // with a UILabel.
        this.defaultTxt1 = uneffect.transform.Find("Label").GetComponent<UILabel>();
        this.defaultTxt2 = effect.transform.Find("Label").GetComponent<UILabel>();

        this.unSignTxt.text = Manager.Language.GetString("CollectBattleResultPanel.unSignTxt");
        this.signTxt.text = Manager.Language.GetString("CollectBattleResultPanel.SignTxt");
        this.defaultTxt1.text = Manager.Language.GetString("ClickCancelTip");
    }

    void Awake()
    {
        initPanel();
        
        effectList = new List<UISprite>();
        uneffectList = new List<UISprite>();

        // Children are fetched by name model1..modelN, with N equal to the child count, so every
        // child must follow that naming with no gaps; otherwise Find returns null and GetComponent
        // throws.
        for (int i = 1; i <= uneffectGrid.transform.childCount; i++)
        {
            UISprite model = uneffectGrid.transform.Find(string.Format("model{0}",i)).GetComponent<UISprite>();
            uneffectList.Add(model);
        }
        for (int k = 1; k <= effectGrid.transform.childCount; k++)
        {
            UISprite model = effectGrid.transform.Find(string.Format("model{0}", k)).GetComponent<UISprite>();
            effectList.Add(model);
        }

        UIEventListener.Get(black).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showNextMovie();
    }

    /// <summary>
    /// The data must be a JSON object with at least one entry whose keys and values parse as
    /// integers. For example, {"12":"2","7":"1"} gives id 12 with effect 2, then id 7 with effect
    /// 1. A non-numeric key or value makes Convert.ToInt32 throw, and an empty object leaves
    /// showMovie indexing an empty list.
    /// </summary>
    public void show(JsonData data)
    {
        infoList = new List<CollectResultInfo>();
        var arr = data as System.Collections.IDictionary;
        foreach (var key in arr.Keys)
        {
            var value = arr[key];
            CollectResultInfo info = new CollectResultInfo();
            info.id = System.Convert.ToInt32(key.ToString());
            info.effect = System.Convert.ToInt32(value.ToString());
            infoList.Add(info);
        }

        showMovie();
    }

    public void showMovie()
    {
        CollectResultInfo info = infoList[indexCount];
        // Entries with value 1 hide the panel instead, so a run of them ends up hidden if no later
        // entry reactivates it.
        gameObject.SetActive(info.effect != 1);

        // Clicks stay blocked until the chosen layout's final tween callback re-enables the
        // collider.
        black.GetComponent<BoxCollider>().enabled = false;
        if (info.effect == 0)
        {
            showUnEffectMovie();
        }
        else if (info.effect == 1)
        {
            // Skipping recurses through showNextMovie, so consecutive value-1 entries are passed
            // over in one call chain.
            showNextMovie();
        }
        else if (info.effect == 2)
        {
            showEffectMovie();
        }
    }

    public void showEffectMovie()
    {
        effect.SetActive(true);
        uneffect.SetActive(false);
        combine_skill_info combine = (combine_skill_info)Cache.CombineSkillInfoList[infoList[indexCount].id];
        titleTxt.text = combine.name;
        showEffectTxt(effectTxt1, combine.effect_rate);
        showEffectTxt(effectTxt2, combine.effect_value);
        List<int> heroList = new List<int>();
        // hero_list is a comma-separated list of hero ids; each part must parse as an integer.
        string[] arr1 = combine.hero_list.Split(',');
        for (int i = 0; i < arr1.Length; i++)
        {
            heroList.Add(System.Convert.ToInt32(arr1[i]));
        }

        for (int i = 0; i < effectList.Count; i++)
        {
            effectList[i].gameObject.SetActive(false);
        }
        // Heroes beyond the number of icon slots are ignored, and unused slots stay hidden.
        for (int i = 0; i < heroList.Count; i++)
        {
            if (i < effectList.Count)
            {
                hero_info info = HeroConstants.getHeroInfo(heroList[i]);
                Res.showHeadIcon(effectList[i], info.model);
                effectList[i].gameObject.SetActive(true);
            }
        }
        effectGrid.Reposition();

        // The offsets are applied after Reposition so the grid layout does not overwrite them.
        // Indices 0, 2 and 4 must exist, so the grid needs at least five model children.
        effectList[0].transform.localPosition += new Vector3(0, -15f, 0);
        effectList[2].transform.localPosition += new Vector3(0, 15f, 0);
        effectList[4].transform.localPosition += new Vector3(0, -15f, 0);

        BG.transform.localPosition = new Vector3(-926f, 0, 0);
        titleTxt.transform.localPosition = new Vector3(-511, 185f, 0);
        signTxt.transform.localPosition = new Vector3(-760, 136f, 0);
        titleTxt.GetComponent<UIWidget>().alpha = 0f;
        signTxt.GetComponent<UIWidget>().alpha = 0f;

        // BG slides in over 0.2 s to x = -28, then settles at 0 over a further 0.3 s, ending 0.5 s
        // after the start.
        showPosMovie(BG, new Vector3(-926f, 0, 0), new Vector3(-28, 0, 0), 0.2f, 0, () =>
        {
            showPosMovie(BG, new Vector3(-28f, 0, 0), Vector3.zero, 0.3f, 0, () =>
            {
            });
        });

        showAlphaMovie(titleTxt.gameObject, 0.2f, 0.1f, null);
        showAlphaMovie(signTxt.gameObject, 0.2f, 0.1f, null);

        showPosMovie(titleTxt.gameObject, new Vector3(-511, 185f, 0), new Vector3(40, 185, 0), 0.2f, 0.1f);
        // Title and sign fade and slide in from 0.1 s to 0.3 s. Input is re-enabled when the
        // sign's slide ends, while BG is still settling.
        showPosMovie(signTxt.gameObject, new Vector3(-760, 136f, 0), new Vector3(-209, 136, 0), 0.2f, 0.1f, () =>
        {
            this.black.GetComponent<BoxCollider>().enabled = true;
        });
    }

    public void showUnEffectMovie()
    {
        uneffect.SetActive(true);
        effect.SetActive(false);
        combine_skill_info combine = (combine_skill_info)Cache.CombineSkillInfoList[infoList[indexCount].id];
        untitleTxt.text = combine.name;
        showEffectTxt(uneffectTxt1, combine.effect_rate);
        showEffectTxt(uneffectTxt2, combine.effect_value);
        // The [s] tags strike the stat text through. They wrap whatever showEffectTxt wrote,
        // including the appended percent signs.
        uneffectTxt1.text = string.Format("[s]{0}[/s]", uneffectTxt1.text);
        uneffectTxt2.text = string.Format("[s]{0}[/s]", uneffectTxt2.text);
        List<int> heroList = new List<int>();
        string[] arr1 = combine.hero_list.Split(',');
        for (int i = 0; i < arr1.Length; i++)
        {
            heroList.Add(System.Convert.ToInt32(arr1[i]));
        }
        for (int i = 0; i < uneffectList.Count; i++)
        {
            uneffectList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < heroList.Count; i++)
        {
            if (i < uneffectList.Count)
            {
                hero_info info = HeroConstants.getHeroInfo(heroList[i]);
                Res.showHeadIcon(uneffectList[i], info.model);
                uneffectList[i].gameObject.SetActive(true);
            }
        }
        uneffectGrid.Reposition();

        // Like the effect layout, these offsets assume at least five icon slots (indices 1 to 4).
        uneffectList[1].transform.localPosition += new Vector3(0, 30f, 0);
        uneffectList[2].transform.localPosition += new Vector3(0, -20f, 0);
        uneffectList[3].transform.localPosition += new Vector3(0, -40f, 0);
        uneffectList[4].transform.localPosition += new Vector3(0, 15f, 0);

        unBG.transform.localScale = new Vector3(1, 0, 1);
        untitleTxt.GetComponent<UIWidget>().alpha = 0f;
        unSignTxt.GetComponent<UIWidget>().alpha = 0f;
        untitleTxt.transform.localPosition = new Vector3(-209, 266f, 0);
        unSignTxt.transform.localPosition = new Vector3(40, 215f, 0);
        uneffectGrid.GetComponent<UIWidget>().alpha = 0;
        uneffectGrid.transform.localPosition = new Vector3(0, 82f, 0);

        uneffectTxt1.GetComponent<UIWidget>().alpha = 0f;
        uneffectTxt2.GetComponent<UIWidget>().alpha = 0f;



        // BG grows vertically from 0 to 1.2 over 0.2 s, then shrinks back to 1 over 0.1 s.
        showScaleMovie(unBG, 1.2f, 0.2f, 0.1f, 0);
        showAlphaMovie(untitleTxt.gameObject, 0.2f, 0.1f, null);
        showAlphaMovie(unSignTxt.gameObject, 0.2f, 0.1f, null);
        showPosMovie(untitleTxt.gameObject, new Vector3(-209, 266f, 0), new Vector3(-209, 246, 0), 0.2f, 0.1f);
        showPosMovie(unSignTxt.gameObject, new Vector3(40, 215f, 0), new Vector3(40, 185, 0), 0.2f, 0.1f);

        // The icon row fades in from 0.2 s to 0.5 s and drops 60 units from 0.2 s to 0.4 s.
        showAlphaMovie(uneffectGrid.gameObject, 0.3f, 0.2f, null);
        showPosMovie(uneffectGrid.gameObject, new Vector3(0, 82f, 0), new Vector3(0, 22, 0), 0.2f, 0.2f);

        showAlphaMovie(uneffectTxt1.gameObject, 0.3f, 0.2f, null);
        // The stat labels finish fading at 0.5 s, the last step of this layout, so input is
        // re-enabled here.
        showAlphaMovie(uneffectTxt2.gameObject, 0.3f, 0.2f, () =>
        {
            this.black.GetComponent<BoxCollider>().enabled = true;
        });

    }

    public void showNextMovie()
    {
        indexCount++;
        if (indexCount < infoList.Count)
        {
            showMovie();
        }
        else
        {
            // The reset lets the next show call start from the first entry.
            indexCount = 0; 
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// str holds ';'-separated "prop:value" pairs, and every pair needs a ':' or arr2[1] is out of
    /// range. For "3:10;5:20", the label gets the ".1" format filled with the name for Equip.prop.3
    /// and "10". It then gets the ".2" format with Equip.prop.5 and "20" appended. Each pair on a
    /// Txt1 label also gets a trailing "%".
    /// </summary>
    void showEffectTxt(UILabel label, string str)
    {
        string[] arr = str.Split(';');
        for (int i = 0; i < arr.Length; i++)
        {
            string[] arr2 = arr[i].Split(':');
            if (i == 0)
            {
                label.text = string.Format(Manager.Language.GetString("CollectBattleResultPanel.effectTxt.1"), Manager.Language.GetString(string.Format("Equip.prop.{0}", arr2[0])), arr2[1]);
                if (label == uneffectTxt1 || label == effectTxt1)
                {
                    label.text += "%";
                }
            }
            else
            {
                label.text += string.Format(Manager.Language.GetString("CollectBattleResultPanel.effectTxt.2"), Manager.Language.GetString(string.Format("Equip.prop.{0}", arr2[0])), arr2[1]);
                if (label == uneffectTxt1 || label == effectTxt1)
                {
                    label.text += "%";
                }
            }
        }
    }

    /// <summary>
    /// The start position is set before activation so the object does not appear for a frame at its
    /// old place. onFinished is cleared before the callback is added as one-shot, so a reused tween
    /// never fires callbacks from earlier calls.
    /// </summary>
    void showPosMovie(GameObject image, Vector3 v1, Vector3 v2,float duration, float delay,  System.Action callback = null)
    {
        image.transform.localPosition = v1;
        image.SetActive(true);
        TweenPosition tw = MovieUtils.getComponent<TweenPosition>(image);
        tw.delay = delay;
        tw.duration = duration;
        tw.from = v1;
        tw.to = v2;
        tw.ResetToBeginning();
        tw.PlayForward();
        tw.onFinished.Clear();
        if (callback != null)
        {
            EventDelegate.Add(tw.onFinished, () =>
            {
                callback();
            }, true);
        }
    }

    /// <summary>
    /// The widget is set to alpha 0 before activation, so it stays invisible during the delay and
    /// then fades to 1 over duration.
    /// </summary>
    void showAlphaMovie(GameObject image, float duration, float delay, System.Action callback = null)
    {
        image.GetComponent<UIWidget>().alpha = 0;
        image.SetActive(true);
        TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(image);
        ta.delay = delay;
        ta.duration = duration;
        ta.from = 0;
        ta.to = 1;
        ta.ResetToBeginning();
        ta.PlayForward();
        ta.onFinished.Clear();
        if (callback != null)
        {
            EventDelegate.Add(ta.onFinished, () =>
            {
                callback();
            }, true);
        }
    }

    /// <summary>
    /// Two-stage pop on the Y axis: from 0 to scale over duration1 after delay, then from scale
    /// back to 1 over duration2 with no delay. The same TweenScale component is reused for both
    /// stages, and the optional callback fires only after the second one.
    /// </summary>
    void showScaleMovie(GameObject image, float scale, float duration1, float duration2, float delay, System.Action callback = null)
    {
        image.transform.localScale = new Vector3(1f, 0f, 1f);
        image.SetActive(true);
        TweenScale ts = MovieUtils.getComponent<TweenScale>(image);
        ts.delay = delay;
        ts.duration = duration1;
        ts.from = new Vector3(1f, 0f, 1f);
        ts.to = new Vector3(1f, scale, 1f);
        ts.ResetToBeginning();
        ts.PlayForward();
        ts.onFinished.Clear();
        EventDelegate.Add(ts.onFinished, () =>
        {
            // The scale is pinned to the first stage's end value before the tween is re-aimed, so
            // the second stage starts exactly at scale.
            image.transform.localScale = new Vector3(1f, scale, 1f);
            ts.delay = 0;
            ts.duration = duration2;
            ts.from = new Vector3(1f, scale, 1f);
            ts.to = Vector3.one;
            ts.ResetToBeginning();
            ts.PlayForward();
            ts.onFinished.Clear();
            if (callback != null)
            {
                EventDelegate.Add(ts.onFinished, () =>
                {
                    callback();
                }, true);
            }
        }, true);
    }




    /// <summary>
    /// id indexes Cache.CombineSkillInfoList; effect picks the layout in showMovie, with 0 for
    /// uneffect, 1 to skip and 2 for effect.
    /// </summary>
    public class CollectResultInfo
    {
        public int id { get; set; }
        public int effect { get; set; }
    }

}
