/*
 * Shows the world-war battle reports in three tabs: all reports, reports where the player was the
 * attacker, and every other report. On enable it registers its socket callbacks and requests the
 * report list. onReport stores the reply, and show splits it by attacker id and fills the scroll
 * view. Detail replies open a result panel that is loaded once and then reused, and share replies
 * send a chat message built from the selected item and the current city. Disabling removes the
 * same four callbacks, so the panel only handles server messages while it is active.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class Wow3ReportPanel : BaseMonoBehaviour
{

    private UIToggle tabBtn1;
    private UIToggle tabBtn2;
    private UIToggle tabBtn3;
    private GameObject ReturnBtn;

    private UILabel titleTxt;
    private UILabel tabGTxt1;
    private UILabel tabHTxt1;
    private UILabel tabGTxt2;
    private UILabel tabHTxt2;
    private UILabel tabGTxt3;
    private UILabel tabHTxt3;
    private UILabel ReturnTxt;

    private Wow3ReportScrollView scrollView;
    /// <summary>
    /// Rebuilt by handleInfo on every report-list reply and null until the first one arrives.
    /// </summary>
    private List<WorldWarData.ReportInfo> attackList;
    private List<WorldWarData.ReportInfo> defendList;

    private Wow3ReportResultPanel _resultPanel;

    /// <summary>
    /// Set from outside this class and read by onReportShare: select supplies the tile id and
    /// coordinates, and shareId becomes the chat message type.
    /// </summary>
    public Wow3ReportItem select;
    public int shareId;

    // Use this for initialization
    void Awake()
    {
        // Awake runs before OnEnable, so the lookups are done before the first request is sent.
        InitPanel();
    }

    private void InitPanel()
    {
        tabBtn1 = transform.FindChild("tabBtn1").GetComponent<UIToggle>();
        tabBtn2 = transform.FindChild("tabBtn2").GetComponent<UIToggle>();
        tabBtn3 = transform.FindChild("tabBtn3").GetComponent<UIToggle>();
        ReturnBtn = transform.FindChild("ReturnBtn").gameObject;

        titleTxt = transform.FindChild("downBg/bgi/Label").GetComponent<UILabel>();
        tabGTxt1 = transform.FindChild("tabBtn1/Animation/gray/tabGTxt1").GetComponent<UILabel>();
        tabHTxt1 = transform.FindChild("tabBtn1/Animation/highLight/tabHTxt1").GetComponent<UILabel>();
        tabGTxt2 = transform.FindChild("tabBtn2/Animation/gray/tabGTxt2").GetComponent<UILabel>();
        tabHTxt2 = transform.FindChild("tabBtn2/Animation/highLight/tabHTxt2").GetComponent<UILabel>();
        tabGTxt3 = transform.FindChild("tabBtn3/Animation/gray/tabGTxt3").GetComponent<UILabel>();
        tabHTxt3 = transform.FindChild("tabBtn3/Animation/highLight/tabHTxt3").GetComponent<UILabel>();
        ReturnTxt = transform.FindChild("ReturnBtn/ReturnTxt").GetComponent<UILabel>();

        scrollView = transform.FindChild("scrollView").GetComponent<Wow3ReportScrollView>();

        // Each tab's gray and highlight labels get the same key, so its text stays the same
        // whether it is selected or not.
        titleTxt.text = Manager.Language.GetString("Wow3ReportPanel.titleTxt");
        tabGTxt1.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt1");
        tabHTxt1.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt1");
        tabGTxt2.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt2");
        tabHTxt2.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt2");
        tabGTxt3.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt3");
        tabHTxt3.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt3");
        ReturnTxt.text = Manager.Language.GetString("Wow3MainPanel.ReturnTxt");

        // All four buttons share one handler, which compares the clicked object to pick the
        // action.
        UIEventListener.Get(tabBtn1.gameObject).onClick = onMouseClick;
        UIEventListener.Get(tabBtn2.gameObject).onClick = onMouseClick;
        UIEventListener.Get(tabBtn3.gameObject).onClick = onMouseClick;
        UIEventListener.Get(ReturnBtn).onClick = onMouseClick;

    }

    private void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == tabBtn1.gameObject)
        {
            showList(Data.worldWar.reportList);
        }
        else if (go == tabBtn2.gameObject)
        {
            showList(attackList);
        }
        else if (go == tabBtn3.gameObject)
        {
            showList(defendList);
        }
        else if (go == ReturnBtn)
        {            
            // Deactivating triggers OnDisable, which removes the socket callbacks before the main
            // panel is shown.
            gameObject.SetActive(false);
            main.showWorldWarPanel();
        }
    }

    public void OnEnable()
    {
        if(Socket)
        {
            Socket.addCallBack(CMD.WorldWar_getReportList, onReport);
            Socket.addCallBack(CMD.WorldWar_getReportInfo, onReportDetail);
            Socket.addCallBack(CMD.WorldWar_shareReport, onReportShare);
            Socket.addCallBack(CMD.WorldWar_replyCombat, onReportCombat);
            // The callbacks are added before the request is sent, so the reply has a handler.
            Socket.Send(CMD.WorldWar_getReportList, null);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_getReportList, onReport);
            Socket.removeCallBack(CMD.WorldWar_getReportInfo, onReportDetail);
            Socket.removeCallBack(CMD.WorldWar_shareReport, onReportShare);
            Socket.removeCallBack(CMD.WorldWar_replyCombat, onReportCombat);
        }
    }

    private void onReport(JsonData msg)
    {
        // The data is stored first, because show and handleInfo read it back from Data.worldWar.
        Data.worldWar.initReportInfo(msg["data"]);
        show();
    }

    private void onReportDetail(JsonData msg)
    {
        Data.worldWar.initReportDetail(msg["data"]);
        // The prefab is created under this panel only on the first detail reply, and later replies
        // reuse it.
        if (_resultPanel == null)
        {
             _resultPanel = ToolKit.loadPrefab<Wow3ReportResultPanel>("panles/Wow3ReportResultPanel", transform, "Wow3ReportResultPanel");
        }
        // The back reference is set again on every reply before show is called.
        _resultPanel.reportPanel = this;
        _resultPanel.show();
    }

    private void onReportShare(JsonData msg)
    {
        wow_city_map city =(wow_city_map) Cache.WowCityMapList[Data.worldWar.city];
        JsonData obj = new JsonData();
        obj["type"] = shareId;
        // The format arguments are, in order: the detail id, the role name, the city name, the
        // building name looked up by the selected tile id, and the selected x and y.
        obj["text"] = "[url=" + string.Format(Manager.Language.GetString("Wow3ReportPanel.share"), Data.worldWar.reDetail.id, Data.role.role_name, city.name, ((wow_personal_building_info)Cache.WowPersonalBuildingInfoList[select._info.tileid]).name, select._info.x, select._info.y);
        Socket.Send(CMD.WorldWar_chat, obj);
        Tip.show(Manager.Language.GetString("Wow3ReportPanel.tip"), 20);
    }

    private void onReportCombat(JsonData msg)
    {
    }

    public void show()
    {
        handleInfo();
        // Selecting the first tab's toggle keeps the highlighted tab in line with the full list
        // shown below it.
        tabBtn1.value = true;
        showList(Data.worldWar.reportList);
    }

    private void showList(List<WorldWarData.ReportInfo> reportList)
    {
        // Old items are cleared first so that switching tabs does not stack lists, and Reposition
        // lays out the new items once they are all added.
        scrollView.removeItems();
        for (int i = 0; i < reportList.Count;i++ )
        {
            WorldWarData.ReportInfo info = reportList[i];
            scrollView.addItem(info);
        }
        scrollView.Reposition();
    }

    private void handleInfo()
    {
        attackList = new List<WorldWarData.ReportInfo>();
        defendList = new List<WorldWarData.ReportInfo>();
        for (int i = 0; i < Data.worldWar.reportList.Count;i++ )
        {
            WorldWarData.ReportInfo info = Data.worldWar.reportList[i];
            // For example, with attacker ids uid, X and uid, attackList gets two reports and
            // defendList gets one.
            if (info.attack.id == Data.role.uid)
            {
                attackList.Add(info);
            }
            else
            {
                defendList.Add(info);
            }
        }
    }

}
