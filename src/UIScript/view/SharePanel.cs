/*
 * Share reward panel. On enable it registers getinfo and reward handlers and requests share info.
 * The reply is stored through initShareData, Data.role.act_share is reset to 0, and the
 * ShareScrollView is rebuilt with state 1 entries first. A reward reply marks that entry taken and
 * calls main.hideLuckySharePanel.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;

public class SharePanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel timeTxt;
    public UILabel cdTxt;
    public UILabel descTxt;
    public ShareScrollView list;
    DateTime cdDt;

    void Awake()
    {
        titleTxt.text = Manager.Language.GetString("SharePanel.titleTxt");
        timeTxt.text = Manager.Language.GetString("SharePanel.timeTxt");
        // Cleared here and not set anywhere in this class.
        cdTxt.text = "";
        descTxt.text = Manager.Language.GetString("SharePanel.descTxt");
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.ActShare_reward, onReward);
            Socket.addCallBack(CMD.ActShare_getinfo, onGetInfo);

            Socket.Send(CMD.ActShare_getinfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActShare_reward, onReward);
            Socket.removeCallBack(CMD.ActShare_getinfo, onGetInfo);
            // Clears any pending Invoke calls along with the handlers.
            CancelInvoke();
        }
    }

    void onGetInfo(JsonData msg)
    {
        Data.role.act_share = 0;
        Data.activity.initShareData(msg["data"]);
        
        show();
    }

    void onReward(JsonData msg)
    {
        string id = msg["data"]["id"].ToString();
        list.showTaken(Convert.ToInt32(id));

        main.hideLuckySharePanel();
    }

    public void show()
    {
        // Old rows are removed before the list is rebuilt from the stored data.
        list.removeItems();

        List<ActivityData.ShareInfo> arr = Data.activity.shareData.shareList;
        // The comparator gives state 1 entries -1 and others 1, so they sort first. List.Sort is
        // unstable, so order within each group may change. arr is the stored list itself, so the
        // loop below reads it in sorted order.
        arr.Sort((a, b) => {
            int _a = a.state == 1 ? -1 : 1;
            int _b = b.state == 1 ? -1 : 1;
            return _a - _b;
        });
        for (int i = 0; i < Data.activity.shareData.shareList.Count; i++)
        {
            list.addItem(Data.activity.shareData.shareList[i]);
        }
        list.Reposition();
    }
}
