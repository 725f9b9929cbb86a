/*
 * Hub panel of the festival activity. On enable it registers four server callbacks and requests
 * ActFestival_getinfo; the reply fills Data.activity before the main view is drawn. The gift,
 * calendar and exchange buttons each send a request, and the matching handler stores the reply's
 * data, then swaps the main view for the related sub-panel. The pray button opens its sub-panel at
 * once without a request, hideAllPanels keeps only one view visible, and two bits of
 * Data.role.act_festival drive the gift and calendar tip markers.
 */
using UnityEngine;
using LitJson;

public class ActFestivalPanel : BaseMonoBehaviour {
    private GameObject closeBtn;
    private UILabel girlTxt;
    private UILabel descTxt;
    private UILabel titleTxt;
    private UILabel timeTxt;
    private UILabel prayTxt;
    private UILabel exchangeTxt;
    private GameObject prayBtn;
    private GameObject exchangeBtn;
    private GameObject gifBtn;
    private GameObject calendarBtn;

    private UILabel prayBtTxt;
    private UILabel exchangeBtTxt;
    private UILabel gifBtTxt;
    private UILabel calendarBtTxt;

    private TipSign giftTip;
    private TipSign calendarTip;

    /// <summary>
    /// Public, but overwritten in InitPanel with the child named mainPanel.
    /// </summary>
    public GameObject mainPanel;
    /// <summary>
    /// The sub-panels are assigned outside this script; the gift and shop panels call back into
    /// show when they are closed.
    /// </summary>
    public ActFestivalCalendarPanel calendarPanel;
    public ActFestivalGiftPanel giftPanel;
    public ActFestivalShopPanel shopPanel;
    public ActFestivalPrayinfoPanel prayPanel;

    void Awake () {
        InitPanel();
    }

    void InitPanel () {
        closeBtn = transform.FindChild("mainPanel/closeBtn").gameObject;
        girlTxt = transform.FindChild("mainPanel/girlTxt").GetComponent<UILabel>();
        descTxt = transform.FindChild("mainPanel/descTxt").GetComponent<UILabel>();
        titleTxt = transform.FindChild("mainPanel/titleTxt").GetComponent<UILabel>();
        timeTxt = transform.FindChild("mainPanel/timeTxt").GetComponent<UILabel>();
        prayTxt = transform.FindChild("mainPanel/prayTxt").GetComponent<UILabel>();
        exchangeTxt = transform.FindChild("mainPanel/exchangeTxt").GetComponent<UILabel>();
        prayBtn = transform.FindChild("mainPanel/prayBtn").gameObject;
        exchangeBtn = transform.FindChild("mainPanel/exchangeBtn").gameObject;
        gifBtn = transform.FindChild("mainPanel/gifBtn").gameObject;
        calendarBtn = transform.FindChild("mainPanel/calendarBtn").gameObject;
        prayBtTxt = transform.FindChild("mainPanel/prayBtn/prayBtTxt").GetComponent<UILabel>();
        exchangeBtTxt = transform.FindChild("mainPanel/exchangeBtn/exchangeBtTxt").GetComponent<UILabel>();
        gifBtTxt = transform.FindChild("mainPanel/gifBtn/gifBtTxt").GetComponent<UILabel>();
        calendarBtTxt = transform.FindChild("mainPanel/calendarBtn/calendarBtTxt").GetComponent<UILabel>();
        mainPanel = transform.FindChild("mainPanel").gameObject;
        giftTip = transform.FindChild("mainPanel/gifBtn/tipNum").GetComponent<TipSign>();
        calendarTip = transform.FindChild("mainPanel/calendarBtn/tipNum").GetComponent<TipSign>();

        prayBtTxt.text = Manager.Language.GetString("ActFestivalPanel.prayBtTxt");
        exchangeBtTxt.text = Manager.Language.GetString("ActFestivalPanel.exchangeBtTxt");
        gifBtTxt.text = Manager.Language.GetString("ActFestivalPanel.gifBtTxt");
        calendarBtTxt.text = Manager.Language.GetString("ActFestivalPanel.calendarBtTxt");
        girlTxt.text = Manager.Language.GetString("ActFestivalPanel.girlTxt");

        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(prayBtn).onClick = onMouseClick;
        UIEventListener.Get(exchangeBtn).onClick = onMouseClick;
        UIEventListener.Get(gifBtn).onClick = onMouseClick;
        UIEventListener.Get(calendarBtn).onClick = onMouseClick;
    }

    void onMouseClick (GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn) {
            BaseMonoBehaviour.main.hideActFestivalPanel();
            BaseMonoBehaviour.main.showIndexPanel();
        }else if(go == prayBtn){
            // The pray sub-panel is shown directly, without asking the server for data first.
            hideAllPanels();
            prayPanel.gameObject.SetActive(true);
        }else if(go == exchangeBtn){
            Socket.Send(CMD.ActFestival_shop);
        }else if(go == gifBtn){
            // Clears bit 0 (value 1), the gift tip flag, locally, so act_festival 3 becomes 2. The
            // gift panel opens only when onGift handles the reply.
            Data.role.act_festival &= ~1;
            Socket.Send(CMD.ActFestival_gift);
        }else if(go == calendarBtn){
            // Clears bit 1 (value 2), the calendar tip flag, so act_festival 3 becomes 1.
            Data.role.act_festival &= ~2;
            Socket.Send(CMD.ActFestival_calendar);
        }
    }

    /// <summary>
    /// The callbacks are registered before getinfo is sent, so the reply has a handler in place
    /// when it arrives.
    /// </summary>
    public void OnEnable(){
        if(Socket){
            Socket.addCallBack(CMD.ActFestival_getinfo,onGetInfo);
            Socket.addCallBack(CMD.ActFestival_calendar,onCalendar);
            Socket.addCallBack(CMD.ActFestival_gift,onGift);
            Socket.addCallBack(CMD.ActFestival_shop,onShop);
            Socket.Send(CMD.ActFestival_getinfo);
        }
    }

    public void OnDisable(){
        if(Socket){
            Socket.removeCallBack(CMD.ActFestival_getinfo,onGetInfo);
            Socket.removeCallBack(CMD.ActFestival_calendar,onCalendar);
            Socket.removeCallBack(CMD.ActFestival_gift,onGift);
            Socket.removeCallBack(CMD.ActFestival_shop,onShop);
        }
    }

    /// <summary>
    /// Every reply handler follows the same order: store the reply's data in Data.activity, hide
    /// all views, then show the target view, which reads that data.
    /// </summary>
    private void onGetInfo(JsonData msg){
        Data.activity.initActFestival(msg["data"]);
        show();
    }

    private void onCalendar(JsonData msg){
        Data.activity.initActFestivalCalendar(msg["data"]);
        hideAllPanels();
        calendarPanel.show();
    }

    private void onGift(JsonData msg){
        Data.activity.initActFestivalGift(msg["data"]);
        hideAllPanels();
        giftPanel.show();
    }

    private void onShop(JsonData msg){
        Data.activity.initActFestivalShop(msg["data"]);
        hideAllPanels();
        shopPanel.show();
    }

    public void show () {
        hideAllPanels();
        mainPanel.SetActive(true);
        titleTxt.text = Data.activity.actFestival.title;
        descTxt.text = Data.activity.actFestival.desc;
        // The localized format receives start_time as argument 0 and end_time as argument 1.
        timeTxt.text = string.Format(Manager.Language.GetString("ActFestivalPanel.timeTxt"),Data.activity.actFestival.start_time,Data.activity.actFestival.end_time);
        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
        // giftTip receives 0 or 1 from bit 0. calendarTip receives the masked value itself, which
        // is 0 or 2, from bit 1.
        giftTip.show((Data.role.act_festival >> 0) & 1);
        calendarTip.show((Data.role.act_festival >> 0) & 2);
    }

    /// <summary>
    /// Deactivates the main view and every sub-panel; each caller then activates exactly one.
    /// </summary>
    private void hideAllPanels(){
        mainPanel.SetActive(false);
        calendarPanel.gameObject.SetActive(false);
        giftPanel.gameObject.SetActive(false);
        shopPanel.gameObject.SetActive(false);
        prayPanel.gameObject.SetActive(false);
    }
}
