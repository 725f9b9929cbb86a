/*
 * Panel for a player outside a union: a list of unions to join, plus create and invite subpanels.
 * OnEnable registers four Socket callbacks and requests Union_getlist; OnDisable removes them. The
 * list reply fills Data.knight and calls show, which rebuilds the rows. An apply reply either
 * switches to the union panel or asks for the list again. Invite pushes raise a counter shown on
 * the invite button and the tip sign. A view reply opens the formation panel.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class KnightApplyPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public GameObject createBtn;
    public GameObject checkInviteBtn;

    private KnightCreatePanel createPanel;
    private KnightInvitePanel invitePanel;
    public KnightApplyScrollView list;
    public TipSign tipNum;
    public KnightFormationPanel formationPanel;
    public GameObject tipBtn;
    public UILabel inviteBtnTxt;

    UILabel titleTxt;
    UILabel establishTxt;
    UILabel nameTxt;
    UILabel numberTxt;
    UILabel seeTxt;
    void Awake()
    {
        titleTxt = transform.FindChild("bg/titleTxt").GetComponent<UILabel>();
        establishTxt = transform.FindChild("createBtn/establishTxt").GetComponent<UILabel>();
        nameTxt = transform.FindChild("upBg/nameTxt").GetComponent<UILabel>();
        numberTxt = transform.FindChild("upBg/numberTxt").GetComponent<UILabel>();
        seeTxt = transform.FindChild("Scroll View/knightItem/lookBtn/seeTxt").GetComponent<UILabel>();

        titleTxt.text=Manager.Language.GetString("KnightPanel.modulartitleTxt",string.Empty);
        establishTxt.text=Manager.Language.GetString("KnightApplyPanel.establishTxt",string.Empty);
        nameTxt.text=Manager.Language.GetString("KnightApplyPanel.nameTxt",string.Empty);
        numberTxt.text=Manager.Language.GetString("KnightApplyPanel.numberTxt",string.Empty);
        seeTxt.text=Manager.Language.GetString("KnightApplyPanel.seeTxt",string.Empty);

        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(createBtn).onClick = onClick;
        UIEventListener.Get(checkInviteBtn).onClick = onClick;
        UIEventListener.Get(tipBtn).onPress = onPress;
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            main.hideKnightApplyPanel();
            main.showIndexPanel();
        }
        else if (go == createBtn)
        {
            // Subpanels load from prefab on first use and stay cached in the field, so later
            // clicks only reactivate them.
            if (createPanel == null)
            {
                createPanel = ToolKit.loadPrefab<KnightCreatePanel>("panles/KnightCreatePanel", transform, "KnightCreatePanel");
            }
            createPanel.gameObject.SetActive(true);

        }
        else if (go == checkInviteBtn)
        {
            if (invitePanel == null)
            { 
                invitePanel=ToolKit.loadPrefab<KnightInvitePanel>("panles/KnightInvitePanel",transform,"KnightInvitePanel");
            }
            invitePanel.gameObject.SetActive(true);
            // Opening invites clears the union_invite flag and hides the tip sign. The invite_num
            // count in the button text is left as it is.
            Data.role.union_invite = 0;
            tipNum.hide();
        }
    }
    void onPress(GameObject go, bool state) {
        if (state)
        {
            string msg=Manager.Language.GetString("KnightApplyPanel.str", string.Empty);
            UITooltip.Show(msg);
        }
        else {
            UITooltip.Hide();
        }

    }

    void OnEnable()
    {
        if (Socket != null)
        {
            // Callbacks are registered before the request so the Union_getlist reply is handled.
            Socket.addCallBack(CMD.Union_getlist, onKinghtListInfo);
            Socket.addCallBack(CMD.Union_apply, onApplyBack);
            Socket.addCallBack(CMD.Union_beinvite, onBeInviteBack);
            Socket.addCallBack(CMD.Union_view, onViewBack);
            Socket.Send(CMD.Union_getlist, null, null);
        }
    }

    void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Union_getlist, onKinghtListInfo);
            Socket.removeCallBack(CMD.Union_apply, onApplyBack);
            Socket.removeCallBack(CMD.Union_beinvite, onBeInviteBack);
            Socket.removeCallBack(CMD.Union_view, onViewBack);
        }
    }

    void onKinghtListInfo(JsonData msg)
    {
        Data.knight.initData(msg["data"]);
        Data.knight.initKnightInfo();
        // show reads Data.knight.knightList and invite_num, so it runs after both init calls.
        show();

    }
    void onApplyBack(JsonData msg)
    {
        // A succ of 1 stores the union id from the reply, deactivates this panel (which runs
        // OnDisable and drops the callbacks) and opens the knight panel. Any other value requests
        // the list again so the rows refresh.
        int succ = (int)msg["data"]["succ"];
        if (succ == 1)
        {
            //进入公会
            gameObject.SetActive(false);
            Data.role.union_id=msg["data"]["id"].ToString();
            main.hideKnightApplyPanel();
            main.showKnightPanel();
        }
        else {
            Socket.Send(CMD.Union_getlist, null, null);
        }
    }

    void onBeInviteBack(JsonData msg)
    {
        Data.role.union_invite = 1;
        // Each invite push adds one. For example, 2 pending invites become 3, and the button shows
        // the language prefix followed by "3)".
        Data.knight.invite_num = Data.knight.invite_num + 1;
        inviteBtnTxt.text = Manager.Language.GetString("KnightApplyPanel.inviteBtnTxt", string.Empty) + Data.knight.invite_num + ")";
        tipNum.show(Data.role.union_invite, true);//重要邀请
    }
    void onViewBack(JsonData msg)
    {
        Data.knight.initViewInfo(msg["data"]);
        // An inspector-assigned panel is reused. The prefab is loaded only when the field is null.
        if (formationPanel == null)
        {
            formationPanel = ToolKit.loadPrefab<KnightFormationPanel>("panles/KnightFormationPanel", transform, "KnightFormationPanel");
        }
        formationPanel.show();

    }

    public void show()
    {
     
        // The pending count is appended to the language prefix and closed with ")".
        inviteBtnTxt.text=Manager.Language.GetString("KnightApplyPanel.inviteBtnTxt",string.Empty)+Data.knight.invite_num+")";
        tipNum.show(Data.role.union_invite, true);//重要邀请
        list.removeItems();
        ArrayList knightList = Data.knight.knightList;
        int size = knightList.Count;
        for (int i = 0; i < size; i++)
        {
            KnightData.KnightInfo info = (KnightData.KnightInfo)knightList[i];
            list.addItem(info);
        }
        list.Reposition();
    }
}
