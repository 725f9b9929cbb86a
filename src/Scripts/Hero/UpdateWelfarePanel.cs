/*
 * Panel for an update reward activity. Enabling it registers the reply handlers and requests the
 * activity info; the info reply is stored in Data.activity and then drawn by show. show lists the
 * reward items, sets the title from the version and picks one control by state. The get button
 * sends the reward request, and its reply marks the state as 2 and swaps in the claimed sign.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateWelfarePanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public GameObject goToBtn;
    public GameObject getBtn;
    public GameObject getedSign;
    public GameObject restartTxt;
    public UIScrollView scrollview;
    public UIGrid grid;
    /// <summary>
    /// Filled once in Awake with the grid's item boxes. show hides them all, then reveals one per
    /// reward.
    /// </summary>
    private List<ItemBox> boxList;
    public UILabel titleTxt;
    public UILabel contentTxt;
    private UILabel restartTxt1;
    private UILabel describeTxt;
    private UILabel goupdateTxt;
    private UILabel receiveTxt;
    private UILabel alreadyTxt;

    private void InitPanel()
    {
        restartTxt1 = transform.FindChild("restartTxt").GetComponent<UILabel>();
        describeTxt = transform.FindChild("BG/describeTxt").GetComponent<UILabel>();
        goupdateTxt = transform.FindChild("gotoBtn/goupdateTxt").GetComponent<UILabel>();
        receiveTxt = transform.FindChild("getBtn/receiveTxt").GetComponent<UILabel>();
        alreadyTxt = transform.FindChild("getedSign/alreadyTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    private void InitDefaultUIlabel()
    {
        restartTxt1.text = Manager.Language.GetString("UpdateWelfarePanel.restartTxt");
        describeTxt.text = Manager.Language.GetString("UpdateWelfarePanel.describeTxt");
        goupdateTxt.text = Manager.Language.GetString("UpdateWelfarePanel.goupdateTxt");
        receiveTxt.text = Manager.Language.GetString("UpdateWelfarePanel.receiveTxt");
        alreadyTxt.text = Manager.Language.GetString("BtnGeted");
    }

    public void Awake()
    {
        InitPanel();
        boxList = new List<ItemBox>();
        // Each grid child is looked up by the name ItemBox1, ItemBox2 and so on, so the children
        // must be named that way.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            ItemBox box = grid.transform.Find(string.Format("ItemBox{0}", i + 1)).GetComponent<ItemBox>();
            boxList.Add(box);
        }

        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(goToBtn).onClick = onClick;
        UIEventListener.Get(getBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            main.hideUpdateWelfarePanel();
        }
        else if (go == goToBtn)
        {

        }
        else if (go == getBtn)
        {
            Socket.Send(CMD.ActUpdate_reward);
        }
    }

    public void OnEnable()
    {
        // The handlers are added before the request is sent, so they are in place when the reply
        // comes. OnDisable removes the same two.
        if (Socket)
        {
            Socket.addCallBack(CMD.ActUpdate_getinfo, onInfo);
            Socket.addCallBack(CMD.ActUpdate_reward, onReward);
            Socket.Send(CMD.ActUpdate_getinfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActUpdate_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActUpdate_reward, onReward);
        }
    }

    void onInfo(LitJson.JsonData msg)
    {
        // The data must be stored before show runs, because show reads every field from
        // Data.activity.actUpdate.
        Data.activity.initActUpdate(msg["data"]);

        show();
    }

    void onReward(LitJson.JsonData msg)
    {
        // Updates the cached state so that a later show draws the claimed sign instead of the get
        // button.
        Data.activity.actUpdate.state = 2;
        getBtn.SetActive(false);
        getedSign.SetActive(true);
    }



    public void show()
    {
        titleTxt.text = string.Format(Manager.Language.GetString("UpdateWelfarePanel.titleTxt"), Data.activity.actUpdate.version);
        contentTxt.text = Data.activity.actUpdate.content;

        for (int i = 0; i < boxList.Count; i++)
        {
            boxList[i].gameObject.SetActive(false);
        }

        List<ItemInfo> resList = ResInfo.str2itemList(Data.activity.actUpdate.res);
        // Assumes there are no more rewards than item boxes; each listed item fills the box at the
        // same index.
        for (int i = 0; i < resList.Count; i++)
        {
            boxList[i].show(resList[i], true);
            boxList[i].gameObject.SetActive(true);
        }

        scrollview.ResetPosition();

        // The go-to button, restart text and get button start hidden. Then state 0 shows the
        // restart text, state 1 the get button and state 2 the claimed sign.
        goToBtn.SetActive(false);
        restartTxt.SetActive(false);
        getBtn.SetActive(false);

        switch (Data.activity.actUpdate.state)
        {
            case 0:
                restartTxt.SetActive(true);
                break;
            case 1:
                getBtn.SetActive(true);
                break;
            case 2:
                getedSign.SetActive(true);
                break;
        }
    }
}
