/*
 * Drives the world-war alliance application panel, where the player can apply to join an alliance
 * by the name typed in the input label, open the build panel to create one, or close back to the
 * world war panel. Enabling the panel registers socket callbacks and requests the alliance list.
 * The reply fills the shared world-war data and stores an expiry time, then show rebuilds the
 * scroll list and starts a once-per-second countdown. Disabling removes the callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class Wow3UnionApplyPanel : BaseMonoBehaviour {

    public GameObject createBtn;
    public GameObject applyBtn;
    public GameObject closeBtn;
    public UILabel inputTxt;

    private UILabel upBgTxt1;
    private UILabel upBgTxt2;
    private UILabel upBgTxt3;
    private UILabel upBgTxt4;
    private UILabel createBtnTxt;
    private UILabel applyBtnTxt;
    private UILabel modulartitleTxt;

    public Wow3UnionApplyScrollView scrollView;
    public Wow3UnionApplyItem selectItem;

    public Wow3UnionBuildPanel buildPanel;
    public WorldWarPanel worldWarPanel;

    private UILabel cdTxt;
    private int cdtime;

    /// <summary>
    /// Each child path must exist under this transform, or GetComponent is called on null. All
    /// three buttons share one click handler.
    /// </summary>
    private void Awake() {
        upBgTxt1 = transform.FindChild("upBg/Label1").GetComponent<UILabel>();
        upBgTxt2 = transform.FindChild("upBg/Label2").GetComponent<UILabel>();
        upBgTxt3 = transform.FindChild("upBg/Label3").GetComponent<UILabel>();
        upBgTxt4 = transform.FindChild("upBg/Label4").GetComponent<UILabel>();
        createBtnTxt = transform.FindChild("createBtn/Label").GetComponent<UILabel>();
        applyBtnTxt = transform.FindChild("applyBtn/Label").GetComponent<UILabel>();
        modulartitleTxt = transform.FindChild("BG/modulartitleTxt").GetComponent<UILabel>();
        cdTxt = transform.FindChild("cdTxt").GetComponent<UILabel>();

        upBgTxt1.text = Manager.Language.GetString("Wow3UnionApplyPanel.upBgTxt1");
        upBgTxt2.text = Manager.Language.GetString("Wow3UnionApplyPanel.upBgTxt2");
        upBgTxt3.text = Manager.Language.GetString("Wow3UnionApplyPanel.upBgTxt3");
        upBgTxt4.text = Manager.Language.GetString("Wow3UnionApplyPanel.upBgTxt4");
        createBtnTxt.text = Manager.Language.GetString("Wow3UnionApplyPanel.createBtnTxt");
        applyBtnTxt.text = Manager.Language.GetString("Wow3UnionApplyPanel.applyBtnTxt");
        modulartitleTxt.text = Manager.Language.GetString("Wow3UnionApplyPanel.modulartitleTxt");
        inputTxt.text = Manager.Language.GetString("Wow3UnionApplyPanel.inputTxt");
        UIEventListener.Get(createBtn).onClick = onClick;
        UIEventListener.Get(applyBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    /// <summary>
    /// Identifies which button was pressed by comparing the clicked object with each button
    /// reference.
    /// </summary>
    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (createBtn == go) {
            buildPanel.show();
        }
        else if (applyBtn == go) {
            // Sends the label's current text as the name, so if it is untouched this is the
            // localized text set in Awake.
            JsonData json = new JsonData();
            json["name"] = inputTxt.text;
            Socket.Send(CMD.WorldWar_apply2, json);
        }
        else if (closeBtn == go) {
            // Deactivating the panel runs OnDisable, which unregisters this panel's socket
            // callbacks.
            this.gameObject.SetActive(false);
            main.showWorldWarPanel();
        }
    }

    void OnEnable() {
        if (Socket) {
            Socket.addCallBack(CMD.WorldWar_getAllianceList, onAllianceListBack);
            Socket.addCallBack(CMD.WorldWar_apply, onApply);
            Socket.addCallBack(CMD.WorldWar_createAlliance, onCreate);
            // The request is sent after the callbacks are added so that onAllianceListBack is in
            // place for the reply.
            Socket.Send(CMD.WorldWar_getAllianceList);
        }
    }

    void OnDisable() {
        if (Socket) {
            Socket.removeCallBack(CMD.WorldWar_getAllianceList, onAllianceListBack);
            Socket.removeCallBack(CMD.WorldWar_apply, onApply);
            Socket.removeCallBack(CMD.WorldWar_createAlliance, onCreate);
        }
    }

    private void onAllianceListBack(JsonData msg) {
        Data.worldWar.initAllianceList(msg["data"]);
        // The cast to IDictionary tests for the key. With no expire the countdown is 0, so
        // reduceTime hides the label.
        if (((IDictionary)msg["data"]).Contains("expire")) {
            cdtime = (int)msg["data"]["expire"];
        }
        else {
            cdtime = 0;
        }
        show();
    }

    private void onApply(JsonData msg) {
        selectItem.apply(selectItem.type);
    }

    private void onCreate(JsonData msg) {
        buildPanel.allid();
    }

    public void show() {
        scrollView.removeItems();
        for (int i = 0; i < Data.worldWar.allianceList.Count; i++) {
            scrollView.addItem(Data.worldWar.allianceList[i]);
        }
        scrollView.Reposition();
        // Stops any earlier reduceTime repeat, so that repeated show calls never stack timers.
        CancelInvoke();
        reduceTime();
        InvokeRepeating("reduceTime", 1, 1);
    }

    public void reduceTime() {
        // Remaining time is cdtime minus local_time. For example, 1000 - 940 shows 60, and at zero
        // or below the label is hidden.
        cdTxt.text = string.Format(Manager.Language.GetString("Wow3UnionApplyPanel.cdTxt"), StringUtil.timeFormat(cdtime - Data.role.local_time));
        if (cdtime - Data.role.local_time <= 0) { cdTxt.gameObject.SetActive(false); }
        else { cdTxt.gameObject.SetActive(true); }

    }

}
