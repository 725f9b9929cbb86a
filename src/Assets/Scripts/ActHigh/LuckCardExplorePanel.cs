/*
 * Drives a pop-up for searching with luck tickets. show fills its labels from a LuckCardShop
 * record, the bag's luck_ticket count and the act_luck_card_daily_limit setting. It can also
 * animate BG in and pass a search result to awardPanel. The once and ten buttons send
 * CMD.LuckCard_search with type 1 or 2, either at once when enough tickets are held or after a
 * diamonds confirmation dialog that reads prices from _info, so show must run before those clicks.
 * The close button plays the reverse animation and deactivates the panel when it ends.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LuckCardExplorePanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public GameObject onceBtn;
    public GameObject tenBtn;

    public GameObject BG;

    public LuckCardPanel luckPanel;
    public LuckCardExpAwardPanel awardPanel;

    /// <summary>
    /// Set by show; OnClick reads req_1 and req_2 from it to price the diamonds dialogs.
    /// </summary>
    private LuckCardPanel.LuckCardShop _info;

    private setting_info act_luck_card_daily_limit;

    public UILabel descTxt1;
    public UILabel priceTxt1;
    public UILabel priceTxt2;

    public UILabel descTxt2;
    public UILabel descTxt3;

    UILabel closeTxt1;
    UILabel closeTxt2;
    // Use this for initialization
    public void Awake()
    {
        // Both labels sit under BG/awardPanel, so a renamed or missing child path gives a null
        // reference here.
        closeTxt1 = transform.FindChild("BG/awardPanel/rightBtn/closeTxt").GetComponent<UILabel>();
        closeTxt1.text = Manager.Language.GetString("LuckCardExplorePanel.closeTxt");
        closeTxt2 = transform.FindChild("BG/awardPanel/leftBtn/closeTxt").GetComponent<UILabel>();
        closeTxt2.text = Manager.Language.GetString("LuckCardExplorePanel.closeTxt");
        // All three buttons share OnClick, which tells them apart by comparing the clicked object
        // by reference.
        UIEventListener.Get(closeBtn).onClick = OnClick;
        UIEventListener.Get(onceBtn).onClick = OnClick;
        UIEventListener.Get(tenBtn).onClick = OnClick;
    }

    public void OnClick(GameObject go)
    {
        if (go == closeBtn){
            CloseMovie(); 
        }else if(go == onceBtn){
            // One ticket covers a type 1 search; with none, the dialog instead quotes the diamond
            // amount parsed from req_1.
            if (Data.bag.getItemCount("luck_ticket") > 0)
            {
                JsonData data = new JsonData();
                data["type"] = 1;
                Socket.Send(CMD.LuckCard_search, data);
            }
            else
            {
                // checkDiamondsTip's result is passed into the dialog; in the callback, boo is the
                // confirmation, and check makes addDiamondsTip record LuckCardExplore1, which that
                // check reads on the next click.
                DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("LuckCardExplorePanel.DiamondsDialog"), ResInfo.str2item(_info.req_1).num), Data.checkDiamondsTip(DiamondsTip.LuckCardExplore1), (bool boo, bool check) =>
                {
                    if (boo)
                    {
                        JsonData data = new JsonData();
                        data["type"] = 1;
                        Socket.Send(CMD.LuckCard_search, data);
                        if (check) {
                            Data.addDiamondsTip(DiamondsTip.LuckCardExplore1);
                        }
                    }
                });
            }
        }else if(go == tenBtn){
            // Greater than 9 means at least ten tickets, so a bag with exactly 9 falls through to
            // the dialog priced from req_2.
            if (Data.bag.getItemCount("luck_ticket") > 9)
            {
                JsonData data = new JsonData();
                data["type"] = 2;
                Socket.Send(CMD.LuckCard_search, data);
            }
            else
            {
                DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("LuckCardExplorePanel.DiamondsDialog"), ResInfo.str2item(_info.req_2).num), Data.checkDiamondsTip(DiamondsTip.LuckCardExplore2), (bool boo, bool check) =>
                {
                    if (boo)
                    {
                        JsonData data = new JsonData();
                        data["type"] = 2;
                        Socket.Send(CMD.LuckCard_search, data);
                        if (check)
                        {
                            Data.addDiamondsTip(DiamondsTip.LuckCardExplore2);
                        }
                    }
                });
            }
        }

    }

    public void show(LuckCardPanel.LuckCardShop info, bool isAnim, bool isSearch, int type, List<string> reslist)
    {
        _info = info;

        // These match OpenMovie's starting values, so BG already sits small and offset before the
        // tween's first frame.
        if (isAnim)
        {
            BG.transform.localPosition = new Vector3(231, -420, 0);
            BG.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            OpenMovie();
        }

        // type and reslist are used only when a search result is being shown; otherwise they are
        // ignored.
        if (isSearch)
        {
            awardPanel.show(type, reslist);
        }

        gameObject.SetActive(true);

        // Every call rewrites every label, so the counts shown follow the bag after each search
        // result arrives.
        descTxt1.text = string.Format(Manager.Language.GetString("LuckCardExplorePanel.descTxt1"), info.reqnum, ResInfo.str2item(info.ensure).baseInfo.name);
        priceTxt1.text = ResInfo.str2item(info.req_1).num.ToString();
        priceTxt2.text = ResInfo.str2item(info.req_2).num.ToString();

        descTxt2.text = string.Format(Manager.Language.GetString("LuckCardExplorePanel.descTxt2"), Data.bag.getItemCount("luck_ticket").ToString());

        act_luck_card_daily_limit = (setting_info)Cache.SettingInfo["act_luck_card_daily_limit"];
        // Pairs info.num with the daily limit's value in a single formatted line.
        descTxt3.text = string.Format(Manager.Language.GetString("LuckCardExplorePanel.descTxt3"), info.num, act_luck_card_daily_limit.value);

        // Also refreshes the ticket label on the parent LuckCardPanel.
        luckPanel.ticketNumTxt.text = string.Format(Manager.Language.GetString("LuckCardExplorePanel.luckPanel"), Data.bag.getItemCount("luck_ticket"));
    }

    private void OpenMovie()
    {
        // Both tweens run together for 0.2 s: BG slides from (231,-420) to the centre while
        // growing from 0.1 to 1.1.
        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(BG);
        tp.delay = 0;
        tp.duration = 0.2f;
        tp.from = new Vector3(231, -420, 0);
        tp.to = new Vector3(0, 0, 0);
        tp.ResetToBeginning();
        tp.PlayForward();

        TweenScale ts = MovieUtils.getComponent<TweenScale>(BG);
        ts.delay = 0;
        ts.duration = 0.2f;
        ts.from = new Vector3(0.1f, 0.1f, 0.1f);
        ts.to = new Vector3(1.1f, 1.1f, 1.1f);
        ts.ResetToBeginning();
        ts.PlayForward();
        // Added as one-shot, so the handler runs once after the overshoot, settling the scale from
        // 1.1 to 1 over 0.1 s, and is not fired again when that second tween ends.
        EventDelegate.Add(ts.onFinished, delegate()
        {
            ts.delay = 0;
            ts.duration = 0.1f;
            ts.from = new Vector3(1.1f, 1.1f, 1.1f);
            ts.to = new Vector3(1, 1, 1);
            ts.ResetToBeginning();
            ts.PlayForward();
        }, true);
    }


    private void CloseMovie()
    {
        // Snaps BG to its rest pose so the close sequence always starts from scale 1 at the
        // centre.
        BG.transform.localPosition = new Vector3(0, 0, 0);
        BG.transform.localScale = new Vector3(1, 1, 1);

        TweenScale ts = MovieUtils.getComponent<TweenScale>(BG);
        ts.delay = 0;
        ts.duration = 0.1f;
        ts.from = new Vector3(1, 1, 1);
        ts.to = new Vector3(1.1f, 1.1f, 1.1f);
        ts.ResetToBeginning();
        ts.PlayForward();
        // Chained one-shot steps: a 0.1 s swell to 1.1, then a 0.2 s shrink to 0.1 while sliding
        // back to (231,-420), and only then the panel deactivates.
        EventDelegate.Add(ts.onFinished, delegate()
        {
            TweenPosition tp = MovieUtils.getComponent<TweenPosition>(BG);
            tp.delay = 0;
            tp.duration = 0.2f;
            tp.from = new Vector3(0, 0, 0);
            tp.to = new Vector3(231, -420, 0);
            tp.ResetToBeginning();
            tp.PlayForward();

            ts.delay = 0;
            ts.duration = 0.2f;
            ts.from = new Vector3(1.1f, 1.1f, 1.1f);
            ts.to = new Vector3(0.1f, 0.1f, 0.1f);
            ts.ResetToBeginning();
            ts.PlayForward();
            EventDelegate.Add(ts.onFinished, delegate()
            {
                this.gameObject.SetActive(false);
            }, true);
        }, true);
    }
}
