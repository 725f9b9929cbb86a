/*
 * Shows the heroes just recruited, either as one large hero card or as a grid of cloned cards that
 * reveal one after another, with a SuperLight burst for high-quality heroes. show() loads the
 * list, clones the hero template into the grid and starts the showMovieList chain, where each
 * card's movie calls the next one. Clicks on the black backdrop go through onClick, which works
 * with canHide (run 3 seconds after show) through showCount and notQuickShow. The first click can
 * skip to quickShow, which shows every card at once, and a later click closes the panel and fires
 * the end callback.
 */
using UnityEngine;
using System.Collections;

public class RecuitShowPanel : BaseMonoBehaviour
{
    /// <summary>
    /// Appraise threshold at or above which a hero gets the SuperLight effect; Awake may lower it
    /// depending on server day, otherwise it stays 5.
    /// </summary>
    int maxQuality = 5;

    public GameObject black;
    public RecuitShowHeroItem hero;
    public UIGrid grid;
    public SuperLight superLight;

    public GameObject summonSp;
    public DynamicCountLabel summonTxt;


    /// <summary>
    /// Click-stage counter shared by onClick and canHide: 0 means not yet clicked, 2 or more means
    /// the next click closes the panel.
    /// </summary>
    int showCount = 0;


    /// <summary>
    /// Cards queued for the sequential reveal, in list order; showCout is the 1-based position of
    /// the card currently playing.
    /// </summary>
    ArrayList showlist;

    int showCout;
    System.Action _endBack;


    /// <summary>
    /// Recruit result in one of two shapes: an object keyed by hero id with a flag value, or
    /// (isLimit) an array of "id,flag" strings; in both, a flag other than "1" marks the hero as
    /// new.
    /// </summary>
    LitJson.JsonData _list;
    public void Awake()
    {
        UIEventListener.Get(black).onClick = onClick;

        // summon_desc_2 holds "day:quality" pairs separated by ";", read in order; the first pair
        // whose day is still above the role's server_day sets maxQuality. E.g. "7:4;30:5" with
        // server_day 3 gives maxQuality 4; with server_day 40 no pair matches and it stays 5.
        setting_info s_i2 = (setting_info)Cache.SettingInfo["summon_desc_2"];
        foreach (string mesg in StringUtil.Split(s_i2.value, ";"))
        {
            string[] mmgg = StringUtil.Split(mesg, ":");
            int serverDay = System.Convert.ToInt32(mmgg[0]);
            int quality = System.Convert.ToInt32(mmgg[1]);
            if (Data.role.server_day < serverDay)
            {
                maxQuality = quality;
                break;
            }
        }

        showCount = 0;

    }


    bool notQuickShow;
    /// <summary>
    /// Example with several heroes: the first click (showCount 0) runs quickShow and fires
    /// _endBack, and showCount becomes 1. The second click raises it to 2, and the third hides the
    /// panel. If canHide has already run, showCount is 3 (or notQuickShow forces 3 after the first
    /// click), so the next click hides.
    /// </summary>
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // A single hero has no grid to skip through, so quickShow is used only for lists of more
        // than one.
        if (showCount == 0 && _list.Count != 1)
        {
            quickShow();
            isQuickShow = false;
            if (_endBack != null)
            {
                _endBack();
            }
        }

        if (showCount >= 2)
        {
            gameObject.SetActive(false);
            // Stops a pending canHide so it cannot change showCount after the panel is closed.
            CancelInvoke();

            if (_endBack != null)
            {
                _endBack();
            }
        }

        if (notQuickShow)
        {
            showCount = 3;
            notQuickShow = false;
        }
        else
        {
            showCount++;
        }
    }

    bool isQuickShow;

    /// <summary>
    /// Removes the cards built by show and rebuilds the grid, with every card calling its own
    /// quickShow instead of waiting its turn in the reveal chain. Setting isQuickShow makes
    /// showMovieList return early.
    /// </summary>
    void quickShow()
    {
        isQuickShow = true;

        // Schedules another canHide, as show does, so the skip also moves to the closing stage
        // after 3 seconds.
        Invoke("canHide", 3);

        TransformUtils.removeAllChilds(grid.gameObject,false);

        if (_list.Count != 1)
        {
            hero.gameObject.SetActive(false);
            showlist = new ArrayList();
            showCout = 0;
            
            if (!isLimit)
            {
                foreach (System.Collections.DictionaryEntry T in _list)
                {
                    int id = System.Convert.ToInt32(T.Key.ToString());
                    bool isNew = T.Value.ToString() != "1";

                    GameObject go = hero.gameObject;
                    GameObject item = NGUITools.AddChild(grid.gameObject, go);
                    item.SetActive(true);
                    RecuitShowHeroItem _item = item.GetComponent<RecuitShowHeroItem>();
                    _item.showInfo(id);
                    _item.isNew = isNew;
                    _item.quickShow();
                }
            }
            else
            {
                for (int i = 0; i < _list.Count; i++)
                {
                    string mesg = _list[i].ToString();

                    string[] ms = mesg.Split(',');
                    int id = System.Convert.ToInt32(ms[0]);
                    bool isNew = ms[1] != "1";

                    GameObject go = hero.gameObject;
                    GameObject item = NGUITools.AddChild(grid.gameObject, go);
                    item.SetActive(true);
                    RecuitShowHeroItem _item = item.GetComponent<RecuitShowHeroItem>();
                    _item.showInfo(id);
                    _item.isNew = isNew;
                    _item.quickShow();
                }
            }
            grid.Reposition();
        }
    }
    bool isLimit;
    /// <summary>
    /// Entry point. It resets the click stage, schedules canHide for 3 seconds later and activates
    /// the panel before building cards. A list of one hero reuses the hero template itself; a
    /// longer list clones it under the grid and starts the reveal chain.
    /// </summary>
    public void show(LitJson.JsonData list, System.Action endback, bool isLimit = false)
    {
        _endBack = endback;
        _list = list;
        this.isLimit = isLimit;

        showCount = 0;
        Invoke("canHide", 3);
        gameObject.SetActive(true);

        TransformUtils.removeAllChilds(grid.gameObject,false);

        showlist = new ArrayList();

        if (list.Count == 1)
        {


            if (!isLimit)
            {
                foreach (System.Collections.DictionaryEntry T in list)
                {
                    int id = System.Convert.ToInt32(T.Key.ToString());
                    bool isNew = T.Value.ToString() != "1";

                    hero.showInfo(id);
                    hero.isNew = isNew;
                    hero.gameObject.SetActive(true);
                    hero.showMovie(null, false);

                    // Only in the non-limited single case, a hero at or above maxQuality is queued
                    // and also played through SuperLight, which calls showMovieList when it
                    // finishes.
                    if (hero._info.appraise >= maxQuality)
                    {
                        showlist.Add(hero);
                        superLight.show(hero._info.uid, showMovieList);
                    }
                }
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    string mesg = list[i].ToString();

                    string[] ms = mesg.Split(',');
                    int id = System.Convert.ToInt32(ms[0]);
                    bool isNew = ms[1] != "1";

                    hero.showInfo(id);
                    hero.isNew = isNew;
                    hero.gameObject.SetActive(true);
                    hero.showMovie(null, false);
                }
            }

        }
        else
        {
            hero.gameObject.SetActive(false);
            showlist = new ArrayList();
            showCout = 0;


            if (!isLimit)
            {
                foreach (System.Collections.DictionaryEntry T in list)
                {
                    int id = System.Convert.ToInt32(T.Key.ToString());
                    bool isNew = T.Value.ToString() != "1";

                    // The template is the inactive hero object, so each clone must be activated
                    // after NGUITools.AddChild.
                    GameObject go = hero.gameObject;
                    GameObject item = NGUITools.AddChild(grid.gameObject, go);
                    item.SetActive(true);
                    RecuitShowHeroItem _item = item.GetComponent<RecuitShowHeroItem>();
                    _item.showInfo(id);
                    _item.isNew = isNew;
                    

                    showlist.Add(_item);
                }
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    string mesg = list[i].ToString();

                    string[] ms = mesg.Split(',');
                    int id = System.Convert.ToInt32(ms[0]);
                    bool isNew = ms[1] != "1";

                    GameObject go = hero.gameObject;
                    GameObject item = NGUITools.AddChild(grid.gameObject, go);
                    item.SetActive(true);
                    RecuitShowHeroItem _item = item.GetComponent<RecuitShowHeroItem>();
                    _item.showInfo(id);
                    _item.isNew = isNew;


                    showlist.Add(_item);
                }

            }
            // Lays out the clones before the first card starts its movie.
            grid.Reposition();
            showMovieList();
        }
    }


    /// <summary>
    /// Slides summonSp in from x -500 to 25 over 0.3 seconds, then back to -10 over 0.1 seconds,
    /// and then counts summonTxt up from 0 to count times once. E.g. count 10 and once 2 count up
    /// to 20.
    /// </summary>
    public void showSummonTxt(int count, int once)
    {
        summonTxt.gameObject.SetActive(false);
        summonSp.transform.localPosition = new Vector3(-500, 477);

        Vector3 from = summonSp.transform.localPosition;
        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(summonSp);
        tp.delay = 0;
        tp.duration = 0.3f;
        tp.from = from;
        tp.to = new Vector3(25, 477);
        tp.ResetToBeginning();
        tp.PlayForward();


        tp.onFinished.Clear();
        // The third argument true makes each handler one-shot in NGUI, so repeated calls do not
        // pile up listeners on the tween's onFinished.
        EventDelegate.Add(tp.onFinished, () =>
        {

            Vector3 _from = summonSp.transform.localPosition;
            TweenPosition _tp = MovieUtils.getComponent<TweenPosition>(summonSp);
            _tp.delay = 0;
            _tp.duration = 0.1f;
            _tp.from = _from;
            _tp.to = new Vector3(-10, 477);
            _tp.ResetToBeginning();
            _tp.PlayForward();


            EventDelegate.Add(tp.onFinished, () =>
            {
                summonTxt.gameObject.SetActive(true);
                summonTxt.getLabel.text = "0";
                summonTxt.showCount(count * once);
            },true);

        },true);

    }

    /// <summary>
    /// Advances the reveal by one card each time it is called, passing itself as the completion
    /// callback, so cards play in order until showCout passes showlist.Count. High-quality cards
    /// also get SuperLight when the list is not limited.
    /// </summary>
    void showMovieList()
    {
        if (isQuickShow)
        {
            return;
        }

        showCout++;
        if (showCout <= showlist.Count)
        {
            RecuitShowHeroItem item = (RecuitShowHeroItem)showlist[showCout - 1];
            if (item._info.appraise >= maxQuality && !isLimit)
            {
                item.showMovie(showMovieList, true);
                superLight.show(item._info.uid, showMovieList);
            }
            else
            {
                item.showMovie(showMovieList, false);
            }
        }
    }

    /// <summary>
    /// Runs 3 seconds after show or quickShow. If the player has not clicked yet, it arms
    /// notQuickShow so the first click jumps to stage 3; otherwise it sets stage 3 directly, so the
    /// next click closes the panel.
    /// </summary>
    public void canHide()
    {
        if (showCount == 0)
        {
            notQuickShow = true;
        }
        else
        {
            showCount = 3;
        }
    }

}
