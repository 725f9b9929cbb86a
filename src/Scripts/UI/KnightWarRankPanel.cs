/*
 * Drives a ranking window with five tabs: three area tabs, an emperor tab and a player tab. A tab
 * click sends a request over Socket. The matching callback, added in OnEnable and removed in
 * OnDisable, stores the reply in Data.kingwar, and a Show method then redraws the shared scroll
 * view and labels from that stored data. The draw methods set currentAreaID and hasApply, which
 * the reward button and the reward panel read later. Red-dot tip signs come from bits 4 to 7 of
 * Data.role.kingwar, one bit for each area tab and one for the emperor tab.
 */
using System;
using UnityEngine;
using LitJson;

public class KnightWarRankPanel : BaseMonoBehaviour
{
    public UILabel starnumTxt;
    public UILabel knightsTxt;
    public UILabel myrankmsgTxt;
    public UILabel emperorRankTxt;
    public UILabel describeTxt;
    public UILabel roleDesTxt;
    public UILabel roleRankTxt;
    public UILabel occupyTxt;
    public UILabel getAwardTimeTxt;
    public UIButton btnClose;
    public UIButton btnEmperorLog;
    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public GameObject btnEmperor;
    public GameObject btnPlayer;
    public GameObject currentGo;
    public GameObject areaGo;
    public GameObject roleGo;
    public GameObject rankStateGo;
    public TipSign tipNum;
    public TipSign tipNum1;
    public TipSign tipNum2;
    public TipSign tipNum3;
    public TipSign tipNum4;
    public TipSign tipNum5;
    public UIButton occupyBtn;
    public KnightWarAreaRankScrollView scrollView;
    public KnightWarDetailScrollView detailScrollView;
    public GameObject RankingOccupationPanel;
    public GameObject areaRewardPanel;

    /// <summary>
    /// Area shown last: the areaid from the latest area reply, or -1 once the emperor list has been
    /// drawn. OccupyAward branches on this value.
    /// </summary>
    private int currentAreaID;
    /// <summary>
    /// Tab that is currently selected. Its collider is turned back on when another tab is picked.
    /// </summary>
    private UIToggle lastCheckToggle;
    /// <summary>
    /// True when the latest area reply named a union (non-empty union_name). It is passed to the
    /// reward panel for both area and emperor rewards.
    /// </summary>
    private bool hasApply;
    private UILabel titleTxt;
    private UILabel Label1;
    private UILabel Label11;
    private UILabel Label2;
    private UILabel Label22;
    private UILabel Label3;
    private UILabel Label33;
    private UILabel Label4;
    private UILabel Label44;
    private UILabel Label5;
    private UILabel Label55;
    private UILabel currentTxt;
    private UILabel rankState1;
    private UILabel rule;
    private UILabel showRewad;
    /// <summary>
    /// Lets ShowRankList draw the per-tab tip signs only for the first area reply this object
    /// receives. It is set to false there and nothing sets it back to true.
    /// </summary>
    private bool isInit = true;

    /// <summary>
    /// Looks up child labels by fixed hierarchy paths, fills them with localized text and wires the
    /// click handlers. If a path does not match, FindChild returns null and the GetComponent call
    /// on it throws.
    /// </summary>
    private void Awake()
    {
        titleTxt = transform.FindChild("BG/titleTxt").GetComponent<UILabel>();
        currentTxt = transform.FindChild("AreaGo/currentTxt").GetComponent<UILabel>();
        rankState1 = transform.FindChild("rankState").GetComponent<UILabel>();
        rule = transform.FindChild("RoleGo/rule").GetComponent<UILabel>();
        // Each tab has a gray label and a highlight label. Both get the same key, so the text
        // stays the same whichever state the toggle shows.
        Label1 = transform.FindChild("btnGrid/tabBtn1/Animation/gray/Label").GetComponent<UILabel>();
        Label11 = transform.FindChild("btnGrid/tabBtn1/Animation/highLight/Label").GetComponent<UILabel>();
        Label2 = transform.FindChild("btnGrid/tabBtn2/Animation/gray/Label").GetComponent<UILabel>();
        Label22 = transform.FindChild("btnGrid/tabBtn2/Animation/highLight/Label").GetComponent<UILabel>();
        Label3 = transform.FindChild("btnGrid/tabBtn3/Animation/gray/Label").GetComponent<UILabel>();
        Label33 = transform.FindChild("btnGrid/tabBtn3/Animation/highLight/Label").GetComponent<UILabel>();
        Label4 = transform.FindChild("btnGrid/tabBtn4/Animation/gray/Label").GetComponent<UILabel>();
        Label44 = transform.FindChild("btnGrid/tabBtn4/Animation/highLight/Label").GetComponent<UILabel>();
        Label5 = transform.FindChild("btnGrid/tabBtn5/Animation/gray/Label").GetComponent<UILabel>();
        Label55 = transform.FindChild("btnGrid/tabBtn5/Animation/highLight/Label").GetComponent<UILabel>();
        showRewad = occupyBtn.transform.FindChild("showRewad").GetComponent<UILabel>();

        titleTxt.text = Manager.Language.GetString("KnightWarRankPanel.titleTxt", "");
        currentTxt.text = Manager.Language.GetString("KnightWarRankPanel.currentTxt", "");
        rankState1.text = Manager.Language.GetString("KnightWarRankPanel.rankState1", "");
        rule.text = Manager.Language.GetString("KnightWarRankPanel.rule", "");
        Label1.text = Manager.Language.GetString("KnightWarRankPanel.Label1", "");
        Label11.text = Manager.Language.GetString("KnightWarRankPanel.Label1", "");
        Label2.text = Manager.Language.GetString("KnightWarRankPanel.Label2", "");
        Label22.text = Manager.Language.GetString("KnightWarRankPanel.Label2", "");
        Label3.text = Manager.Language.GetString("KnightWarRankPanel.Label3", "");
        Label33.text = Manager.Language.GetString("KnightWarRankPanel.Label3", "");
        Label4.text = Manager.Language.GetString("KnightWarRankPanel.Label4", "");
        Label44.text = Manager.Language.GetString("KnightWarRankPanel.Label4", "");
        Label5.text = Manager.Language.GetString("KnightWarRankPanel.Label5", "");
        Label55.text = Manager.Language.GetString("KnightWarRankPanel.Label5", "");
        showRewad.text = Manager.Language.GetString("KnightWarRankPanel.showRewad", "");

        UIEventListener.Get(btn1).onClick = OnbtnSelect;
        // The area tabs are renamed to their area id so OnbtnSelect can parse the name straight
        // into GetAreaRank. btnEmperor and btnPlayer keep their names because they are matched by
        // reference.
        btn1.name = "1";
        UIEventListener.Get(btn2).onClick = OnbtnSelect;
        btn2.name = "2";
        UIEventListener.Get(btn3).onClick = OnbtnSelect;
        btn3.name = "3";
        UIEventListener.Get(btnEmperor).onClick = OnbtnSelect;
        UIEventListener.Get(btnPlayer).onClick = OnbtnSelect;
        UIEventListener.Get(occupyBtn.gameObject).onClick = OccupyAward;
        UIEventListener.Get(btnClose.gameObject).onClick = ClosePanel;
        UIEventListener.Get(btnEmperorLog.gameObject).onClick = OnBtnEmperorLog;
    }

    private void ClosePanel(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        main.hideKnightWarPanel();
        main.showIndexPanel();
    }

    private void OnbtnSelect(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The previous tab's collider is restored first, and the chosen tab's collider is then
        // disabled, so a selected tab can't be clicked again until another one is picked.
        if (lastCheckToggle != null)
        {
            lastCheckToggle.GetComponent<BoxCollider>().enabled = true;
        }
        lastCheckToggle = go.GetComponent<UIToggle>();
        go.GetComponent<BoxCollider>().enabled = false;

        if (go == btn1 || go == btn2 || go == btn3)
        {
            if (go == btn1)
            {
                tipNum1.hide();
            }
            else if (go == btn2)
            {
                tipNum2.hide();
            }
            else if (go == btn3)
            {
                tipNum3.hide();
            }
            // Parses the name set in Awake. For example, btn2 is named "2", so clicking it
            // requests area 2.
            GetAreaRank(int.Parse(go.name));
        }
        else if (go == btnEmperor)
        {
            tipNum4.hide();
            // Sent with no parameters. The reply is handled by OnGetemperorRanks.
            Socket.Send(CMD.KingWar_emperorRank, null, null);
        }
        else if (go == btnPlayer)
        {
            // The player tab has no tip sign to hide.
            Socket.Send(CMD.KingWar_roleRank, null, null);
        }
    }

    private void OnBtnEmperorLog(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        Socket.Send(CMD.KingWar_emperorLogs, null, null);
    }

    /// <summary>
    /// Sends {"areaid": n}. The reply reaches OnGetAreaRank, which redraws the list and updates
    /// currentAreaID.
    /// </summary>
    private void GetAreaRank(int areaid)
    {
        JsonData param = new JsonData();
        param["areaid"] = areaid;
        Socket.Send(CMD.KingWar_areaRank, param, null);
    }

    /// <summary>
    /// Puts the tabs in the start state that OnEnable expects. Area 1 is selected and its collider
    /// disabled, and every other tab is clickable, matching the area 1 request that OnEnable sends.
    /// </summary>
    private void ResetToggles()
    {
        btn1.GetComponent<UIToggle>().value = true;
        btn1.GetComponent<BoxCollider>().enabled = false;
        btn2.GetComponent<UIToggle>().value = false;
        btn2.GetComponent<BoxCollider>().enabled = true;
        btn3.GetComponent<UIToggle>().value = false;
        btn3.GetComponent<BoxCollider>().enabled = true;
        btnEmperor.GetComponent<UIToggle>().value = false;
        btnEmperor.GetComponent<BoxCollider>().enabled = true;
        btnPlayer.GetComponent<UIToggle>().value = false;
        btnPlayer.GetComponent<BoxCollider>().enabled = true;
        lastCheckToggle = btn1.GetComponent<UIToggle>();
    }

    /// <summary>
    /// Refreshes the list shown last and asks for its reward info. A currentAreaID of -1 means the
    /// emperor list was drawn last. The reward reply goes to the reward panel together with
    /// hasApply.
    /// </summary>
    private void OccupyAward(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (currentAreaID == -1)
        {
            Socket.Send(CMD.KingWar_emperorRank, null, null);
            Socket.Send(CMD.KingWar_getEmperorRes, null, null);
        }
        else
        {
            GetAreaRank(currentAreaID);
            Socket.Send(CMD.KingWar_getAreaRes, null, null);
        }
    }

    /// <summary>
    /// Callbacks are added before the first request so the area 1 reply has a handler. When Socket
    /// is not set, both registration and the request are skipped.
    /// </summary>
    private void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.KingWar_areaRank, OnGetAreaRank);
            Socket.addCallBack(CMD.KingWar_emperorRank, OnGetemperorRanks);
            Socket.addCallBack(CMD.KingWar_roleRank, OnGetRoleRank);
            Socket.addCallBack(CMD.KingWar_getAreaRes, OnGetAreaRewardMsg);
            Socket.addCallBack(CMD.KingWar_getEmperorRes, OnGetEmperorRewardMsg);
            Socket.addCallBack(CMD.KingWar_details, OnGetDetailMsg);
            GetAreaRank(1);
            ResetToggles();
        }
    }

    /// <summary>
    /// Removes the same six callbacks, so a disabled panel no longer redraws when replies arrive.
    /// </summary>
    private void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.KingWar_areaRank, OnGetAreaRank);
            Socket.removeCallBack(CMD.KingWar_emperorRank, OnGetemperorRanks);
            Socket.removeCallBack(CMD.KingWar_roleRank, OnGetRoleRank);
            Socket.removeCallBack(CMD.KingWar_getAreaRes, OnGetAreaRewardMsg);
            Socket.removeCallBack(CMD.KingWar_getEmperorRes, OnGetEmperorRewardMsg);
            Socket.removeCallBack(CMD.KingWar_details, OnGetDetailMsg);
        }
    }

    /// <summary>
    /// Like every reply handler here, it first stores the reply's data field in Data.kingwar. The
    /// Show methods then read only from that stored data.
    /// </summary>
    private void OnGetDetailMsg(JsonData msg)
    {
        Data.kingwar.initDetailMsg(msg["data"]);
        ShowDetailMsg();
    }

    private void ShowDetailMsg()
    {
        // Opens the detail panel and rebuilds its list from scratch: old items are removed, one
        // item is added per entry, then Reposition lays them out.
        RankingOccupationPanel.SetActive(true);
        detailScrollView.removeItems();
        for (int i = 0; i < Data.kingwar.detailMsg.detaillsit.Count; i++)
        {
            detailScrollView.addItem(Data.kingwar.detailMsg.detaillsit[i]);
        }
        detailScrollView.Reposition();
    }

    private void OnGetAreaRewardMsg(JsonData msg)
    {
        Data.kingwar.initAreaReward(msg["data"]);
        areaRewardPanel.GetComponent<KnightWarAreaRankRewardPanel>().ShowAeraReward(hasApply);
    }

    private void OnGetEmperorRewardMsg(JsonData msg)
    {
        Data.kingwar.initEmperorReward(msg["data"]);
        // hasApply comes from the most recent area reply, even though this is the emperor reward.
        areaRewardPanel.GetComponent<KnightWarAreaRankRewardPanel>().ShowEmperorReward(hasApply);
    }

    private void OnGetAreaRank(JsonData msg)
    {
        Data.kingwar.initAreaRank(msg["data"]);
        ShowRankList();
    }

    private void OnGetemperorRanks(JsonData msg)
    {
        Data.kingwar.initEmperorList(msg["data"]);
        ShowEmperorRank();
    }

    private void OnGetRoleRank(JsonData msg)
    {
        Data.kingwar.initRoleRank(msg["data"]);
        ShowRoleRank();
    }

    /// <summary>
    /// Draws the area view from Data.kingwar.areaRank and records its areaid and whether a union is
    /// named.
    /// </summary>
    private void ShowRankList()
    {
        if (isInit)
        {
            showTipSign();
            isInit = false;
        }
        // checkTipNum reads the toggle values, so it reflects whichever tab is selected when the
        // reply arrives.
        checkTipNum();
        getAwardTimeTxt.text = Manager.Language.GetString("KnightWarRankPanel.getAwardTimeTxt", "");
        currentAreaID = Data.kingwar.areaRank.areaid;
        // An empty union_name means no union is named. That sets hasApply to false and shows the
        // plain knightsTxt text.
        if (Data.kingwar.areaRank.union_name == "")
        {
            hasApply = false;
            knightsTxt.text = Manager.Language.GetString("KnightWarRankPanel.knightsTxt", "");
        }
        else
        {
            hasApply = true;
            knightsTxt.text = string.Format(Manager.Language.GetString("KnightWarRankPanel.knightsTxt1", ""),
                Data.kingwar.areaRank.server, Data.kingwar.areaRank.union_short, Data.kingwar.areaRank.union_name);
        }
        starnumTxt.text = Data.kingwar.areaRank.star.ToString();
        // An empty ranklist shows the no-rank message. Otherwise the player's rank fills the
        // format.
        if (Data.kingwar.areaRank.ranklist.Count == 0)
        {
            myrankmsgTxt.text = string.Format(Manager.Language.GetString("KnightWarRankPanel.myrankmsgTxt", ""));
        }
        else
        {
            myrankmsgTxt.text = string.Format(Manager.Language.GetString("KnightWarRankPanel.myrankmsgTxt1", ""), Data.kingwar.areaRank.rank);
        }
        describeTxt.text = Manager.Language.GetString("KnightWarRankPanel.describeTxt", "");
        currentGo.SetActive(true);
        areaGo.SetActive(true);
        roleGo.SetActive(false);
        myrankmsgTxt.gameObject.SetActive(true);
        emperorRankTxt.gameObject.SetActive(false);
        // The rankState placeholder is shown only when the list is empty.
        rankStateGo.SetActive(Data.kingwar.areaRank.ranklist.Count == 0);
        // All three rank lists share this scroll view, so it is cleared before each refill.
        scrollView.removeItems();
        for (int i = 0; i < Data.kingwar.areaRank.ranklist.Count; i++)
        {
            scrollView.addItem(Data.kingwar.areaRank.ranklist[i]);
        }
        scrollView.Reposition();
    }

    /// <summary>
    /// Reuses the area layout but hides currentGo and shows emperorRankTxt in place of
    /// myrankmsgTxt. Setting currentAreaID to -1 makes the next OccupyAward send the emperor
    /// requests.
    /// </summary>
    private void ShowEmperorRank()
    {
        getAwardTimeTxt.text = Manager.Language.GetString("KnightWarRankPanel.getAwardTimeTxt1", "");
        currentAreaID = -1;
        if (Data.kingwar.emperorRank.emperorlist.Count == 0)
        {
            emperorRankTxt.text = string.Format(Manager.Language.GetString("KnightWarRankPanel.myrankmsgTxt", ""));
        }
        else
        {
            emperorRankTxt.text = string.Format(Manager.Language.GetString("KnightWarRankPanel.myrankmsgTxt1", ""), Data.kingwar.emperorRank.rank);
        }
        describeTxt.text = Manager.Language.GetString("KnightWarRankPanel.describeTxt1", "");
        currentGo.SetActive(false);
        areaGo.SetActive(true);
        roleGo.SetActive(false);
        myrankmsgTxt.gameObject.SetActive(false);
        emperorRankTxt.gameObject.SetActive(true);
        rankStateGo.SetActive(Data.kingwar.emperorRank.emperorlist.Count == 0);
        scrollView.removeItems();
        for (int i = 0; i < Data.kingwar.emperorRank.emperorlist.Count; i++)
        {
            scrollView.addItem(Data.kingwar.emperorRank.emperorlist[i]);
        }
        scrollView.Reposition();
    }

    /// <summary>
    /// Switches to roleGo and hides the area panels. currentAreaID is left unchanged, so
    /// OccupyAward still targets the last area or emperor list drawn.
    /// </summary>
    private void ShowRoleRank()
    {
        roleDesTxt.text = Manager.Language.GetString("", "");
        if (Data.kingwar.roleRank.roleranklist.Count == 0)
        {
            roleRankTxt.text = string.Format(Manager.Language.GetString("KnightWarRankPanel.roleRankTxt", ""));
        }
        else
        {
            roleRankTxt.text = string.Format(Manager.Language.GetString("KnightWarRankPanel.roleRankTxt1", ""), Data.kingwar.roleRank.rank);
        }
        currentGo.SetActive(false);
        areaGo.SetActive(false);
        roleGo.SetActive(true);
        rankStateGo.SetActive(Data.kingwar.roleRank.roleranklist.Count == 0);
        scrollView.removeItems();
        for (int i = 0; i < Data.kingwar.roleRank.roleranklist.Count; i++)
        {
            scrollView.addItem(Data.kingwar.roleRank.roleranklist[i]);
        }
        scrollView.Reposition();
    }

    /// <summary>
    /// Bits 4, 5, 6 and 7 of Data.role.kingwar flag area 1, area 2, area 3 and the emperor tab.
    /// Each bit is shifted down and masked to 0 or 1, and the second argument is true for tabs that
    /// are not selected. Example: kingwar 48 has bits 4 and 5 set, giving 1 for areas 1 and 2 and 0
    /// for the others.
    /// </summary>
    private void showTipSign()
    {
        tipNum1.show(Convert.ToInt32((Data.role.kingwar >> 4) & 1), !btn1.GetComponent<UIToggle>().value);
        tipNum2.show(Convert.ToInt32((Data.role.kingwar >> 5) & 1), !btn2.GetComponent<UIToggle>().value);
        tipNum3.show(Convert.ToInt32((Data.role.kingwar >> 6) & 1), !btn3.GetComponent<UIToggle>().value);
        tipNum4.show(Convert.ToInt32((Data.role.kingwar >> 7) & 1), !btnEmperor.GetComponent<UIToggle>().value);
    }

    /// <summary>
    /// Shows the main tip sign for the first selected tab, checked in the order area 1, 2, 3,
    /// emperor, with occupyBtn.isEnabled as the second argument. When the player tab is selected,
    /// no branch runs and tipNum is left as it was.
    /// </summary>
    private void checkTipNum()
    {
        if (btn1.GetComponent<UIToggle>().value)
        {
            tipNum.show(Convert.ToInt32((Data.role.kingwar >> 4) & 1), occupyBtn.isEnabled);
        }
        else if (btn2.GetComponent<UIToggle>().value)
        {
            tipNum.show(Convert.ToInt32((Data.role.kingwar >> 5) & 1), occupyBtn.isEnabled);
        }
        else if (btn3.GetComponent<UIToggle>().value)
        {
            tipNum.show(Convert.ToInt32((Data.role.kingwar >> 6) & 1), occupyBtn.isEnabled);
        }
        else if (btnEmperor.GetComponent<UIToggle>().value)
        {
            tipNum.show(Convert.ToInt32((Data.role.kingwar >> 7) & 1), occupyBtn.isEnabled);
        }
    }

    /// <summary>
    /// Clears the selected tab's bit so later showTipSign and checkTipNum calls read 0 for it. For
    /// example, with area 2 selected, masking with ~(1 &lt;&lt; 5) clears bit 5 and keeps all other
    /// bits. tipNum is hidden in every case, including when the player tab is selected.
    /// </summary>
    public void hideTipSign()
    {
        if (btn1.GetComponent<UIToggle>().value)
        {
            Data.role.kingwar &= ~(1 << 4);
        }
        else if (btn2.GetComponent<UIToggle>().value)
        {
            Data.role.kingwar &= ~(1 << 5);
        }
        else if (btn3.GetComponent<UIToggle>().value)
        {
            Data.role.kingwar &= ~(1 << 6);
        }
        else if (btnEmperor.GetComponent<UIToggle>().value)
        {
            Data.role.kingwar &= ~(1 << 7);
        }
        tipNum.hide();
    }
}
