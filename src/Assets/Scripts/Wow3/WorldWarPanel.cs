/*
 * Drives the world-war screen. It wires the panel's buttons to one click dispatcher, opens
 * sub-panels (some loaded lazily from prefabs), and keeps badges, resource readouts and the
 * licence count in step with server messages. While the object is enabled it listens on the socket
 * for world-war commands; most handlers write into Data.worldWar and then redraw part of the
 * panel. Several handlers send follow-up requests (income, war list, tile) whose replies come back
 * through the same callbacks. Awake must run before any handler, because InitPanel caches the
 * child references that the rest of the class reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class WorldWarPanel : BaseMonoBehaviour
{
    private GameObject backBtn;

    private GameObject targetBtn;

    private GameObject openBtn;

    /// <summary>
    /// Grid2 holds the second row of bottom buttons; its activeSelf is the open or closed state
    /// that openBtn toggles.
    /// </summary>
    private GameObject Grid1, Grid2;

    private GameObject mBtn1, mBtn2, mBtn3, mBtn4, mBtn5, mBtn6, mBtn7, mBtn8;

    private GameObject flash;

    private UILabel backTxt;

    private GameObject emailBtn;

    private GameObject reportBtn;

    private TipSign reportTipSign;

    private GameObject returnBtn;

    public GameObject newsBtn;

    private TipSign newsTipNum;

    public UILabel newsTipTxt;

    /// <summary>
    /// Number shown on the news badge; a tips reply replaces it with msg4, and each news push
    /// raises it by one while the news panel is not showing.
    /// </summary>
    public int newsCountTip = 0;

    private GameObject resList;

    private GameObject res1;

    private GameObject res2;

    private UILabel woodTxt1;

    private UILabel woodTxt2;

    private UILabel foodTxt1;

    private UILabel foodTxt2;

    private UILabel ironTxt1;

    private UILabel ironTxt2;

    private UILabel stoneTxt1;

    private UILabel stoneTxt2;

    private UILabel mizunotamaTxt1;

    private UILabel mizunotamaTxt2;

    private UILabel hinotamaTxt1;

    private UILabel hinotamaTxt2;

    private UILabel kinotamaTxt1;

    private UILabel kinotamaTxt2;

    private UILabel popular;

    private UILabel popularTxt1;

    private UILabel popularTxt2;

    private UILabel posDetailTxt;

    private UILabel licenceTxt;

    private GameObject licenceBtn;

    public static string alliance;

    private WorldWarTroopScrollView troopScrollView;

    public GameObject infoItemPanel;

    private WorldWarBackItem backItem;

    /// <summary>
    /// Map tile coordinates for the tile war list; showBackItems filters war entries by it, and
    /// onWarList rounds it to ints when it requests the tile again.
    /// </summary>
    public Vector2 warListPos;

    public Wow3WarListScrollView warListScrollView;

    private GameObject markMenuBtn;

    private GameObject posBtn;

    private GameObject lookBtn;

    private GameObject markList;

    public GameObject posDetail;

    private WorldWarMarkScrollView markScrollView;

    public WorldWarMap map;

    public Wow3MainUpPanel upPanel;

    private Wow3MapPanel mapPanel;

    private Wow3PolicyPanel _policyPanel;

    private Wow3NewsPanel newsPanel;

    /// <summary>
    /// Settings cast from Cache.SettingInfo once in Awake; the max card count feeds showLicence and
    /// the buy values feed the licence purchase dialog.
    /// </summary>
    setting_info wow_license_card_max;

    setting_info wow_license_card_buy_num;

    setting_info wow_license_card_buy;

    setting_info wow_license_card_buy_max;

    /// <summary>
    /// Set when a finish, attack or retreat notice triggers a war-list refresh; onWarList calls
    /// show() only while this is false.
    /// </summary>
    private bool showTroop = false;

    private TipSign emailTip;

    private GameObject runeTip;

    /// <summary>
    /// targetTipGo is the numbered target badge and targetTipGo1 the badge without a number; the
    /// tip handlers switch between the two.
    /// </summary>
    private GameObject targetTipGo;

    private GameObject targetTipGo1;

    private GameObject workShopTip;

    public TipSign armyTip;

    private UILabel targetTipNumTxt;

    public int skip2Fort;

	/// <summary>
	/// InitPanel runs first so the child references exist before anything else uses them, then the
	/// four licence settings are cached for showLicence and the licence dialog.
	/// </summary>
	void Awake()
    {
        InitPanel();
        wow_license_card_max = (setting_info)Cache.SettingInfo["wow_license_card_max"];
        wow_license_card_buy_num = (setting_info)Cache.SettingInfo["wow_license_card_buy_num"];
        wow_license_card_buy = (setting_info)Cache.SettingInfo["wow_license_card_buy"];
        wow_license_card_buy_max = (setting_info)Cache.SettingInfo["wow_license_card_buy_max"];
    }

    private TipSign unionTip;

    /// <summary>
    /// Resolves each child by its hierarchy path and sets the two localized static labels. It
    /// routes the clickable children to onMouseClick, and the eight bottom-menu buttons also to
    /// onPress. Renaming or moving a child in the prefab breaks its path here: Unity's FindChild
    /// returns null for a missing path, so the .gameObject or GetComponent access that follows
    /// throws.
    /// </summary>
    void InitPanel() {
        backBtn = transform.FindChild("backBtn").gameObject;
        targetBtn = transform.FindChild("targetBtn").gameObject;
        openBtn = transform.FindChild("bottomMenu/openBtn").gameObject;
        mBtn1 = transform.FindChild("bottomMenu/Grid/mBtn1").gameObject;
        mBtn2 = transform.FindChild("bottomMenu/Grid/mBtn2").gameObject;
        mBtn3 = transform.FindChild("bottomMenu/Grid/mBtn3").gameObject;
        mBtn4 = transform.FindChild("bottomMenu/Grid/mBtn4").gameObject;
        mBtn5 = transform.FindChild("bottomMenu/Grid2/mBtn5").gameObject;
        mBtn6 = transform.FindChild("bottomMenu/Grid2/mBtn6").gameObject;
        mBtn7 = transform.FindChild("bottomMenu/Grid2/mBtn7").gameObject;
        mBtn8 = transform.FindChild("bottomMenu/Grid2/mBtn8").gameObject;

        Grid1 = transform.FindChild("bottomMenu/Grid").gameObject;
        Grid2 = transform.FindChild("bottomMenu/Grid2").gameObject;

        backTxt = transform.FindChild("backBtn/backTxt").GetComponent<UILabel>();
        
        emailBtn = transform.FindChild("emailBtn").gameObject;
        reportBtn = transform.FindChild("reportBtn").gameObject;
        reportTipSign = transform.FindChild("reportBtn/tipNum").GetComponent<TipSign>();
        returnBtn = transform.FindChild("returnBtn").gameObject;

        newsBtn = transform.FindChild("newsBtn").gameObject;
        newsTipNum = transform.FindChild("newsBtn/newsTipNum").GetComponent<TipSign>();
        newsTipTxt = transform.FindChild("newsBtn/newsTipNum/newsTipTxt").GetComponent<UILabel>();
        
        // The badges hang under their buttons: mail under emailBtn, troop count under mBtn1 and
        // alliance applications under mBtn2.
        emailTip = emailBtn.transform.FindChild("tipNum").GetComponent<TipSign>();
        armyTip = mBtn1.transform.FindChild("tipNum").GetComponent<TipSign>();
        unionTip = mBtn2.transform.FindChild("tipNum").GetComponent<TipSign>();
        resList = transform.FindChild("resList").gameObject;
        res1 = transform.FindChild("resList/res1").gameObject;
        res2 = transform.FindChild("resList/res2").gameObject;
        woodTxt1 = transform.FindChild("resList/res1/wood/woodTxt1").GetComponent<UILabel>();
        woodTxt2 = transform.FindChild("resList/res1/wood/woodTxt2").GetComponent<UILabel>();
        foodTxt1 = transform.FindChild("resList/res1/food/foodTxt1").GetComponent<UILabel>();
        foodTxt2 = transform.FindChild("resList/res1/food/foodTxt2").GetComponent<UILabel>();
        ironTxt1 = transform.FindChild("resList/res1/iron/ironTxt1").GetComponent<UILabel>();
        ironTxt2 = transform.FindChild("resList/res1/iron/ironTxt2").GetComponent<UILabel>();
        stoneTxt1 = transform.FindChild("resList/res1/stone/stoneTxt1").GetComponent<UILabel>();
        stoneTxt2 = transform.FindChild("resList/res1/stone/stoneTxt2").GetComponent<UILabel>();
        mizunotamaTxt1 = transform.FindChild("resList/res2/mizunotama/mizunotamaTxt1").GetComponent<UILabel>();
        mizunotamaTxt2 = transform.FindChild("resList/res2/mizunotama/mizunotamaTxt2").GetComponent<UILabel>();
        hinotamaTxt1 = transform.FindChild("resList/res2/hinotama/hinotamaTxt1").GetComponent<UILabel>();
        hinotamaTxt2 = transform.FindChild("resList/res2/hinotama/hinotamaTxt2").GetComponent<UILabel>();
        kinotamaTxt1 = transform.FindChild("resList/res2/kinotama/kinotamaTxt1").GetComponent<UILabel>();
        kinotamaTxt2 = transform.FindChild("resList/res2/kinotama/kinotamaTxt2").GetComponent<UILabel>();
        popular = transform.FindChild("resList/res2/popular").GetComponent<UILabel>();
        popularTxt1 = transform.FindChild("resList/res2/popular/popularTxt1").GetComponent<UILabel>();
        popularTxt2 = transform.FindChild("resList/res2/popular/popularTxt2").GetComponent<UILabel>();
        posDetailTxt = transform.FindChild("posDetail/image/Label").GetComponent<UILabel>();
        
        licenceTxt = transform.FindChild("licenceTxt").GetComponent<UILabel>();
        licenceBtn = transform.FindChild("licenceTxt/licenceBtn").gameObject;
        
        troopScrollView = transform.FindChild("troopScrollView").GetComponent<WorldWarTroopScrollView>();
        infoItemPanel = transform.FindChild("infoItemPanel").gameObject;
        backItem = infoItemPanel.transform.Find("WorldWarBackItem").GetComponent<WorldWarBackItem>();
        warListScrollView = transform.FindChild("warScrollView").GetComponent<Wow3WarListScrollView>();
        markMenuBtn = transform.Find("markMenuBtn").gameObject;
        posBtn = transform.Find("markList/posBtn").gameObject;
        lookBtn = transform.Find("markList/lookBtn").gameObject;
        markList = transform.Find("markList").gameObject;
        posDetail = transform.Find("posDetail").gameObject;
        markScrollView = transform.Find("posDetail/markScrollView").GetComponent<WorldWarMarkScrollView>();
        map = transform.FindChild("WorldWar").GetComponent<WorldWarMap>();
        upPanel = transform.FindChild("Wow3MainUpPanel").GetComponent<Wow3MainUpPanel>();

        popular.text = Manager.Language.GetString("WorldWarPanel.popular");
        posDetailTxt.text = Manager.Language.GetString("WorldWarPanel.posDetailTxt");

        targetTipGo = targetBtn.transform.FindChild("targetTip").gameObject;
        targetTipGo1 = targetBtn.transform.FindChild("targetTip1").gameObject;
        targetTipNumTxt = targetBtn.transform.FindChild("targetTip/targetTipTxt").GetComponent<UILabel>();
        runeTip = mBtn3.transform.FindChild("runeTip").gameObject;
        workShopTip = mBtn4.transform.FindChild("workshopTip").gameObject;

        // All these buttons share one handler that tells them apart by reference, so a new button
        // needs both a listener here and a branch in onMouseClick.
        UIEventListener.Get(backBtn).onClick = onMouseClick;
        UIEventListener.Get(targetBtn).onClick = onMouseClick;
        UIEventListener.Get(openBtn).onClick = onMouseClick;
        UIEventListener.Get(mBtn1).onClick = onMouseClick;
        UIEventListener.Get(mBtn2).onClick = onMouseClick;
        UIEventListener.Get(mBtn3).onClick = onMouseClick;
        UIEventListener.Get(mBtn4).onClick = onMouseClick;
        UIEventListener.Get(mBtn5).onClick = onMouseClick;
        UIEventListener.Get(mBtn6).onClick = onMouseClick;
        UIEventListener.Get(mBtn7).onClick = onMouseClick;
        UIEventListener.Get(mBtn8).onClick = onMouseClick;
        UIEventListener.Get(resList).onClick = onMouseClick;
        UIEventListener.Get(markMenuBtn).onClick = onMouseClick;
        UIEventListener.Get(posBtn).onClick = onMouseClick;
        UIEventListener.Get(lookBtn).onClick = onMouseClick;
        UIEventListener.Get(emailBtn).onClick = onMouseClick;
        UIEventListener.Get(reportBtn).onClick = onMouseClick;
        UIEventListener.Get(returnBtn).onClick = onMouseClick;
        UIEventListener.Get(licenceBtn).onClick = onMouseClick;
        UIEventListener.Get(newsBtn).onClick = onMouseClick;

        // Only the bottom-menu buttons get the press highlight, and each of them needs a child
        // named "image".
        UIEventListener.Get(mBtn1).onPress = onPress;
        UIEventListener.Get(mBtn2).onPress = onPress;
        UIEventListener.Get(mBtn3).onPress = onPress;
        UIEventListener.Get(mBtn4).onPress = onPress;
        UIEventListener.Get(mBtn5).onPress = onPress;
        UIEventListener.Get(mBtn6).onPress = onPress;
        UIEventListener.Get(mBtn7).onPress = onPress;
        UIEventListener.Get(mBtn8).onPress = onPress;
    }

    /// <summary>
    /// Shows the button's "image" child while it is held and hides it on release; a button without
    /// that child throws here.
    /// </summary>
    void onPress(GameObject go, bool state)
    {
        if (state)
        {
            GameObject image = go.transform.FindChild("image").gameObject;
            image.SetActive(true);
        }
        else
        {
            GameObject image = go.transform.FindChild("image").gameObject;
            image.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the click sound for every registered button, then picks one branch by comparing go
    /// with the cached references. Most branches hide upPanel before opening a full sub-panel.
    /// Sub-panels are either shown through BaseMonoBehaviour.main or loaded once from a prefab and
    /// kept in a field.
    /// </summary>
    void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // backBtn and returnBtn do the same thing: they close this panel and show the index panel.
        if (go == backBtn)
        {
            BaseMonoBehaviour.main.hideWorldWarPanel();
            BaseMonoBehaviour.main.showIndexPanel();
        }
        else if (go == targetBtn)
        {
            // Opening the target panel clears both target badges and hands this instance to the
            // target panel.
            targetTipGo.SetActive(false);
            targetTipGo1.SetActive(false);
            BaseMonoBehaviour.main.showWow3TargetPanel(this);
        }
        else if (go == openBtn)
        {
            // Grid2 stays active until the hide animation ends, so a click during the 0.1 s tween
            // would read it as open; the two movies turn off openBtn's collider for that time.
            if (Grid2.activeSelf)
            {
                hideMenuMovie();
            }
            else {
                showMenuMovie();
            }
        }
        else if (go == mBtn1)
        {
            BaseMonoBehaviour.main.showWow3ArmyPanel();
        }
        else if (go == mBtn2)
        {
            // With no alliance_id set (onAgreex fills it), the apply panel opens; otherwise the
            // union panel opens and the alliance badge is cleared.
            if (string.IsNullOrEmpty(Data.worldWar.alliance_id))
            {
                upPanel.gameObject.SetActive(false);
                BaseMonoBehaviour.main.showWow3UnionApplyPanel();
            }
            else {
                upPanel.gameObject.SetActive(false);
                BaseMonoBehaviour.main.showWow3UnionPanel(string.Empty);
                unionTip.hide();
            }
        }
        else if (go == mBtn3)
        {
            upPanel.gameObject.SetActive(false);
            BaseMonoBehaviour.main.showRunePanel(0);
        }
        else if (go == mBtn4)
        {
            workShopTip.SetActive(false);
            upPanel.gameObject.SetActive(false);
            BaseMonoBehaviour.main.showWorkShopPanel();
        }
        else if (go == mBtn5)
        {
            upPanel.gameObject.SetActive(false);
            BaseMonoBehaviour.main.showWow3RolePanel();
        }
        else if (go == mBtn6)
        {
            upPanel.gameObject.SetActive(false);
            BaseMonoBehaviour.main.showWow3RankingPanel();
        }
        else if (go == mBtn7)
        {
            upPanel.gameObject.SetActive(false);
            // Loaded from the prefab on the first click and reused afterwards; the map and news
            // panels use the same lazy pattern.
            if (_policyPanel == null)
            {
                _policyPanel = ToolKit.loadPrefab<Wow3PolicyPanel>("panles/Wow3PolicyPanel", transform, "Wow3PolicyPanel");
            }
            _policyPanel.show();
        }
        else if (go == mBtn8)
        {
            Debug.Log(mBtn8);
        }
        else if (go == resList)
        {
            // Clicking the resource strip flips between page res1 (wood, food, iron, stone) and
            // page res2 (the three tama values and the popular counters).
            if (res1.activeSelf)
            {
                res1.SetActive(false);
                res2.SetActive(true);
            }
            else {
                res2.SetActive(false);
                res1.SetActive(true);
            }
        }
        else if (go == markMenuBtn)
        {
            if (markList.activeSelf)
            {
                hideMarkListMovie();
            }
            else {
                showMarkListMovie();
            }
        }
        else if (go == posBtn) //位置
        {
            // Toggles the mark detail list; each opening rebuilds its rows through showPosDetail.
            if (!posDetail.gameObject.activeSelf)
            {
                showPosDetail();
            }
            else {
                posDetail.gameObject.SetActive(false);
            }
            
        }
        else if (go == lookBtn) //地图模式
        {
            if (mapPanel == null)
            {
                mapPanel = ToolKit.loadPrefab<Wow3MapPanel>("panles/Wow3MapPanel", transform, "Wow3MapPanel");
            } 
            // The map reference is assigned on every open, not only when the prefab is first
            // loaded.
            mapPanel.map = map;
            mapPanel.gameObject.SetActive(true);
        }
        else if (go == emailBtn)
        {
            upPanel.gameObject.SetActive(false);
            // The three mail flags go to the email panel and are then cleared, so the next open
            // passes zeros until onMsg or onTargetTip sets them again.
            BaseMonoBehaviour.main.showWow3EmailPanel(_msg1, _msg2, _msg3);
            _msg1 = _msg2 = _msg3 = 0;
            emailTip.hide();
        }
        else if (go == reportBtn)
        {
            upPanel.gameObject.SetActive(false);
            // Opening the reports sets the report badge count back to 0; onReport sets it to 1
            // again.
            reportTipSign.show(0, true);
            BaseMonoBehaviour.main.showWow3ReportPanel();
        }
        else if (go == licenceBtn)
        {
            // The dialog text gets the wow_license_card_buy_num and wow_license_card_buy values
            // and the purchases left, computed as wow_license_card_buy_max minus
            // Data.worldWar.license_buy; with a max of 5 and 2 bought it shows 3. Confirming sends
            // WorldWar_buyLicense with no payload, and onLicenseBuy stores the new buy count from
            // the reply. When the dialog's check is set, DiamondsTip.Wow3LicenseBuy is recorded
            // through Data.addDiamondsTip, the same flag passed in through Data.checkDiamondsTip.
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("WorldWarPanel.licenceBtn.tip.1"), wow_license_card_buy_num.value, wow_license_card_buy.value, Convert.ToInt32(wow_license_card_buy_max.value) - Data.worldWar.license_buy), Data.checkDiamondsTip(DiamondsTip.Wow3LicenseBuy), (boo, check) =>
            {
                if (boo)
                {
                    Socket.Send(CMD.WorldWar_buyLicense, null);

                    if (check)
                    {
                        Data.addDiamondsTip(DiamondsTip.Wow3LicenseBuy);
                    }
                    
                }
            }, Manager.Language.GetString("WorldWarPanel.licenceBtn.tip.2"), Manager.Language.GetString("BtnCancel"));
        }
        else if (go == returnBtn)
        {
            BaseMonoBehaviour.main.hideWorldWarPanel();
            BaseMonoBehaviour.main.showIndexPanel();
        }
        else if (go == newsBtn)
        {
            upPanel.gameObject.SetActive(false);
            if (newsPanel == null)
            {
                newsPanel = ToolKit.loadPrefab<Wow3NewsPanel>("panles/Wow3NewsPanel", transform, "Wow3NewsPanel");
            }
            newsPanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 显示地标详情位置
    /// </summary>
    public void showPosDetail()
    {
        // Rebuilds the mark rows from Data.worldWar.markList on every call, with marks of type 7
        // moved to the top.
        posDetail.gameObject.SetActive(true);
        markScrollView.removeItems();
        var k = new List<WorldWarData.MarkInfo>();
        foreach (KeyValuePair<string, WorldWarData.MarkInfo> item in Data.worldWar.markList)
        {
            var key = item.Key;
            WorldWarData.MarkInfo info = item.Value;
            k.Add(info);
        }

        // Removing an entry and reinserting it at 0 shifts entries 0..i-1 up by one, so index i
        // then holds an entry already checked and none is skipped. Type-7 marks end up in reverse
        // of their enumeration order: [A7, B, C7] becomes [C7, A7, B].
        for (int i = 0; i < k.Count; i++)
        {
            var info = k[i];
            if (info.type == 7)
            {
                k.Remove(info);
                k.Insert(0, info);
            }
        }

        for (int i = 0; i < k.Count; i++)
        {
            var info = k[i];
            // Each row gets onMarkClick, which reads the mark back from the row's
            // WorldWarMarkItem.
            GameObject go = markScrollView.addItem(info);
            UIEventListener.Get(go).onClick = onMarkClick;
        }
        markScrollView.Reposition();
    }

    private void onMarkClick(GameObject go)
    {
        // Picking a mark closes the troop info panel, the tile war list and the mark details, and
        // centres the map on the mark's x and y.
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        infoItemPanel.SetActive(false);
        warListScrollView.gameObject.SetActive(false);
        WorldWarMarkItem markItem = go.GetComponent<WorldWarMarkItem>();
        map.showPos(markItem._info.x, markItem._info.y);
        posDetail.gameObject.SetActive(false);
    }

    /// <summary>
    /// Registers sixteen world-war callbacks, only when Socket evaluates true. OnDisable removes
    /// the same sixteen, so the two lists must change together. Finish, attack and retreat share
    /// onWarListChange.
    /// </summary>
    public void OnEnable() {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_warlist, onWarList);
            Socket.addCallBack(CMD.WorldWar_finish, onWarListChange);
            Socket.addCallBack(CMD.WorldWar_attack, onWarListChange);
            Socket.addCallBack(CMD.WorldWar_retreat, onWarListChange);
            Socket.addCallBack(CMD.WorldWar_income, onInCome);
            Socket.addCallBack(CMD.WorldWar_fieldnotify, onFieldNotify);
            Socket.addCallBack(CMD.WorldWar_update, onUpdate);
            Socket.addCallBack(CMD.WorldWar_techdone, onTechDone);
            Socket.addCallBack(CMD.WorldWar_buyLicense, onLicenseBuy);
            Socket.addCallBack(CMD.WorldWar_msg, onMsg);
            Socket.addCallBack(CMD.WorldWar_report, onReport);
            Socket.addCallBack(CMD.WorldWar_tips, onTargetTip);
            Socket.addCallBack(CMD.WorldWar_agreex, onAgreex);
            Socket.addCallBack(CMD.WorldWar_achievement, onWow3Target);
            Socket.addCallBack(CMD.WorldWar_applyx, onApplyx);
            Socket.addCallBack(CMD.WorldWar_putnew, onPutNews);
            

            // Changes to either the licence count or the licence expiry redraw the licence label
            // through showLicence.
            Data.worldWar.bind("license_num", showLicence, true);
            Data.worldWar.bind("license_expire", showLicence, true);

            // Requests the badge state on every enable; the reply lands in onTargetTip.
            Socket.Send(CMD.WorldWar_tips, null);
        }
    }

    /// <summary>
    /// Mirror of OnEnable, guarded by the same Socket check.
    /// </summary>
    public void OnDisable() {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_warlist, onWarList);
            Socket.removeCallBack(CMD.WorldWar_finish, onWarListChange);
            Socket.removeCallBack(CMD.WorldWar_attack, onWarListChange);
            Socket.removeCallBack(CMD.WorldWar_retreat, onWarListChange);
            Socket.removeCallBack(CMD.WorldWar_income, onInCome);
            Socket.removeCallBack(CMD.WorldWar_fieldnotify, onFieldNotify);
            Socket.removeCallBack(CMD.WorldWar_update, onUpdate);
            Socket.removeCallBack(CMD.WorldWar_techdone, onTechDone);
            Socket.removeCallBack(CMD.WorldWar_buyLicense, onLicenseBuy);
            Socket.removeCallBack(CMD.WorldWar_msg, onMsg);
            Socket.removeCallBack(CMD.WorldWar_report, onReport);
            Socket.removeCallBack(CMD.WorldWar_tips, onTargetTip);
            Socket.removeCallBack(CMD.WorldWar_agreex, onAgreex);
            Socket.removeCallBack(CMD.WorldWar_achievement, onWow3Target);
            Socket.removeCallBack(CMD.WorldWar_applyx, onApplyx);
            Socket.removeCallBack(CMD.WorldWar_putnew, onPutNews);
            

            Data.worldWar.unbind("license_num", showLicence);
            Data.worldWar.unbind("license_expire", showLicence);
        }
    }

    /// <summary>
    /// A news push always reveals the news button. It counts toward the badge only when the news
    /// panel is not loaded or not active, because the condition reduces to newsPanel == null or
    /// inactive.
    /// </summary>
    void onPutNews(JsonData msg)
    {
        newsBtn.SetActive(true);
        if ((newsPanel != null && newsPanel.gameObject.activeSelf == false) || newsPanel == null)
        {
            newsCountTip = newsCountTip + 1;
            newsTipTxt.text = newsCountTip.ToString();
        }
    }
    
    /// <summary>
    /// Handles a reached target. The id is required and the count defaults to 1. A mission of type
    /// 4 is dropped while target_open is 0, with no popup and no badge. Otherwise the completion
    /// popup shows, the mission type joins the tip list when the cache returns a mission, and the
    /// numbered badge shows the count.
    /// </summary>
    private void onWow3Target(JsonData msg)
    {
        int id = (int)msg["data"]["id"];

        IDictionary data = msg["data"];
        int num = 1;
        if (data.Contains("count"))
        {
            num = (int)msg["data"]["count"];
        }

        wow_mission_info info = (wow_mission_info) Cache.WowMissonList[id];
        if (info != null && info.type == 4 && Data.worldWar.target_open == 0)
        {
            return;
        }

        BaseMonoBehaviour.main.showTargetDone(id);

        if (info != null)
        {
            Data.worldWar.addTipList(info.type);
        }

        targetTipGo.SetActive(true);
        targetTipNumTxt.text = num.ToString();
        targetTipGo1.SetActive(false);
    }

    /// <summary>
    /// A null rune tip list leaves the rune badge as it is; an empty list hides it and any entry
    /// shows it.
    /// </summary>
    public void checkRuneTips()
    {
        if (Data.worldwarrune.runeTipList == null)
        {
            return;    
        }
        if (Data.worldwarrune.runeTipList.Count == 0)
        {
            runeTip.SetActive(false);
        }
        else
        {
            runeTip.SetActive(true);
        }
    }
    /// <summary>
    /// The numbered badge always reads 1 here, however many tips are pending. With no tips and
    /// TargetTip false, both badges keep their current state.
    /// </summary>
    public void checkTargetTips()
    {
        if (Data.worldWar.tipsList != null && Data.worldWar.tipsList.Count != 0)
        {
            int num = 1;
            targetTipGo.SetActive(true);
            targetTipNumTxt.text = num.ToString();
            targetTipGo1.SetActive(false);
        }
        else
        {
            if (Data.worldWar.TargetTip == true)
            {
                targetTipGo.SetActive(false);
                targetTipGo1.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Applies the full badge snapshot from a tips reply: target tips, rune and workshop flags,
    /// mail flags, news count, troop count and alliance-application count. A target count above 0
    /// shows the numbered badge; otherwise initTargetTip runs and isShowTip1 decides whether the
    /// plain badge shows.
    /// </summary>
    void onTargetTip(JsonData msg)
    {
        Data.worldWar.initTipList(msg["data"]);
        int count = (int)msg["data"]["count"];
        if (count > 0)
        {
            targetTipGo.SetActive(true);
            targetTipNumTxt.text = count.ToString();
            targetTipGo1.SetActive(false);
        }
        else
        {
            targetTipGo.SetActive(false);
            Data.worldWar.initTargetTip(msg["data"]);
            targetTipGo1.SetActive(Data.worldWar.isShowTip1);
        }
        IDictionary data = msg["data"];
        // These flags are optional: only the value 1 shows the badge, and any other value or a
        // missing key hides it.
        if (data.Contains("rune"))
        {
            var num = (int)msg["data"]["rune"];
            runeTip.SetActive(num == 1);
        }
        else
        {
            runeTip.SetActive(false);
        }
        if (data.Contains("factory"))
        {
            var num = (int)msg["data"]["factory"];
            workShopTip.SetActive(num == 1);
        }
        else
        {
            workShopTip.SetActive(false);
        }
        // msg1 to msg3 are read without a Contains check, while msg4, troop and apply default to 0
        // when absent.
        int msg1 = (int)msg["data"]["msg1"];
        int msg2 = (int)msg["data"]["msg2"];
        int msg3 = (int)msg["data"]["msg3"];
        int msg4 = data.Contains("msg4") ? (int)msg["data"]["msg4"] : 0;

        _msg1 = msg1;
        _msg2 = msg2;
        _msg3 = msg3;
        newsCountTip = msg4;

        // The mail badge is only switched on here, never off, so a reply with all three flags at 0
        // leaves an earlier badge visible.
        if (msg1 == 1 || msg2 == 1 || msg3 == 1)
        {
            emailTip.show(1, true);
        }
        // newsCountTip is overwritten, not added to, and a count of 0 hides the news button.
        newsBtn.SetActive(!(newsCountTip == 0));
        newsTipTxt.text = newsCountTip.ToString();

        int troop = data.Contains("troop") ? (int)msg["data"]["troop"] : 0;
        armyTip.show(troop, true);

        int apply = data.Contains("apply") ? (int)msg["data"]["apply"] : 0;
        unionTip.show(apply, true);
    }

    /// <summary>
    /// Any report push sets the report badge to 1; a click on reportBtn sets it back to 0.
    /// </summary>
    void onReport(JsonData msg)
    {
        reportTipSign.show(1, true);
    }

    /// <summary>
    /// A field notice triggers a fresh income request, which onInCome answers.
    /// </summary>
    void onFieldNotify(JsonData msg)
    {
        Socket.Send(CMD.WorldWar_income, null);
    }

    /// <summary>
    /// Stores the alliance id from the reply, which switches mBtn2 from the apply panel to the
    /// union panel.
    /// </summary>
    void onAgreex(JsonData msg)
    {
        Data.worldWar.alliance_id = (string)msg["data"]["id"];
    }

    /// <summary>
    /// Sets the alliance badge to 1 on an incoming application.
    /// </summary>
    void onApplyx(JsonData masg)
    {
        unionTip.show(1, true);
    }

    /// <summary>
    /// Mail flags for message types 1 to 3. onMsg sets them to 1 and onTargetTip overwrites them.
    /// They are passed to the email panel and reset on the emailBtn click.
    /// </summary>
    int _msg1;
    int _msg2;
    int _msg3;
    /// <summary>
    /// A type outside 1 to 3 sets no flag, but the mail badge still shows.
    /// </summary>
    void onMsg(JsonData msg)
    {
        int type = (int)msg["data"]["type"];
        switch (type)
        {
            case 1:
                _msg1 = 1;
                break;
            case 2:
                _msg2 = 1;
                break;
            case 3:
                _msg3 = 1;
                break;
        }
        emailTip.show(1, true);
    }

    /// <summary>
    /// Keeps the purchase count that the licence dialog subtracts from wow_license_card_buy_max.
    /// </summary>
    void onLicenseBuy(JsonData msg)
    {
        int buy = (int)msg["data"]["buy"];
        Data.worldWar.license_buy = buy;
    }

    /// <summary>
    /// Each listed tech id sends one income request, since the array holds no duplicates; id 29
    /// sets Data.worldWar.exchange to 1, and any other id does nothing.
    /// </summary>
    void onTechDone(JsonData msg)
    {
        int id = (int)msg["data"]["id"];
        int[] arry = new int[] { 18, 21, 22, 23, 24, 25, 26, 27, 28 };
        for (int i = 0; i < arry.Length; i++)
        {
            if (id == arry[i])
            {
                Socket.Send(CMD.WorldWar_income, null);
            }
        }

        if (id == 29)
        {
            Data.worldWar.exchange = 1;
        }
        
    }

    /// <summary>
    /// Stores the new income data, then redraws both resource pages from it.
    /// </summary>
    void onInCome(JsonData msg)
    {
        Data.worldWar.initUpResInfo(msg["data"]);
        showRes();
    }

    void onUpdate(JsonData msg)
    {
    }

    /// <summary>
    /// Finish, attack and retreat notices all land here; the flag makes war-list replies skip
    /// show().
    /// </summary>
    void onWarListChange(JsonData msg)
    {
        showTroop = true;
        Socket.Send(CMD.WorldWar_warlist, null);
    }

    /// <summary>
    /// Reloads the war list and rebuilds the troop list, then refreshes the open troop info and the
    /// tile war list.
    /// </summary>
    void onWarList(JsonData msg)
    {
        Data.worldWar.initWarList(msg["data"]);
        
        showTroopScrollView();
        
        // With the info panel open, the entry with the same id is redrawn. The map follows its
        // army when the army exists on the map, else its coordinates. If the id is gone, the panel
        // closes.
        if (infoItemPanel.activeSelf && backItem._info != null)
        {
            int num = 0;
            for (int i = 0; i < Data.worldWar.warList.Count; i++)
            {
                if (Data.worldWar.warList[i].id == backItem._info.id)
                {
                    backItem.show(Data.worldWar.warList[i]);
                    if (map.getArmayTran(Data.worldWar.warList[i].taskid) != null)
                    {
                        map.lookArmy(Data.worldWar.warList[i].taskid);
                    }
                    else {
                        map.showPos(Data.worldWar.warList[i].x, Data.worldWar.warList[i].y);
                    }
                    num++;
                    break;
                }
            }
            infoItemPanel.SetActive(num == 0 ? false : true);

            
        }
        
        // The tile list is refreshed by asking for the tile again. Convert.ToInt32 rounds a float
        // to the nearest integer and picks the even one on a tie, so 2.5 becomes 2 and 3.5 becomes
        // 4.
        if (warListScrollView.gameObject.activeSelf)
        {
            

            JsonData request = new JsonData();
            request["x"] = Convert.ToInt32(warListPos.x);
            request["y"] = Convert.ToInt32(warListPos.y);

            Socket.Send(CMD.WorldWar_tile, request);
        }

        // show() resets the panel layout and starts the income timer.
        if (!showTroop)
        {
            show();
        }
    }

    /// <summary>
    /// Puts the panel in its default layout: the second menu row collapsed at y -8 with the open
    /// arrow unrotated, and the first resource page shown. The mark list is open with its arrow
    /// unrotated, and the info panel and mark details are closed. It also requests income now and
    /// schedules sendInCome every 600 seconds after a 600-second delay. InvokeRepeating finds
    /// sendInCome by its name, so renaming that method stops the timer.
    /// </summary>
    public void show() {
        Grid2.SetActive(false);
        Grid2.transform.localPosition = new Vector3(-34, -8, 0);
        openBtn.transform.localRotation = Quaternion.Euler(Vector3.zero);

        res1.SetActive(true);
        res2.SetActive(false);
        
        Socket.Send(CMD.WorldWar_income, null);

        InvokeRepeating("sendInCome", 600, 600);
        infoItemPanel.SetActive(false);
        markList.SetActive(true);
        posDetail.SetActive(false);

        markMenuBtn.SetActive(true);
        markMenuBtn.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    /// <summary>
    /// The bound value is ignored; the label shows license_num from Data.worldWar over the max card
    /// setting, for example "3/10".
    /// </summary>
    public void showLicence(object value) {
        licenceTxt.text = string.Format("{0}/{1}", Data.worldWar.license_num, wow_license_card_max.value);
    }

    /// <summary>
    /// Rebuilds the troop list from Data.worldWar.warList. Clicking a row opens its info and points
    /// the map at the army if it is on the map, else at the entry's coordinates.
    /// </summary>
    void showTroopScrollView(){
        troopScrollView.removeItems();
        for (int i = 0; i < Data.worldWar.warList.Count; i++)
        {
            WorldWarData.WarListInfo info = Data.worldWar.warList[i];
            GameObject go = troopScrollView.addItem(info);
            UIEventListener.Get(go).onClick = (target) =>
            {
                WorldWarTroopItem item = target.GetComponent<WorldWarTroopItem>();
                showBackItem(item._info);
                if (map.getArmayTran(item._info.taskid) != null)
                {
                    map.lookArmy(item._info.taskid);
                }
                else
                {
                    map.showPos(item._info.x, item._info.y);
                }
            };
        }
        troopScrollView.Reposition();
    }

    /// <summary>
    /// Both overloads open the info panel in the same layout, closing the mark details and the tile
    /// war list; they differ only in the entry type handed to backItem.
    /// </summary>
    public void showBackItem(WorldWarData.WarListInfo info) {
        infoItemPanel.SetActive(true);
        posDetail.gameObject.SetActive(false);
        warListScrollView.gameObject.SetActive(false);
        backItem.show(info);
    }

    public void showBackItem(WorldWarData.LineInfo info)
    {
        infoItemPanel.SetActive(true);
        posDetail.gameObject.SetActive(false);
        warListScrollView.gameObject.SetActive(false);
        backItem.show(info);
    }

    /// <summary>
    /// Builds the tile war list and does nothing while the troop info panel is open. Guards from
    /// guard_list come first, with their id taken from "troop" (0 if missing) and their state
    /// forced to 5. Own war entries at warListPos are then added unless their state is 1, 3 or 5.
    /// </summary>
    public void showBackItems(JsonData guard_list)
    {
        if (infoItemPanel.activeSelf)
        {
            return;
        }
        List<WorldWarData.WarListInfo> list = new List<WorldWarData.WarListInfo>();

        if (guard_list != null)
        {
            for (int i = 0; i < guard_list.Count; i++)
            {
                WorldWarData.WarListInfo warInfo = Data.worldWar.json2info<WorldWarData.WarListInfo>(guard_list[i]);
                IDictionary data = guard_list[i];
                warInfo.id = data.Contains("troop") ? (int)guard_list[i]["troop"] : 0;
                warInfo.state = 5;
                list.Add(warInfo);
            }
        }

        for (int i = 0; i < Data.worldWar.warList.Count; i++)
        {
            WorldWarData.WarListInfo warInfo = Data.worldWar.warList[i];
            
            if (warInfo.x == warListPos.x && warInfo.y == warListPos.y && warInfo.state != 1 && warInfo.state != 3 && warInfo.state != 5)
            {
                var num = false;
                // When an entry already in the list has the same id and side 1, the war entry is
                // not added; the assignment to oldInfo changes only the local variable, so the
                // list keeps the earlier entry.
                for (int j = 0; j < list.Count; j++)
                {
                    var oldInfo = list[j];
                    if (oldInfo.id == warInfo.id && oldInfo.side == 1)
                    {
                        oldInfo = warInfo;
                        num = true;
                        break;
                    }
                }
                if (num == false)
                {
                    list.Add(warInfo);
                }
                
            }
        }
      
        // The scroll view shows only when the list has entries, and is then refilled.
        warListScrollView.gameObject.SetActive(!(list.Count == 0));
        warListScrollView.removeItems();
        for (int i = 0; i < list.Count; i++)
        {
            warListScrollView.addItem(list[i]);
        }
        warListScrollView.Reposition();
    }

    /// <summary>
    /// Redraws both resource pages from Data.worldWar.upres; nothing changes until an income reply
    /// has filled it.
    /// </summary>
    public void showRes()
    {
        if (Data.worldWar.upres == null)
        {
            return;
        }
        // Hourly income labels are set only for resources in the parsed list. A resource missing
        // from the list keeps its previous text, and unknown ids are ignored. The id "rock" feeds
        // the stone label.
        List<ItemInfo> list = ResInfo.str2itemList(Data.worldWar.upres.res);
        for (int i = 0; i < list.Count; i++)
        {
            switch (list[i].sysid)
            {
                case "wood":
                    woodTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(list[i].num));
                    break;
                case "food":
                    foodTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(list[i].num));
                    break;
                case "iron":
                    ironTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(list[i].num));
                    break;
                case "rock":
                    stoneTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(list[i].num));
                    break;
                case "mizunotama":
                    mizunotamaTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(list[i].num));
                    break;
                case "hinotama":
                    hinotamaTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(list[i].num));
                    break;
                case "kinotama":
                    kinotamaTxt1.text = string.Format("+{0}/h", StringUtil.formatCount(list[i].num));
                    break;
                default:
                    
                    break;
            }
            
        }

        // Each stock label colours the amount red when it is above its cap and green otherwise,
        // using NGUI colour tags closed by [-]. Wood, food, iron and rock compare with res_max,
        // and the three tama values with rune_max. A stock of 1200 against a cap of 1000 is red;
        // 1000 against 1000 is green.
        woodTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.wood > Data.worldWar.upres.res_max ? "[FF0000]" : "[00FF00]",StringUtil.formatCount(Data.role.wood), StringUtil.formatCount(Data.worldWar.upres.res_max));
        foodTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.food > Data.worldWar.upres.res_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.food), StringUtil.formatCount(Data.worldWar.upres.res_max));
        ironTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.iron > Data.worldWar.upres.res_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.iron), StringUtil.formatCount(Data.worldWar.upres.res_max));
        stoneTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.rock > Data.worldWar.upres.res_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.rock), StringUtil.formatCount(Data.worldWar.upres.res_max));
        mizunotamaTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.mizunotama > Data.worldWar.upres.rune_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.mizunotama), StringUtil.formatCount(Data.worldWar.upres.rune_max));
        hinotamaTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.hinotama > Data.worldWar.upres.rune_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.hinotama), StringUtil.formatCount(Data.worldWar.upres.rune_max));
        kinotamaTxt2.text = string.Format("{0}{1}[-]/{2}", Data.role.kinotama > Data.worldWar.upres.rune_max ? "[FF0000]" : "[00FF00]", StringUtil.formatCount(Data.role.kinotama), StringUtil.formatCount(Data.worldWar.upres.rune_max));

        // popularTxt1 shows num over max, and popularTxt2 shows prestige over prestige_max, from
        // the same income data.
        popularTxt1.text = string.Format("{0}/{1}", Data.worldWar.upres.num, Data.worldWar.upres.max);
        popularTxt2.text = string.Format("{0}/{1}", Data.worldWar.upres.prestige, Data.worldWar.upres.prestige_max);
    }

    private void sendPrestige()
    {
    }

    /// <summary>
    /// Target of the InvokeRepeating started in show().
    /// </summary>
    void sendInCome()
    {
        Socket.Send(CMD.WorldWar_income, null);
    }

    /// <summary>
    /// Opens the mark list by growing its X scale from 0 to 1 over 0.1 s while the arrow turns from
    /// 180 to 0 degrees. The button's collider stays off until the scale tween completes, so a
    /// second click cannot start the opposite tween midway.
    /// </summary>
    private void showMarkListMovie()
    {
        markMenuBtn.GetComponent<BoxCollider>().enabled = false;
        markList.gameObject.SetActive(true);
        posDetail.gameObject.SetActive(false);
        markList.transform.localScale = new Vector3(0, 1, 1);
        markMenuBtn.transform.localScale = Vector3.one;
        markList.transform.DOScaleX(1f, 0.1f).OnComplete(() => {
            markMenuBtn.GetComponent<BoxCollider>().enabled = true;
        });
        markMenuBtn.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180f));
        markMenuBtn.transform.DOLocalRotate(Vector3.zero, 0.1f);
    }

    /// <summary>
    /// Reverse of showMarkListMovie: the X scale goes from 1 to 0. The list is deactivated only
    /// when the tween completes, which is also when the collider comes back.
    /// </summary>
    private void hideMarkListMovie()
    {
        markMenuBtn.GetComponent<BoxCollider>().enabled = false;
        posDetail.gameObject.SetActive(false);
        markList.transform.localScale = Vector3.one;
        markList.transform.DOScaleX(0f, 0.1f).OnComplete(() => 
        {
            markList.gameObject.SetActive(false);
            markMenuBtn.GetComponent<BoxCollider>().enabled = true;
        });
        markMenuBtn.transform.localRotation = Quaternion.Euler(Vector3.zero);
        markMenuBtn.transform.DOLocalRotate(new Vector3(0, 0, 180f), 0.1f);
    }

    /// <summary>
    /// Slides Grid2 from local y -8 up to 108 over 0.1 s with snapping off, turning the open arrow
    /// from 0 to 180 degrees; openBtn's collider stays off until the move finishes.
    /// </summary>
    private void showMenuMovie()
    {
        openBtn.GetComponent<BoxCollider>().enabled = false;
        Grid2.SetActive(true);
        Grid2.transform.localPosition = new Vector3(-34 , -8 , 0);
        Grid2.transform.DOLocalMoveY(108, 0.1f, false).OnComplete(()=> { openBtn.GetComponent<BoxCollider>().enabled = true; });
        openBtn.transform.localRotation = Quaternion.Euler(Vector3.zero);
        openBtn.transform.DOLocalRotate(new Vector3(0,0,180f),0.1f);
    }

    /// <summary>
    /// Slides Grid2 back from 108 to -8 and deactivates it when the move completes, so onMouseClick
    /// sees it as open until then; the arrow turns back to 0.
    /// </summary>
    private void hideMenuMovie()
    {
        openBtn.GetComponent<BoxCollider>().enabled = false;
        Grid2.SetActive(true);
        Grid2.transform.localPosition = new Vector3(-34, 108, 0);

        Grid2.transform.DOLocalMoveY(-8f, 0.1f, false).OnComplete(() => 
        { 
            Grid2.SetActive(false);
            openBtn.GetComponent<BoxCollider>().enabled = true; 
        });

        openBtn.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180f));
        openBtn.transform.DOLocalRotate(Vector3.zero, 0.1f);
    }
}
