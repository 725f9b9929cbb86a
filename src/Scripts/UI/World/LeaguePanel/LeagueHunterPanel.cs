/*
 * Shows the league boss ladder one boss at a time from Cache.LeagueBossList, with arrows for
 * browsing, and allows an attack only on the current Data.league.boss_id. Attack and auto both
 * send League_boss, and onInfo stores each reply in Data.league. A manual reply reopens the league
 * panel and redraws this one, while an auto reply plays a win or lose animation. After a win, the
 * reward is shown and showNext advances to the next boss and sends another auto request. This
 * chains until the last boss or a loss, and inAuto keeps the black overlay up throughout.
 */
using UnityEngine;
using System.Collections;

public class LeagueHunterPanel : BaseMonoBehaviour 
{
    public GameObject returnBtn;
    public UIButton attackBtn;
    public GameObject leftBtn;
    public GameObject rightBtn;
    public GameObject winSign;
    public GameObject loseSign;
    public GameObject autoBtn;
    public GameObject black;

    public BaseAvatar avatar;

    public ItemBox itembox1;
    public ItemBox itembox2;
    public ItemBox itembox3;
    public ItemBox itembox4;
    public ItemBox itembox5;
    public ItemBox itembox6;

    public UIGrid grid;

    public GameObject bg;

    /// <summary>
    /// Holds the six item boxes in order; showMonster fills box i with reward i.
    /// </summary>
    System.Collections.ArrayList itemList;

    /// <summary>
    /// The boss currently displayed; while browsing it can differ from Data.league.boss_id.
    /// </summary>
    int _nowId;
    /// <summary>
    /// Makes sure the League_boss callback is added only once and is removed in OnDestroy only if
    /// it was added.
    /// </summary>
    bool initCMD = false;
    /// <summary>
    /// True while an auto chain keeps winning; showMonster keeps the black overlay visible while it
    /// is set.
    /// </summary>
    bool inAuto;

    setting_info league_boss_auto_level;

    UILabel title;
    public UILabel rushTxt;
    public UILabel addTxt;
    public UILabel rankTxt;
    public UILabel nameTxt;
    public UILabel cpiTxt;

    void Awake()
    {
        title = this.transform.FindChild("title").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("LeagueHunterPanel.title", string.Empty);

        UIEventListener.Get(returnBtn).onClick = this.onClick;
        UIEventListener.Get(attackBtn.gameObject).onClick = this.onClick;
        UIEventListener.Get(leftBtn).onClick = this.onClick;
        UIEventListener.Get(rightBtn).onClick = this.onClick;
        UIEventListener.Get(autoBtn).onClick = this.onClick;

        itemList = new System.Collections.ArrayList{
            itembox1, itembox2, itembox3, itembox4, itembox5, itembox6,
        };

    }

    public void OnEnable()
    {
        if (Socket)
        {
            // Unlike the honor panel, the callback stays registered while this panel is hidden and
            // is removed only on destroy.
            if (!initCMD)
            {
                initCMD = true;
                Socket.addCallBack(CMD.League_boss, onInfo);
            }
            
        }

        // The shared background is hidden while this panel is enabled and restored on disable.
        bg.SetActive(false);
    }
    public void OnDisable()
    {
        bg.SetActive(true);
    }

    public void OnDestroy()
    {
        if (initCMD)
        {
            Socket.removeCallBack(CMD.League_boss, onInfo);
        }
        
    }

    protected void onInfo(LitJson.JsonData msg)
    {
        Data.league.initData(msg["data"]);

        int is_auto = (int)msg["data"]["auto"];

        int succ = (int)msg["data"]["succ"];
        // A win sets inAuto so that showNext continues the chain; a loss clears it, and loseMovie
        // ends by calling show.
        if (is_auto == 1)
        {
            this.black.SetActive(true);

            if (succ == 1)
            {
                inAuto = true;
                wimMovie();
            }
            else
            {
                inAuto = false;
                loseMovie();
            }
        }
        else
        {
            // A manual attack reply reopens the league panel with 0 and redraws this panel at the
            // updated boss.
            main.showLeaguePanel(0);
            this.show();
        }
    }

    void onAutoInfoBack(LitJson.JsonData msg)
    {
        int succ = 0;
        if (succ == 1)
        {
            wimMovie();
        }
        else
        {
            loseMovie();
        }
    }

    public void show()
    {
        this.gameObject.SetActive(true);

        // A boss_id of 0 is treated as the first boss.
        if (Data.league.boss_id == 0)
        {
            Data.league.boss_id = 1;
        }

        showMonster(Data.league.boss_id);
    }

    void showMonster(int bossId)
    {
        // Ids of 0 or less are clamped to 1.
        if (bossId <= 0)
        {
            bossId = 1;
        }
        _nowId = bossId;

        league_boss info = (league_boss)Cache.LeagueBossList[bossId];

        // When no boss matches the id, it falls back to the entry keyed by the list's count.
        if (info == null)
        {
            info = (league_boss)Cache.LeagueBossList[Cache.LeagueBossList.Count];
        }

        rankTxt.text = info.id + string.Empty;
        nameTxt.text = info.name;
        cpiTxt.text = string.Format(Manager.Language.GetString("LeagueHunterPanel.cpiTxt", string.Empty), info.cpi);

        avatar.show(info.model);
        avatar.changeState = BaseAvatar.Action.stand;

        // The left arrow is hidden at id 1 and the right arrow at id Count, so browsing stays
        // within 1 to Count.
        leftBtn.SetActive(bossId > 1);
        rightBtn.SetActive(bossId < Cache.LeagueBossList.Count);
        // Attack is enabled only on the current boss, and winSign marks bosses with lower ids as
        // beaten.
        attackBtn.isEnabled = (info.id == Data.league.boss_id);

        winSign.SetActive(info.id < Data.league.boss_id);
        if (!inAuto)
        {
            black.SetActive(false);
        }
        else
        {
            black.SetActive(true);
        }
        loseSign.SetActive(false);
        

        league_boss_auto_level = (setting_info)Cache.SettingInfo["league_boss_auto_level"];

        // The auto button needs the role's level to be at least the configured value, which is
        // parsed from its string form.
        if (Data.role.level >= System.Convert.ToInt32(league_boss_auto_level.value))
        {
            autoBtn.SetActive(true);
        }
        else
        {
            autoBtn.SetActive(false);
        }
        // When boss_max is 0, rushTxt shows the .1 text and no effect line; otherwise it shows
        // killer and boss_max.
        rushTxt.text = Data.league.boss_max == 0 ? Manager.Language.GetString("LeagueHunterPanel.rushTxt.1", string.Empty) : string.Format(Manager.Language.GetString("LeagueHunterPanel.rushTxt.2", string.Empty), Data.league.killer, Data.league.boss_max);
        addTxt.text = Data.league.boss_max == 0 ? string.Empty : getEffectStr(info);

        // All six boxes are hidden first, so a boss with fewer rewards leaves no stale items from
        // a previous boss.
        for (int i = 0; i < itemList.Count; ++i )
        {
            ItemBox item = (ItemBox)itemList[i];
            item.gameObject.SetActive(false);
        }

        var reward_list = ResInfo.str2itemList(info.give_res);

        for (int i = 0; i < reward_list.Count; ++i )
        {
            ItemBox item = (ItemBox)itemList[i];
            item.show(reward_list[i], true);
            item.gameObject.SetActive(true);
        }
        grid.Reposition();
    }

    /// <summary>
    /// add_effect holds prop:value pairs separated by ";". For example, "p:10;q:5" gives the
    /// prefix, the name for p and "10%", the joiner text, then the name for q and "5%".
    /// </summary>
    string getEffectStr(league_boss info)
    {
        string[] arrStr = StringUtil.Split(info.add_effect, ";");
        string showStr = Manager.Language.GetString("LeagueHunterPanel.getEffectStr.showStr.1", string.Empty) + " ";
        for(int i = 0; i < arrStr.Length; ++i)
        {
            string[] split = StringUtil.Split(arrStr[i], ":");
            showStr += Manager.Language.GetString("Equip.prop." + split[0], string.Empty) + " " + split[1] + "%";
            if(i != arrStr.Length - 1)
            {
                showStr += " " + Manager.Language.GetString("LeagueHunterPanel.getEffectStr.showStr.2", string.Empty) + " ";
            }
        }

        return showStr;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (returnBtn == go)
        {
            this.gameObject.SetActive(false);
        }
        else if (attackBtn.gameObject == go)
        {
            Socket.Send(CMD.League_boss);
            // Attack sends no payload and clears the role's league_boss value.
            Data.role.league_boss = 0;
        }
        else if (leftBtn == go)
        {
            // The pre-decrement updates _nowId before it is displayed; the arrows are hidden at
            // the ends.
            showMonster(--_nowId);
        }
        else if (rightBtn == go)
        {
            showMonster(++_nowId);
        }
        else if (autoBtn == go)
        {
            // show() first resets the view to the current boss_id, so _nowId matches the boss the
            // auto request targets.
            show();
            var msg = new LitJson.JsonData();
            msg["auto"] = 1;
            Socket.Send(CMD.League_boss, msg);
            Data.role.league_boss = 0;
        }
    }

    /// <summary>
    /// Scales the win sign from 3 to 0.7 over 0.3s, then to 1 over 0.2s. It then shows the reward
    /// for _nowId and calls showNext one second later. Each onFinished is cleared before a one-shot
    /// handler is added, so repeated runs do not stack handlers.
    /// </summary>
    void wimMovie()
    {
        

        winSign.SetActive(true);
        TweenScale ts = MovieUtils.getComponent<TweenScale>( winSign);

        ts.delay = 0;
        ts.duration = 0.3f;
        ts.from = new Vector3(3, 3, 3);
        ts.to = new Vector3(0.7f, 0.7f, 0.7f);
        ts.ResetToBeginning();
        ts.PlayForward();

        ts.onFinished.Clear();
        EventDelegate.Add(ts.onFinished, delegate()
        {
            ts.delay = 0;
            ts.duration = 0.2f;
            ts.from = winSign.transform.localScale;
            ts.to = Vector3.one;
            ts.ResetToBeginning();
            ts.PlayForward();

            ts.onFinished.Clear();
            EventDelegate.Add(ts.onFinished, delegate()
            {
                league_boss info = (league_boss)Cache.LeagueBossList[_nowId];
                if (info == null)
                {
                    info = (league_boss)Cache.LeagueBossList[Cache.LeagueBossList.Count];
                }

                main.awardGivePanel.show(info.give_res, true);
                main.awardGivePanel.tipTxt.gameObject.SetActive(false);

                Invoke("showNext", 1);
            }, true);
        }, true);
    }

    /// <summary>
    /// Plays the same two-step scale as the win animation, then fades the sign from alpha 1 to 0
    /// while moving it from y -9 to 50 over 0.3s.
    /// </summary>
    void loseMovie()
    {
        loseSign.SetActive(true);
        TweenScale ts = MovieUtils.getComponent<TweenScale>(loseSign);

        ts.delay = 0;
        ts.duration = 0.3f;
        ts.from = new Vector3(3, 3, 3);
        ts.to = new Vector3(0.7f, 0.7f, 0.7f);
        ts.ResetToBeginning();
        ts.PlayForward();

        ts.onFinished.Clear();
        EventDelegate.Add(ts.onFinished, delegate()
        {
            ts.delay = 0;
            ts.duration = 0.2f;
            ts.from = loseSign.transform.localScale;
            ts.to = Vector3.one;
            ts.ResetToBeginning();
            ts.PlayForward();

            ts.onFinished.Clear();
            EventDelegate.Add(ts.onFinished, delegate()
            {
                TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(loseSign);
                ta.delay = 0;
                ta.duration = 0.3f;
                ta.from = 1;
                ta.to = 0;

                ta.ResetToBeginning();
                ta.PlayForward();

                TweenPosition tp = MovieUtils.getComponent<TweenPosition>(loseSign);
                tp.delay = 0;
                tp.duration = 0.3f;
                tp.from = new Vector3(0, -9, 0);
                tp.to = new Vector3(0, 50, 0);
                tp.ResetToBeginning();
                tp.PlayForward();

                tp.onFinished.Clear();
                EventDelegate.Add(tp.onFinished, delegate()
                {
                    // Position and alpha are reset and the TweenAlpha is removed, so the sign
                    // starts from its original state the next time a loss plays; show() then
                    // redraws the current boss.
                    loseSign.transform.localPosition = new Vector3(0, -9, 0);
                    this.loseSign.GetComponent<UISprite>().alpha = 1;
                    Destroy(this.loseSign.GetComponent<TweenAlpha>());
                    this.loseSign.SetActive(false);

                    this.show();
                });

            }, true);
        }, true);
    }

    void showNext()
    {
        // Restores the tip label that wimMovie hid, then closes the award panel.
        main.awardGivePanel.tipTxt.gameObject.SetActive(true);

        main.awardGivePanel.gameObject.SetActive(false);

        // Past the last boss the chain ends and the view is redrawn; otherwise the next boss is
        // shown and recorded as boss_id, and another auto request is sent, whose reply re-enters
        // onInfo.
        if (_nowId >= Cache.LeagueBossList.Count)
        {
            inAuto = false;
            show();
        }
        else
        {
            showMonster(++_nowId);
            Data.league.boss_id = _nowId;
            var msg = new LitJson.JsonData();
            msg["auto"] = 1;
            Socket.Send(CMD.League_boss, msg);
        }
    }
}
