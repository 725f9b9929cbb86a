/*
 * Drives a union tournament screen: bracket names and connecting lines for the round lists, a
 * 15-slot member roster, a sign-up countdown, and reward and approval buttons. Awake caches every
 * bracket node by child path into lists whose indices line up with the server's round lists, so
 * show() can turn entry i of a round into name, line and replay-button positions by arithmetic.
 * OnEnable registers the socket handlers and then requests the info, and each reply reloads
 * Data.knightDuel and redraws from it. Button presses send requests or open child panels. A
 * repeating invoke refreshes the countdown until the countdown ends or the panel is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class KnightDuelPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public GameObject changeBtn;
    public GameObject onceBtn;
    public GameObject boxBtn;
    public GameObject good1Btn;
    public GameObject good2Btn;
    public GameObject roundLight;
    
    public UILabel cdTxt;
    public UILabel timeTxt;
    public UILabel stateTxt;
    public UILabel rewardTxt;

    public GameObject memberObj;
    public UIGrid mGrid;

    private List<Transform> upList;
    private List<Transform> downList;
    private List<GameObject> line1List;
    private List<GameObject> line2List;
    private List<GameObject> line3List;
    private List<UILabel> vsTxtList;
    private List<UISprite> bo1List;
    private List<UISprite> bo2List;
    private List<UISprite> bo3List;
    private Dictionary<int, Transform> memberList;

    private Transform leftTeam;
    private Transform rightTeam;
    private UISprite redPlay;

    private KnightDuelMemberPanel changePanel;
    private KnightDuelAwardPanel awardPanel;
    private setting_info union_tournament_sign_time;
    
    private UILabel moduletitleTxt;
    private UILabel submitnotesTxt;
    private UILabel manualTxt;
    private UILabel automaticTxt;
    private UILabel viewrewardsTxt;
    private UILabel videotapeTxt;
    
    
    /// <summary>
    /// Looks up the fixed labels by child path and localizes them. If a child is renamed in the
    /// prefab, FindChild returns null and the GetComponent call throws.
    /// </summary>
    void InitPanel()
    {
        moduletitleTxt = base.transform.FindChild("bg/moduletitleTxt").GetComponent<UILabel>();
        submitnotesTxt = base.transform.FindChild("bg/submitnotesTxt").GetComponent<UILabel>();
        manualTxt = base.transform.FindChild("bg/changeBtn/manualTxt").GetComponent<UILabel>();
        automaticTxt = base.transform.FindChild("bg/onceBtn/automaticTxt").GetComponent<UILabel>();
        viewrewardsTxt = base.transform.FindChild("bg/box/viewrewardsTxt").GetComponent<UILabel>();
        videotapeTxt = base.transform.FindChild("bg/Sprite (2)/videotapeTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }
    
    void InitDefaultUIlabel()
    {
        moduletitleTxt.text = Manager.Language.GetString("KnightDuelPanel.moduletitleTxt");
        submitnotesTxt.text = Manager.Language.GetString("KnightDuelPanel.submitnotesTxt");
        manualTxt.text = Manager.Language.GetString("KnightDuelPanel.manualTxt");
        automaticTxt.text = Manager.Language.GetString("KnightDuelPanel.automaticTxt");
        viewrewardsTxt.text = Manager.Language.GetString("KnightDuelPanel.viewrewardsTxt");
        videotapeTxt.text = Manager.Language.GetString("KnightDuelPanel.videotapeTxt");
    }
    

    public void Awake()
    {
        InitPanel();
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(changeBtn).onClick = onClick;
        UIEventListener.Get(onceBtn).onClick = onClick;
        UIEventListener.Get(boxBtn).onClick = onClick;
        UIEventListener.Get(good1Btn).onClick = onClick;
        UIEventListener.Get(good2Btn).onClick = onClick;

        memberObj.SetActive(false);

        upList = new List<Transform>();
        downList = new List<Transform>();
        line1List = new List<GameObject>();
        line2List = new List<GameObject>();
        line3List = new List<GameObject>();
        vsTxtList = new List<UILabel>();
        bo1List = new List<UISprite>();
        bo2List = new List<UISprite>();
        bo3List = new List<UISprite>();
        memberList = new Dictionary<int, Transform>();

        // One pass fills the eight name slots per half and the per-half line lists. Child names
        // join a prefix and the index, so downList gets KnightBtn21..KnightBtn28. For i = 6,
        // line2List gets downLine/line22 and bo1List gets downLine/bo2. Only i 1..4 add to
        // line3List and bo2List, which gives four entries each: upLine ...31 and ...32, then
        // downLine ...31 and ...32.
        for (int i = 1; i <= 8; i++)
        {
            if (i <= 4)
            {
                line3List.Add(i <= 2 ? base.transform.FindChild("bg/upLine/line3" + i).gameObject : base.transform.FindChild("bg/downLine/line3" + (i - 2)).gameObject);
                bo2List.Add(i <= 2 ? base.transform.FindChild("bg/upLine/bo2" + i).GetComponent<UISprite>() : base.transform.FindChild("bg/downLine/bo2" + (i - 2)).GetComponent<UISprite>());
            }
            upList.Add(base.transform.FindChild("bg/KnightBtn" + i));
            downList.Add(base.transform.FindChild("bg/KnightBtn2" + i));
            line2List.Add(i <= 4 ? base.transform.FindChild("bg/upLine/line2" + i).gameObject : base.transform.FindChild("bg/downLine/line2" + (i - 4)).gameObject);
            bo1List.Add(i <= 4 ? base.transform.FindChild("bg/upLine/bo" + i).GetComponent<UISprite>() : base.transform.FindChild("bg/downLine/bo" + (i - 4)).GetComponent<UISprite>());
        }

        // Sixteen first-round lines, two per first-round match. Index 2k is lit when match k's
        // left side wins and 2k+1 when the right side wins. Indices 8..15 come from
        // downLine/line1..8.
        for (int i = 1; i <= 16; i++)
        {
            line1List.Add(i <= 8 ? base.transform.FindChild("bg/upLine/line" + i).gameObject : base.transform.FindChild("bg/downLine/line" + (i - 8)).gameObject);
        }

        // show() uses vs1Txt..vs4Txt for the second-round matchups and vs5Txt and vs6Txt for the
        // third-round ones.
        for (int i = 1; i <= 6; i++)
        {
            vsTxtList.Add(base.transform.FindChild("bg/vs" + i + "Txt").GetComponent<UILabel>());
        }

        redPlay = base.transform.FindChild("bg/redPlay").GetComponent<UISprite>();

        leftTeam = base.transform.FindChild("bg/KnightBtn101");
        rightTeam = base.transform.FindChild("bg/KnightBtn102");

        // Two third-round replay buttons, one per half, both named bo31 under different parents.
        bo3List.Add(base.transform.FindChild("bg/upLine/bo31").GetComponent<UISprite>());
        bo3List.Add(base.transform.FindChild("bg/downLine/bo31").GetComponent<UISprite>());

        // Roster slots are keyed 1..15 to match the MemberInfo.pos values that showMembers looks
        // up. They are activated before Reposition so the grid lays out all of them.
        for (int i = 1; i <= 15; i++)
        {
            Transform obj = base.transform.FindChild("bg/Sprite/Grid/MemberBtn" + i);
            memberList.Add(i, obj);
            obj.gameObject.SetActive(true);
        }

        mGrid.Reposition();

        // The sign-up time and the reward multiplier setting values go as they are into localized
        // format strings.
        union_tournament_sign_time = (setting_info)Cache.SettingInfo["union_tournament_sign_time"];
        timeTxt.text=string.Format(Manager.Language.GetString("KnightDuelPanel.timeTxt"),union_tournament_sign_time.value);
        var reward = (setting_info) Cache.SettingInfo["union_tournament_multi"];
		rewardTxt.text=string.Format(Manager.Language.GetString("KnightDuelPanel.rewardTxt"),reward.value);

        // Until the first server reply arrives, every bracket name shows a placeholder at font
        // size 22, and the two final slots show a separate placeholder.
        for (int i = 0; i < upList.Count; i++)
        {
            UILabel txt = upList[i].FindChild("nameTxt").GetComponent<UILabel>();
           txt.text=Manager.Language.GetString("KnightDuelPanel.label");
           txt.fontSize = 22;
            txt = downList[i].FindChild("nameTxt").GetComponent<UILabel>();
            txt.text=Manager.Language.GetString("KnightDuelPanel.label");
            txt.fontSize = 22;
        }
        leftTeam.FindChild("nameTxt").GetComponent<UILabel>().text=Manager.Language.GetString("LandWarFirstPanel.shortTxt");
        rightTeam.FindChild("nameTxt").GetComponent<UILabel>().text=Manager.Language.GetString("LandWarFirstPanel.shortTxt");
    }


    /// <summary>
    /// One handler serves all six buttons, chosen by comparing the sender.
    /// </summary>
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (changeBtn == go)
        {
            // Only a union_pos of 3 or lower may change the lineup. The member panel is loaded
            // again on every permitted press, while the award panel below is created once and
            // reused.
            if (Data.role.union_pos <= 3)
            {
                changePanel = ToolKit.loadPrefab<KnightDuelMemberPanel>("panles/KnightDuelMemberPanel", base.transform);
                changePanel.gameObject.SetActive(true);
            }
            else
            {
                Tip.show(Manager.Language.GetString("KnightDuelPanel.Tip"));
            }
        }
        else if (closeBtn == go)
        {
            main.hideKnightDuelPanel();
            main.showKnightPanel();
        }
        else if (onceBtn == go)
        {
            Socket.Send(CMD.UnionRace_auto);
        }
        else if (boxBtn == go)
        {
            // The reward flag is cleared before the award panel opens, so roundLight stays off
            // when show() next tests reward == 1.
            Data.knightDuel.reward = 0;
            roundLight.SetActive(false);
            if (awardPanel == null)
            {
                awardPanel = ToolKit.loadPrefab<KnightDuelAwardPanel>("panles/KnightDuelAwardPanel", base.transform);
            }
            awardPanel.gameObject.SetActive(true);
        }
        else if (good1Btn == go)
        {
            // Approval is sent only while the button is not gray. onAgreeInfo grays both buttons,
            // so further presses send nothing until show() recolors them from agree.
            if (!good1Btn.GetComponent<UISprite>().isGray)
            {
                Socket.Send(CMD.UnionRace_agree);
            }
        }
        else if (good2Btn == go)
        {
            if (!good2Btn.GetComponent<UISprite>().isGray)
            {
                Socket.Send(CMD.UnionRace_agree);
            }
        }
    }

    /// <summary>
    /// Handlers are registered before the info request goes out so that onInfo catches the reply.
    /// OnDisable removes the same seven pairs and also stops the countdown invoke.
    /// </summary>
    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.UnionRace_getinfo, onInfo);
            Socket.addCallBack(CMD.UnionRace_getlist, onListInfo);
            Socket.addCallBack(CMD.UnionRace_auto, onAutoInfo);
            Socket.addCallBack(CMD.UnionRace_save, onSaveInfo);
            Socket.addCallBack(CMD.UnionRace_agree, onAgreeInfo);
            Socket.addCallBack(CMD.UnionRace_getrewardlist, onRewardListInfo);
            Socket.addCallBack(CMD.UnionRace_reward, onRewardInfo);
            Socket.Send(CMD.UnionRace_getinfo);
            Data.role.union_race = 0;
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.UnionRace_getinfo, onInfo);
            Socket.removeCallBack(CMD.UnionRace_getlist, onListInfo);
            Socket.removeCallBack(CMD.UnionRace_auto, onAutoInfo);
            Socket.removeCallBack(CMD.UnionRace_save, onSaveInfo);
            Socket.removeCallBack(CMD.UnionRace_agree, onAgreeInfo);
            Socket.removeCallBack(CMD.UnionRace_getrewardlist, onRewardListInfo);
            Socket.removeCallBack(CMD.UnionRace_reward, onRewardInfo);
        }
        CancelInvoke();
    }

    void onRewardInfo(LitJson.JsonData msg)
    { }

    void onRewardListInfo(LitJson.JsonData msg)
    { }

    void onAgreeInfo(LitJson.JsonData msg)
    {
        good1Btn.GetComponent<UISprite>().isGray = true;
        good2Btn.GetComponent<UISprite>().isGray = true;
    }

    /// <summary>
    /// A save reply refreshes the data, status text and roster but not the bracket; only onInfo
    /// redraws that, through show().
    /// </summary>
    void onSaveInfo(LitJson.JsonData msg)
    {
        Data.knightDuel.initData(msg["data"]);
        Data.knightDuel.initInfo();
        checkSelectState();
        showMembers();
    }

    /// <summary>
    /// Same refresh as onSaveInfo, with a tip shown first.
    /// </summary>
    void onAutoInfo(LitJson.JsonData msg)
    {
        Tip.show(Manager.Language.GetString("KnightDuelPanel.Tip2"));
        Data.knightDuel.initData(msg["data"]);
        Data.knightDuel.initInfo();
        checkSelectState();
        showMembers();
    }

    void onListInfo(LitJson.JsonData msg)
    { }

    /// <summary>
    /// Full refresh. initData and then initInfo run before any drawing, in the same order as in the
    /// other reply handlers, and then the roster and the bracket are drawn.
    /// </summary>
    void onInfo(LitJson.JsonData msg)
    {
        Data.knightDuel.initData(msg["data"]);
        Data.knightDuel.initInfo();
        showMembers();
        show();
    }

    /// <summary>
    /// Redraws the bracket from scratch. Everything is first hidden or grayed, and then each round
    /// list lights only what it describes, so lines from an earlier reply never remain.
    /// </summary>
    void show()
    {
        for (int i = 0; i < vsTxtList.Count; i++)
        {
            vsTxtList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < line1List.Count; i++)
        {
            line1List[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < line2List.Count; i++)
        {
            line2List[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < line3List.Count; i++)
        {
            line3List[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < bo1List.Count; i++)
        {
            bo1List[i].isGray = true;
        }

        for (int i = 0; i < bo2List.Count; i++)
        {
            bo2List[i].isGray = true;
        }

        for (int i = 0; i < bo3List.Count; i++)
        {
            bo3List[i].isGray = true;
        }

        redPlay.gameObject.SetActive(false);

        // First-round entry i fills two adjacent name slots. Entries 0..3 use upList[2i] and
        // upList[2i+1], and entries 4..7 use downList; for example, i = 5 writes downList[2] and
        // downList[3].
        if (Data.knightDuel.race1List.Count != 0)
        {
            for (int i = 0; i < Data.knightDuel.race1List.Count; i++)
            {
                if (i <= 3)
                {
                    showTeamUnit(Data.knightDuel.race1List[i], upList[i * 2], upList[i * 2 + 1]);
                }
                else
                {
                    showTeamUnit(Data.knightDuel.race1List[i], downList[(i - 4) * 2], downList[(i - 4) * 2 + 1]);
                }

                var info = Data.knightDuel.race1List[i];

                // The replay button is gray when the match has no combat id. Once the match is
                // done, win 0 lights line1List[2i] and any other value lights 2i+1. For example, i
                // = 5 with win 1 lights line1List[11], which is downLine/line3.
                bo1List[i].isGray = string.IsNullOrEmpty(info.combatid);
                if (info.done == 1)
                {
                    if (info.win == 0)
                    {
                        line1List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line1List[i * 2 + 1].SetActive(true);
                    }
                    // The combat id is stored as the GameObject name so the shared click handler
                    // can read it back from go.name when it requests the combat log.
                    bo1List[i].name = info.combatid;
                    IndexPanel.RegistUIButton(bo1List[i].gameObject, (go) =>
                    {
                        if (!go.GetComponent<UISprite>().isGray)
                        {
                            JsonData sendData = new JsonData();
                            sendData["id"] = go.name;
                            Socket.Send(CMD.Arena_combatlog, sendData);
                        }
                    });
                }
            }
        }

        if (Data.knightDuel.race2List.Count != 0)
        {
            // Second-round entries use the same scheme with line2List and bo2List, and write their
            // matchup into vsTxtList[i]. An empty side shows a placeholder through checkKong.
            for (int i = 0; i < Data.knightDuel.race2List.Count; i++)
            {
                var info = Data.knightDuel.race2List[i];

                bo2List[i].isGray = string.IsNullOrEmpty(info.combatid);
                if (info.done == 1)
                {
                    if (info.win == 0)
                    {
                        line2List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line2List[i * 2 + 1].SetActive(true);
                    }
                    bo2List[i].name = info.combatid;
                    IndexPanel.RegistUIButton(bo2List[i].gameObject, (go) =>
                    {
                        if (!go.GetComponent<UISprite>().isGray)
                        {
                            JsonData sendData = new JsonData();
                            sendData["id"] = go.name;
                            Socket.Send(CMD.Arena_combatlog, sendData);
                        }
                    });
                }

                vsTxtList[i].gameObject.SetActive(true);
                vsTxtList[i].text = checkKong(info.left) + "[ffff00] vs [-]" + checkKong(info.right);
            }
        }

        // Third-round entries use line3List, bo3List and the last two labels, vsTxtList[4 + i].
        if (Data.knightDuel.race3List.Count != 0)
        {
            for (int i = 0; i < Data.knightDuel.race3List.Count; i++)
            {
                var info = Data.knightDuel.race3List[i];

                bo3List[i].isGray = string.IsNullOrEmpty(info.combatid);
                if (info.done == 1)
                {
                    if (info.win == 0)
                    {
                        line3List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line3List[i * 2 + 1].SetActive(true);
                    }
                    bo3List[i].name = info.combatid;
                    IndexPanel.RegistUIButton(bo3List[i].gameObject, (go) =>
                    {
                        if (!go.GetComponent<UISprite>().isGray)
                        {
                            JsonData sendData = new JsonData();
                            sendData["id"] = go.name;
                            Socket.Send(CMD.Arena_combatlog, sendData);
                        }
                    });
                }

                vsTxtList[4 + i].gameObject.SetActive(true);
                vsTxtList[4 + i].text = checkKong(info.left) + "[ffff00] vs [-]" + checkKong(info.right);
            }
        }



        // The final's replay button is shown only when done is 1, and unlike the round buttons its
        // handler has no gray check. showTeamUnit gets rightTeam as its first unit, so info.left
        // is written to KnightBtn102 and info.right to KnightBtn101. Win sprites are set only once
        // done is 1.
        if (Data.knightDuel.race4List.Count != 0)
        {
            for (int i = 0; i < Data.knightDuel.race4List.Count; i++)
            {
                var info = Data.knightDuel.race4List[i];
                redPlay.gameObject.SetActive(info.done == 1);
                redPlay.name = info.combatid;
                IndexPanel.RegistUIButton(redPlay.gameObject, (go) =>
                {
                    JsonData sendData = new JsonData();
                    sendData["id"] = go.name;
                    Socket.Send(CMD.Arena_combatlog, sendData);
                });
                showTeamUnit(info, rightTeam, leftTeam, info.done == 1);
            }
        }

        checkSelectState();

        // roundLight follows the reward flag, which boxBtn clears.
        roundLight.SetActive(Data.knightDuel.reward == 1);

        // The countdown is drawn once right away, and in state 0 it is also redrawn every second
        // through InvokeRepeating by method name.
        showCdTime();

        if (Data.knightDuel.state == 0)
        {
            InvokeRepeating("showCdTime", 1, 1);
        }

        // The approval buttons depend on race5. good1Btn is shown when the final's win is 1 and
        // good2Btn when it is 0, and both are gray unless agree is 1. This reads race4List[0], so
        // a non-empty race5 expects at least one final entry.
        if (Data.knightDuel.race5.Length != 0)
        {
            good1Btn.SetActive(Data.knightDuel.race4List[0].win == 1);
            good2Btn.SetActive(Data.knightDuel.race4List[0].win == 0);
            good1Btn.GetComponent<UISprite>().isGray = Data.knightDuel.agree != 1;
            good2Btn.GetComponent<UISprite>().isGray = Data.knightDuel.agree != 1;
        }
        else
        {
            good1Btn.SetActive(false);
            good2Btn.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces a null or empty name with a localized placeholder.
    /// </summary>
    string checkKong(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            value = Manager.Language.GetString("KnightDuelPanel.value ");
        }
        return value;
    }

    /// <summary>
    /// Maps states 0, 1 and 2 to status text. In state 0 the text includes Data.knightDuel.last
    /// when that is non-empty. Any other state leaves the previous text unchanged.
    /// </summary>
    void checkSelectState()
    {
        if (Data.knightDuel.state == 0)
        {
            if (!string.IsNullOrEmpty(Data.knightDuel.last))
            {
                stateTxt.text = string.Format(Manager.Language.GetString("KnightDuelPanel.stateTxt"), Data.knightDuel.last);
            }
            else
            {
                stateTxt.text = Manager.Language.GetString("KnightDuelPanel.stateTxt2");
            }
        }
        else if (Data.knightDuel.state == 1)
        {
            stateTxt.text = Manager.Language.GetString("KnightDuelPanel.stateTxt3");
        }
        else if (Data.knightDuel.state == 2)
        {
            stateTxt.text = Manager.Language.GetString("KnightDuelPanel.stateTxt4");
        }
    }

    /// <summary>
    /// In state 0, shows the seconds left as next_time minus local_time, clamped at 0. For example,
    /// next_time 1000 and local_time 940 pass 60 to timeFormat. A next_time of 0 or less stops
    /// every invoke on this component and shows a fixed message. States 1 and 2 show fixed text
    /// without cancelling the repeat.
    /// </summary>
    void showCdTime()
    {
        if (Data.knightDuel.state == 0)
        {
            if (Data.knightDuel.next_time <= 0)
            {
                CancelInvoke();
                cdTxt.text = Manager.Language.GetString("KnightDuelPanel.cdTxt");
                return;
            }
            int timer = Data.knightDuel.next_time - Data.role.local_time;
            timer = timer < 0 ? 0 : timer;
            
            cdTxt.text = string.Format(Manager.Language.GetString("KnightDuelPanel.cdTxt2"), StringUtil.timeFormat(timer));
        }
        else if (Data.knightDuel.state == 1)
        {
            cdTxt.text = Manager.Language.GetString("KnightDuelPanel.cdTxt3");
        }
        else if (Data.knightDuel.state == 2)
        {
            cdTxt.text = Manager.Language.GetString("KnightDuelPanel.cdTxt4");
        }
    }

    /// <summary>
    /// Blanks all fifteen slots first so that removed members disappear, then draws each member in
    /// the slot keyed by its pos. A pos outside 1..15 makes the dictionary lookup throw
    /// KeyNotFoundException.
    /// </summary>
    public void showMembers()
    {
        foreach (var item in memberList)
        {
            showMember(null, item.Value);
        }

        for (int i = 0; i < Data.knightDuel.memberList.Count; i++)
        {
            var info = Data.knightDuel.memberList[i];
            showMember(info, memberList[info.pos]);
        }
    }

    /// <summary>
    /// Writes both sides of one match. The side flagged by self (1 for left, 2 for right) is
    /// colored green with an NGUI color tag and the other side white. An empty name shows a
    /// placeholder with no color. With showWin, win 0 marks unit1 as the winner and any other value
    /// marks unit2.
    /// </summary>
    void showTeamUnit(KnightDuelData.RaceInfo info, Transform unit1, Transform unit2, bool showWin = false)
    {
        UILabel txt1 = unit1.FindChild("nameTxt").GetComponent<UILabel>();
        UILabel txt2 = unit2.FindChild("nameTxt").GetComponent<UILabel>();
        string col1 = info.self == 1 ? "[00ff00]" : "[ffffff]";
        string col2 = info.self == 2 ? "[00ff00]" : "[ffffff]";
        txt1.text = string.IsNullOrEmpty(info.left) ? Manager.Language.GetString("LandWarFirstPanel.shortTxt") : col1 + info.left;
        txt2.text = string.IsNullOrEmpty(info.right) ? Manager.Language.GetString("LandWarFirstPanel.shortTxt") : col2 + info.right;
        if (showWin)
        {
            UISprite sp1 = unit1.FindChild("winSp").GetComponent<UISprite>();
            UISprite sp2 = unit2.FindChild("winSp").GetComponent<UISprite>();
            sp1.gameObject.SetActive(info.win == 0);
            sp2.gameObject.SetActive(!(info.win == 0));
        }
    }

    /// <summary>
    /// A null info draws an empty slot: the weapon icon is hidden and a placeholder name is shown.
    /// </summary>
    void showMember(KnightDuelData.MemberInfo info, Transform unit)
    {
        UILabel txt1 = unit.FindChild("nameTxt").GetComponent<UILabel>();
        UISprite weapon = unit.FindChild("majorSp").GetComponent<UISprite>();
        if (info == null)
        {
            weapon.gameObject.SetActive(false);
            txt1.text = Manager.Language.GetString("KnightDuelPanel.nameTxt");
        }
        else
        {
            weapon.gameObject.SetActive(true);
            txt1.text = HeroConstants.getHeroName(info.name,info.quality);
            weapon.spriteName = HeroConstants.getMajor(info.weapon_type);
        }
    }
}
