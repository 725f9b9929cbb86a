/*
 * Shows one world war battle report. Awake caches the child widgets, sets the localized static
 * text and sends every button click to one handler. show() copies the current report from
 * Data.worldWar.reDetail, builds one tab per combat round and displays the last round. showInfo()
 * fills the panel for a single round: the result and description text (chosen by report type,
 * grab, win, hold, durable and limited), the resource items, the win marks, the hero bars and the
 * experience lines. The play and share buttons send socket commands keyed by the report id. The
 * move button closes the linked panels and centres the world map on the report's coordinates. show
 * must run before play or move is used, because those branches read rd_info and combat_info.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
public class Wow3ReportResultPanel : BaseMonoBehaviour
{
    UILabel titleTxt;
    UILabel descTxt;
    UILabel resultTxt;
    GameObject cacuBtn;
    GameObject shareBtn;
    GameObject moveBtn;
    GameObject closeBtn;
    UISprite attackSp;
    UISprite defendSp;
    GameObject playBtn;

    UILabel cacuTxt;
    UILabel shareTxt;
    UILabel Label1Txt;
    UIGrid resGrid;
    /// <summary>
    /// Fixed pool of reward item slots named resItem1..resItemN under resGrid. showInfo fills them
    /// in order and hides the rest.
    /// </summary>
    List<Transform> resList;
    GameObject noResSign;
    Wow3ReportHero heroLeft;
    Wow3ReportHero heroRight;

    GameObject shareBg;
    UILabel shareBgTxt;
    UILabel shareTxt1;
    UILabel shareTxt2;
    UILabel shareTxt3;
    GameObject shareBtn1;
    GameObject shareBtn2;
    GameObject shareBtn3;

    Transform expGrid;
    /// <summary>
    /// Fixed pool of text slots named expTxt1..expTxtN under expGrid. They hold, in order, the
    /// exploit line, the alliance experience line and one line per hero.
    /// </summary>
    List<UILabel> expList;

    UIScrollView btnScrollView;
    UIGrid btnGrid;
    UIToggle tabBtn;
    /// <summary>
    /// Toggles of the round tabs built by the latest show() call. Index 0 is the tab for the last
    /// round.
    /// </summary>
    List<UIToggle> tabList;

    /// <summary>
    /// Copy of Data.worldWar.reDetail taken in show(). Later tab clicks and the move button use
    /// this copy, even if the shared data changes.
    /// </summary>
    WorldWarData.ReportDetail rd_info;
    /// <summary>
    /// Round currently displayed, set by showInfo. The play button reads its combat id and
    /// participant ids.
    /// </summary>
    WorldWarData.ReportDetailList combat_info;

    /// <summary>
    /// Assigned from outside. The share branches write shareId on it without a null check, so it
    /// must be set before any share button is pressed.
    /// </summary>
    public Wow3ReportPanel reportPanel;
    /// <summary>
    /// Optional. It is hidden only when non-null, by the move button.
    /// </summary>
    public Wow3ChatPanel chatPanel;


    void Awake()
    {
        // Must run first, because it assigns expGrid and resGrid, which the loops below read.
        InitPanel();
        expList = new List<UILabel>();
        // Looks children up by the names expTxt1, expTxt2 and so on, one per child. A gap in the
        // numbering gives a null lookup and stops Awake.
        for (int i = 1; i <= expGrid.childCount; i++)
        {
            UILabel l = expGrid.FindChild("expTxt" + i).GetComponent<UILabel>();
            expList.Add(l);
        }

        resList = new List<Transform>();

        // All reward slots start hidden. Only showInfo activates the ones it fills.
        for (int i = 1; i <= resGrid.transform.childCount; i++)
        {
            Transform go = resGrid.transform.FindChild("resItem" + i);
            resList.Add(go);
            go.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Resolves every widget by its fixed child path under this transform. Any renamed or moved
    /// child makes its lookup return null and fails the GetComponent or gameObject access that
    /// follows.
    /// </summary>
    void InitPanel()
    {
        titleTxt = transform.FindChild("BG-/titleTxt").GetComponent<UILabel>();
        descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
        resultTxt = transform.FindChild("resultTxt").GetComponent<UILabel>();
        cacuBtn = transform.FindChild("cacuBtn").gameObject;
        shareBtn = transform.FindChild("shareBtn").gameObject;
        moveBtn = transform.FindChild("moveBtn").gameObject;
        closeBtn = transform.FindChild("closeBtn").gameObject;
        attackSp = transform.FindChild("attackSp").GetComponent<UISprite>();
        defendSp = transform.FindChild("defendSp").GetComponent<UISprite>();
        playBtn = transform.FindChild("playBtn").gameObject;
        cacuTxt = transform.FindChild("cacuBtn/cacuTxt").GetComponent<UILabel>();
        shareTxt = transform.FindChild("shareBtn/shareTxt").GetComponent<UILabel>();
        Label1Txt = transform.FindChild("BG-/Label1Txt").GetComponent<UILabel>();
        resGrid = transform.FindChild("resGrid").GetComponent<UIGrid>();
        noResSign = transform.FindChild("noResSign").gameObject;
        heroLeft = transform.FindChild("heroLeft").GetComponent<Wow3ReportHero>();
        heroRight = transform.FindChild("heroRight").GetComponent<Wow3ReportHero>();

        expGrid = transform.FindChild("Grid").transform;
        btnScrollView = transform.FindChild("btnScrollView").GetComponent<UIScrollView>();
        btnGrid = transform.FindChild("btnScrollView/btnGrid").GetComponent<UIGrid>();
        tabBtn = transform.FindChild("btnScrollView/tabBtn").GetComponent<UIToggle>();

        shareBg = transform.FindChild("shareBg").gameObject;
        shareBgTxt = transform.FindChild("shareBg/shareBgTxt").GetComponent<UILabel>();
        shareTxt1 = transform.FindChild("shareBg/shareBtn1/shareTxt1").GetComponent<UILabel>();
        shareTxt2 = transform.FindChild("shareBg/shareBtn2/shareTxt2").GetComponent<UILabel>();
        shareTxt3 = transform.FindChild("shareBg/shareBtn3/shareTxt3").GetComponent<UILabel>();
        shareBtn1 = transform.FindChild("shareBg/shareBtn1").gameObject;
        shareBtn2 = transform.FindChild("shareBg/shareBtn2").gameObject;
        shareBtn3 = transform.FindChild("shareBg/shareBtn3").gameObject;

        //BG
        titleTxt.text = Manager.Language.GetString("Wow3ReportResultPanel.titleTxt");
        Label1Txt.text = Manager.Language.GetString("Wow3ReportResultPanel.Label1Txt");  
        noResSign.GetComponent<UILabel>().text = Manager.Language.GetString("Wow3ReportResultPanel.noResSign");
        shareTxt.text = Manager.Language.GetString("Wow3ReportResultPanel.shareTxt");

        shareBgTxt.text = Manager.Language.GetString("Wow3ReportResultPanel.shareBgTxt");
        shareTxt1.text = Manager.Language.GetString("Wow3ReportResultPanel.shareTxt1");
        shareTxt2.text = Manager.Language.GetString("Wow3ReportResultPanel.shareTxt2");
        shareTxt3.text = Manager.Language.GetString("Wow3ReportResultPanel.shareTxt3");


        // All eight buttons share onMouseClick, which tells them apart by comparing the sender
        // with the cached objects.
        UIEventListener.Get(cacuBtn).onClick = onMouseClick;
        UIEventListener.Get(shareBtn).onClick = onMouseClick;
        UIEventListener.Get(playBtn).onClick = onMouseClick;
        UIEventListener.Get(closeBtn).onClick = onMouseClick;

        UIEventListener.Get(shareBtn1).onClick = onMouseClick;
        UIEventListener.Get(shareBtn2).onClick = onMouseClick;
        UIEventListener.Get(shareBtn3).onClick = onMouseClick;

        UIEventListener.Get(moveBtn).onClick = onMouseClick;


    }

    /// <summary>
    /// Plays the click sound first, then runs exactly one branch picked by sender identity. Senders
    /// that match no cached button do nothing further.
    /// </summary>
    void onMouseClick(GameObject go)
    {

        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == cacuBtn)
        {
            // The calculate button only logs itself and triggers no other action.
            Debug.Log(cacuBtn);
        }
        else if (go == shareBtn)
        {
            // Toggles the three share options. show() closes them again each time the panel opens.
            shareBg.SetActive(!shareBg.activeSelf);
        }
        else if (go == playBtn)
        {
            // Requests a replay of the displayed round. combat_info must have been set by
            // showInfo.
            JsonData jd = new JsonData();
            jd["id"] = Data.worldWar.reDetail.id;

            jd["combatid"] = combat_info.combat_id;
            // from is 0 when the player is the round's attacker or defender, and 1 otherwise.
            jd["from"] = (combat_info.attack.id == Data.role.uid || combat_info.defend.id == Data.role.uid) ? 0 : 1;
            Socket.Send(CMD.WorldWar_replyCombat, jd, null);
        }
        else if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == shareBtn1)
        {
            // The share choice is recorded on reportPanel before the request is sent. All three
            // options send the same command with the same report id.
            reportPanel.shareId = 1;
            JsonData jd = new JsonData();
            jd["id"] = Data.worldWar.reDetail.id;
            Socket.Send(CMD.WorldWar_shareReport, jd, null);
        }
        else if (go == shareBtn2)
        {
            reportPanel.shareId = 2;
            JsonData jd = new JsonData();
            jd["id"] = Data.worldWar.reDetail.id;
            Socket.Send(CMD.WorldWar_shareReport, jd, null);
        }
        else if (go == shareBtn3)
        {
            // shareId is set to 3 even when the alliance check below blocks the request, so the
            // value stays on reportPanel.
            reportPanel.shareId = 3;
            // This option needs an alliance. With a null or empty alliance_id a localized tip is
            // shown and nothing is sent.
            if (string.IsNullOrEmpty(Data.worldWar.alliance_id))
            {
                Tip.show(Manager.Language.GetString("Wow3ReportResultPanel.tip"), 20);
                return;
            }
            JsonData jd = new JsonData();
            jd["id"] = Data.worldWar.reDetail.id;
            Socket.Send(CMD.WorldWar_shareReport, jd, null);
        }
        else if (go == moveBtn)
        {
            // Hides this panel and the linked panels first, then moves the world view to the
            // report's tile and opens the world war panel.
            gameObject.SetActive(false);
            if (reportPanel != null)
            {
                reportPanel.gameObject.SetActive(false);
            }
            if (chatPanel != null)
            {
                chatPanel.gameObject.SetActive(false);
            }

            BaseMonoBehaviour.main.showWorldWarPos(rd_info.x, rd_info.y);
            BaseMonoBehaviour.main.showWorldWarPanel();
        }
    }

    /// <summary>
    /// Builds the round tabs for the current report and displays the final round. It assumes
    /// rd_info.count is at least 1 and that detailList has at least count entries; otherwise
    /// tabList[0] or the detailList index fails.
    /// </summary>
    public void show()
    {
        rd_info = Data.worldWar.reDetail;
        gameObject.SetActive(true);
        shareBg.SetActive(false);

        tabList = new List<UIToggle>();

        // Clears the tabs left by an earlier show() call before building new ones.
        TransformUtils.removeAllChilds(btnGrid.gameObject, false);
        // Counts down, so the first tab created (index 0 in tabList) is for the last round. For
        // count 3 the tabs are tabBtn3, tabBtn2 and tabBtn1.
        for (int i = rd_info.count; i > 0; i--)
        {
            // Clones the hidden template tabBtn into the grid. The zero position is only
            // temporary, because btnGrid.Reposition lays the tabs out below.
            GameObject go = NGUITools.AddChild(btnGrid.gameObject, tabBtn.gameObject);
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            // The round number is encoded in the name, which the click handler parses back.
            go.name = string.Format("tabBtn{0}", i);

            UILabel name = go.transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
            UILabel nameH = go.transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();

            name.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.tabTxt"), i);
            nameH.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.tabTxt"), i);

            // The closure reads rd_info when clicked, not when built, so it always refers to the
            // report from the latest show().
            UIEventListener.Get(go).onClick = delegate(GameObject go2)
            {
                // "tabBtn" has six characters, so Substring(6) of "tabBtn3" gives 3, and the
                // handler shows detailList[2].
                int index = System.Convert.ToInt32(go2.name.Substring(6));
                showInfo(rd_info.detailList[index - 1]);
            };
            tabList.Add(go.GetComponent<UIToggle>());
        }
        // Scrolls back to the start and lays out the new tabs before the first tab is selected.
        btnScrollView.ResetPosition();
        btnGrid.Reposition();
        // Selects the tab for round count, which matches the round shown on the next line.
        tabList[0].value = true;

        showInfo(rd_info.detailList[rd_info.count - 1]);

    }

    /// <summary>
    /// Fills the panel for one round. The result text depends on rd_info.type, and the final
    /// round's text also depends on report-level outcome flags.
    /// </summary>
    public void showInfo(WorldWarData.ReportDetailList info)
    {
        combat_info = info;
        // Requires expList to have more slots than info.expList has entries. Every slot is hidden
        // again further down before any is shown.
        expList[info.expList.Count].gameObject.SetActive(false);
        // descTxt is rebuilt from the localized template on every call. Because of this, the
        // outcome sentences appended with += below do not pile up when the player switches tabs.
        descTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.descTxt"),rd_info.x,rd_info.y,HeroConstants.getHeroName(info.attack.name,info.attack.quality));
        // Replay is only possible when the round carries a combat id.
        playBtn.GetComponent<UIButton>().isEnabled = !string.IsNullOrEmpty(info.combat_id);

        // Types 2 and 3 describe an alliance building, looked up in the cache by rd_info.tileid.
        if (rd_info.type == 2 ||rd_info.type == 3)
        {
            wow_alliance_building_info abInfo = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[rd_info.tileid];
            // Rounds before the last get only an intermediate line. The outcome flags are applied
            // only to the final round.
            if (info != rd_info.detailList[rd_info.count - 1])
            {
                if (rd_info.type == 2)
                {
                    resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.3"), abInfo.name, abInfo.level);
                }
                else if (rd_info.type == 3)
                {
                    resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.3.2"), abInfo.name, abInfo.level);
                }
            }
            else
            {
                if (rd_info.type == 2)
                {
                    // The outcome here uses the report-level rd_info.win, while the marks further
                    // down use the round's own info.win.
                    if (rd_info.win != 0)//失败
                    {
                        resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.5"));
                    }
                    else
                    {
                        // After a win, at most one of these three cases applies: hold 0 with
                        // durability left (the durability is added to the text), hold 0 with zero
                        // durability and limited 1, or hold 1. In any other combination resultTxt
                        // keeps the text from the previous showInfo call.
                        if (rd_info.hold == 0 && rd_info.durable != 0)
                        {
                            descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.11"), abInfo.name, abInfo.level, rd_info.durable);
                            resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.2"), abInfo.name, abInfo.level);
                        }
                        else if (rd_info.hold == 0 && rd_info.durable == 0 && rd_info.limited == 1)
                        {
                            descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.12"), abInfo.name, abInfo.level);
                            resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.2"), abInfo.name, abInfo.level);
                        }
                        else if (rd_info.hold == 1)
                        {
                            descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.13"), abInfo.name, abInfo.level);
                            resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.1"), abInfo.name, abInfo.level);
                        }
                    }
                    
                }
                else if (rd_info.type == 3)
                {
                    // For type 3, grab selects the wording. With grab 1 the defender hero's name
                    // is also passed to the strings. A grab value other than 0 or 1 leaves
                    // resultTxt unchanged.
                    if (rd_info.grab == 0)
                    {
                        if (rd_info.win != 0)//失败
                        {
                            resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.5"));
                        }
                        else
                        {
                            if (rd_info.hold == 0 && rd_info.durable != 0)
                            {
                                descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.14"), abInfo.name, abInfo.level, rd_info.durable);
                                resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.18"), abInfo.name, abInfo.level);
                            }
                            else if (rd_info.hold == 0 && rd_info.durable == 0 && rd_info.limited == 1)
                            {
                                descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.15"), abInfo.name, abInfo.level);
                                resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.18"), abInfo.name, abInfo.level);
                            }
                            else if (rd_info.hold == 1)
                            {
                                descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.16"), abInfo.name, abInfo.level);
                                resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.17"), abInfo.name, abInfo.level);
                            }
                        }
                    }
                    else if (rd_info.grab == 1)
                    {
                        if (rd_info.win != 0)//失败
                        {
                            resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.5"));
                        }
                        else
                        {
                            if (rd_info.hold == 0 && rd_info.durable != 0)
                            {
                                descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.19"),
                                HeroConstants.getHeroName(info.defend.name, info.defend.quality), abInfo.name, abInfo.level, rd_info.durable);
                                resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.23"),
                                HeroConstants.getHeroName(info.defend.name, info.defend.quality), abInfo.name, abInfo.level);
                            }
                            else if (rd_info.hold == 0 && rd_info.durable == 0 && rd_info.limited == 1)
                            {
                                descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.20"),
                                HeroConstants.getHeroName(info.defend.name, info.defend.quality), abInfo.name, abInfo.level);
                                resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.23"),
                                HeroConstants.getHeroName(info.defend.name, info.defend.quality), abInfo.name, abInfo.level);
                            }
                            else if (rd_info.hold == 1)
                            {
                                descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.21"),
                                HeroConstants.getHeroName(info.defend.name, info.defend.quality), abInfo.name, abInfo.level);
                                resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.22"),
                                HeroConstants.getHeroName(info.defend.name, info.defend.quality), abInfo.name, abInfo.level);
                            }
                        }
                    }
                }
            }
            
        }
        else if (rd_info.type == 5 || rd_info.type == 6)
        {
            if (info != rd_info.detailList[rd_info.count - 1])
            {
                resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.24"), HeroConstants.getHeroName(info.defend.name, info.defend.quality),rd_info.x,rd_info.y);
            }
            else
            {
                if (rd_info.win != 0)//失败
                {
                    resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.5"), HeroConstants.getHeroName(info.defend.name, info.defend.quality), rd_info.x, rd_info.y);
                }
                else
                {
                    if (rd_info.hold == 0 && rd_info.durable != 0)
                    {
                        descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.26"), HeroConstants.getHeroName(info.defend.name, info.defend.quality), rd_info.durable);
                        resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.25"), HeroConstants.getHeroName(info.defend.name, info.defend.quality), rd_info.x, rd_info.y);
                    }
                    else if (rd_info.hold == 0 && rd_info.durable == 0 && rd_info.limited == 1)
                    {
                        descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.27"), HeroConstants.getHeroName(info.defend.name, info.defend.quality));
                        resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.25"), HeroConstants.getHeroName(info.defend.name, info.defend.quality), rd_info.x, rd_info.y);
                    }
                    else if (rd_info.hold == 1)
                    {
                        descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.28"), HeroConstants.getHeroName(info.defend.name, info.defend.quality));
                        resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.29"), HeroConstants.getHeroName(info.defend.name, info.defend.quality), rd_info.x, rd_info.y);
                    }
                }
            }

                
        }
        else if (rd_info.type == 4 || rd_info.type == 12)
        {
            if (info != rd_info.detailList[rd_info.count - 1])
            {
                resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.32"));
            }
            else
            {
                if (rd_info.win != 0)//失败
                {
                    resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.30"), HeroConstants.getHeroName(info.defend.name, info.defend.quality));
                }
                else
                {
                    resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.31"), HeroConstants.getHeroName(info.defend.name, info.defend.quality));
                }
            }
            
        }
        else
        {
            wow_personal_building_info buildInfo = (wow_personal_building_info)Cache.WowPersonalBuildingInfoList[rd_info.tileid];
            // With grab 0, hold is tested before win. So hold 1 shows resultTxt.1 whatever the win
            // value, and the limited wording is used only when win is 0.
            if (rd_info.grab == 0)
            {
                if (info != rd_info.detailList[rd_info.count - 1])
                {
                    resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.3"), buildInfo.name, buildInfo.level);
                }
                else
                {
                    if (rd_info.hold == 1)
                    {
                        resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.1"), buildInfo.name, buildInfo.level);
                    }
                    else if (rd_info.limited == 1 && rd_info.win == 0)
                    {
                        // Puts a fixed sentence before the localized text when the tile was won
                        // but limited is set.
                        resultTxt.text = "击败防守者但土地已达到上限," + string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.2"), buildInfo.name, buildInfo.level);
                    }  
                    else
                    {
                        resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.2"), buildInfo.name, buildInfo.level);
                    }
                }
                    
            }
            else if (rd_info.grab == 1)
            {
                // With grab 1 the code follows the same win, hold, durable and limited decision as
                // the alliance branches, but with personal-building strings and the defender's
                // name.
                if (info != rd_info.detailList[rd_info.count - 1])
                {
                    resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.4"), HeroConstants.getHeroName(info.defend.name, info.defend.quality),rd_info.x,rd_info.y);
                }
                else
                {
                    if (rd_info.win != 0)//失败
                    {
                        resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.5"), HeroConstants.getHeroName(info.defend.name, info.defend.quality), rd_info.x, rd_info.y);
                    }
                    else
                    {
                        if (rd_info.hold == 0 && rd_info.durable != 0)
                        {
                            descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.7"), HeroConstants.getHeroName(info.defend.name, info.defend.quality), rd_info.durable);
                            resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.6"), HeroConstants.getHeroName(info.defend.name, info.defend.quality), rd_info.x, rd_info.y);
                        }
                        else if (rd_info.hold == 0 && rd_info.durable == 0 && rd_info.limited == 1)
                        {
                            descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.8"), HeroConstants.getHeroName(info.defend.name, info.defend.quality));
                            resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.6"), HeroConstants.getHeroName(info.defend.name, info.defend.quality), rd_info.x, rd_info.y);
                        }
                        else if (rd_info.hold == 1)
                        {
                            descTxt.text += string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.9"), HeroConstants.getHeroName(info.defend.name, info.defend.quality));
                            resultTxt.text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.resultTxt.10"), HeroConstants.getHeroName(info.defend.name, info.defend.quality), rd_info.x, rd_info.y);
                        }
                    }
                }
                    
            }
        }
        
        // The round's res string is parsed into items. Every slot is hidden first, so items left
        // from a previously shown round do not remain.
        List<ItemInfo> reslist = ResInfo.str2itemList(info.res);
        for (int i = 0; i < resList.Count; i++)
        {
            resList[i].gameObject.SetActive(false);
        }
        // The "no rewards" sign is shown exactly when the parsed list is empty.
        noResSign.SetActive(reslist.Count == 0);
        if (reslist.Count != 0)
        {
            // The number of items must not exceed the number of slots in resList. The item sysid
            // is used both as the sprite name and as the suffix of its "Resource." language key.
            for (int i = 0; i < reslist.Count; i++)
            {
                ItemInfo item = reslist[i];
                UISprite icon = resList[i].GetComponent<UISprite>();
                UILabel label = resList[i].Find("resTxt").GetComponent<UILabel>();
                icon.spriteName = item.sysid;
                label.text = string.Format("{0}  {1}", Manager.Language.GetString("Resource." + item.sysid), StringUtil.formatCount(item.num));
                resList[i].gameObject.SetActive(true);
            }
            resGrid.Reposition();
        }

        // Both highlights are cleared before the switch, so only the winner's mark lights up.
        attackSp.transform.Find("light").gameObject.SetActive(false);
        defendSp.transform.Find("light").gameObject.SetActive(false);
        // 0 marks the attacker as winner, 1 marks the defender, and 2 sets both to tied with no
        // light. Any other value leaves the sprite names from the previous call.
        switch (info.win)
        {
            case 0://胜
                attackSp.spriteName = "winmark";
                defendSp.spriteName = "losemark";
                attackSp.transform.FindChild("light").gameObject.SetActive(true);
                break;
            case 1://败
                attackSp.spriteName = "losemark";
                defendSp.spriteName = "winmark";
                defendSp.transform.FindChild("light").gameObject.SetActive(true);
                break;
            case 2://平
                attackSp.spriteName = "tied";
                defendSp.spriteName = "tied";
                break;
        }
        // Both bars are reset to red, then the side whose id matches the player's uid is turned
        // green. The attacker is checked first.
        heroLeft.progressSp.spriteName = "red bar";
        heroRight.progressSp.spriteName = "red bar";
        if (info.attack.id == Data.role.uid)
        {
            heroLeft.progressSp.spriteName = "green bar";
        }
        else if (info.defend.id == Data.role.uid)
        {
            heroRight.progressSp.spriteName = "green bar";
        }

        heroLeft.show(info.attack);
        heroRight.show(info.defend);
        // index counts the slots already used by the exploit and alliance lines, so the hero lines
        // start after them.
        int index = 0;
        for (int i = 0; i < expList.Count; i++)
        {
            expList[i].gameObject.SetActive(false);
        }

        // Example: exploit 5, alliance_exp 0 and two hero entries fill slot 0 with exploit and
        // slots 1 and 2 with heroes. This needs at least three slots.
        if (info.exploit > 0)
        {
            expList[0].gameObject.SetActive(true);
            expList[0].text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.expTxt.4"),info.exploit);
            index++;
        }
        if (info.alliance_exp > 0)
        {
            expList[index].gameObject.SetActive(true);
            expList[index].text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.expTxt.3"),info.alliance_exp);
            index++;
        }

        
        for (int i = 0; i < info.expList.Count; i++)
        {
            expList[i + index].gameObject.SetActive(true);
            WorldWarData.ReportExp expInfo = info.expList[i];
            hero_info heroInfo = HeroConstants.getHeroInfo(expInfo.sysid);
            // Each hero line shows the round's shared info.exp rather than a per-hero value. The
            // level-up suffix with the new level is appended only when levelup is nonzero.
            expList[i + index].text = string.Format(Manager.Language.GetString("Wow3ReportResultPanel.expTxt.1"), HeroConstants.getHeroName(heroInfo.name, heroInfo.appraise), info.exp
                ) + (expInfo.levelup != 0 ? string.Format(Manager.Language.GetString("Wow3ReportResultPanel.expTxt.2"), expInfo.level) : string.Empty);
        }


    }
}
