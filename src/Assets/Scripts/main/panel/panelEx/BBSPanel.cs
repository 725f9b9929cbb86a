/*
 * Shows a hero's comment board with two tabs, each backed by its own LoopScrollView. show() sets
 * the hero, selects a tab and asks the server for that tab's messages. The socket replies, hooked
 * up only while the panel is enabled, store data in Data.bbs and rebuild the visible list through
 * showLogs, which also appends up to three preset comments for the hero. Sending, liking and tab
 * switches go through onClick, and a confirmed send reloads the list through show.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class BBSPanel : BaseMonoBehaviour
{
    public GameObject smallCloseBtn;
    public GameObject hotBtn;
    public GameObject newBtn;
    public UIButton sendBtn;
    public GameObject infoBtn;

    /// <summary>
    /// Row data for the loop scroll view: the hero being discussed, one message, and whether the
    /// current player wrote it.
    /// </summary>
    public class BBSItemData : LoopItemData
    {
        public hero_info hInfo;
        public BBSData.Msg bInfo;
        public bool self;
        public BBSItemData(hero_info _hInfo, BBSData.Msg _bInfo, bool _self = false)
        {
            hInfo = _hInfo;
            bInfo = _bInfo;
            self = _self;
        }
    }

    public UIInput inputTxt;
    public UIScrollBar scrollBar;
    public BaseAvatar avatar;
    public UILabel heroNameTxt;
    public UISprite major;
    public LoopScrollView list1;
    public LoopScrollView list2;

    hero_info info;
    UILabel title;
    UILabel sendBtnTxt;
    private string defaultStr = string.Empty;

    private void Awake()
    {
        title = transform.FindChild("chatBg/Sprite1/Label").GetComponent<UILabel>();
        sendBtnTxt = sendBtn.transform.FindChild("Label").GetComponent<UILabel>();

        title.text = Manager.Language.GetString("BBSPanel.title", string.Empty);
        sendBtnTxt.text = Manager.Language.GetString("BBSPanel.sendBtnTxt", string.Empty);

        // Tab label keys follow button order: hotBtn reads tabBtnTxt.1 and newBtn reads
        // tabBtnTxt.2; both toggle states show the same text.
        List<GameObject> arr = new List<GameObject>() { hotBtn, newBtn };
        for (int i = 0; i < arr.Count; ++i)
        {
            UILabel highLight = arr[i].transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
            UILabel gray = arr[i].transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
            highLight.text = Manager.Language.GetString(string.Format("BBSPanel.tabBtnTxt.{0}", i + 1), string.Empty);
            gray.text = highLight.text;
        }

        UIEventListener.Get(smallCloseBtn).onClick = onClick;
        UIEventListener.Get(hotBtn).onClick = onClick;
        UIEventListener.Get(newBtn).onClick = onClick;
        UIEventListener.Get(sendBtn.gameObject).onClick = onClick;
        UIEventListener.Get(infoBtn).onClick = onClick;

        list1.removeItems();

        // The comment requirement setting is cached once; showLogs formats it into the input
        // placeholder.
        if (hero_comment_req_num == null)
        {
            hero_comment_req_num = (setting_info)Cache.SettingInfo["hero_comment_req_num"];
        }
    }

    public void OnEnable()
    {
        // Callbacks are added here and removed in OnDisable, so server replies reach the panel
        // only while it is visible and no handler is registered twice.
        if (Socket)
        {
            Socket.addCallBack(CMD.Comment_send, onSendMsg);
            Socket.addCallBack(CMD.Comment_getNews, onGetNews);
            Socket.addCallBack(CMD.Comment_getTops, onGetTops);
            Socket.addCallBack(CMD.Comment_like, onLikeMsg);

            list1.removeItems();
            list2.removeItems();
        }
    }
    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Comment_send, onSendMsg);
            Socket.removeCallBack(CMD.Comment_getNews, onGetNews);
            Socket.removeCallBack(CMD.Comment_getTops, onGetTops);
            Socket.removeCallBack(CMD.Comment_like, onLikeMsg);
        }
    }

    private void onSendMsg(JsonData msg)
    {
        // A confirmed send reloads through show with "2", which selects the hot tab and requests
        // the news list.
        show(info, "2");
    }

    private setting_info hero_comment_req_num;

    private void onGetNews(JsonData msg)
    {
        // can is 1 when the player may post; showLogs reads it to enable the send button.
        Data.bbs.can = (int)msg["data"]["can"];
        Data.bbs.initNewList(msg["data"]["list"]);
        showLogs();
    }
    private void onGetTops(JsonData msg)
    {
        Data.bbs.can = (int)msg["data"]["can"];
        Data.bbs.initHotList(msg["data"]["list"]);
        showLogs();
    }

    private void onLikeMsg(JsonData msg)
    {
        // Only the row whose message id matches is updated, locally raising its count by one; the
        // tip is shown even when no row matches.
        LoopScrollView list = getList();
        int msgid = (int)msg["data"]["msgid"];
        for (int i = 0, len = list.transform.childCount; i < len; ++i)
        {
            GameObject child = list.transform.GetChild(i).gameObject;
            BBSScrollItem item = child.GetComponent<BBSScrollItem>();
            if (msgid == item._info.id)
            {
                item.showLike();
                break;
            }
        }
        Tip.show(Manager.Language.GetString("BBSPanel.onLikeMsg.tip", string.Empty), 20);
    }

    private void showLogs()
    {
        sendBtn.isEnabled = Data.bbs.can == 1;
        if (Data.bbs.can == 1)
        {
            defaultStr = string.Format(Manager.Language.GetString("BBSPanel.inputTxt.1", string.Empty), hero_comment_req_num.value);
        }
        else
        {
            defaultStr = string.Format(Manager.Language.GetString("BBSPanel.inputTxt.2", string.Empty), hero_comment_req_num.value);
        }
        inputTxt.defaultText = defaultStr;

        // The list is picked by the current tab and rebuilt only when it has no children.
        LoopScrollView list = getList();
        list.removeItems();
        ArrayList array = isNew() ? Data.bbs.newList : Data.bbs.hotList;
        if (array != null && list.transform.childCount == 0)
        {
            List<LoopItemData> arr = new List<LoopItemData>();
            for (int i = 0, len = array.Count; i < len; ++i)
            {
                BBSData.Msg msg = (BBSData.Msg)array[i];
                // A row counts as the player's own when its uid equals the player's role uid.
                LoopItemData data = new BBSItemData(info, msg, msg.uid == Data.role.uid);
                arr.Add(data);
            }
            // Up to three preset comments for this hero follow the server messages; each gets uid
            // "sys", which hides the like button on its row, and empty comments are skipped.
            hero_comment hc = (hero_comment)Cache.HeroCommentList[info.uid];
            if (hc != null)
            {
                BBSData.Msg msg = new BBSData.Msg();
                msg.role_name = hc.name_1;
                msg.msg = hc.comment_1;
                msg.quality = hc.quality_1;
                msg.mod = hc.modle_1;
                msg.uid = "sys";
                if (!string.IsNullOrEmpty(msg.msg))
                {
                    LoopItemData data = new BBSItemData(info, msg, false);
                    arr.Add(data);
                }

                msg = new BBSData.Msg();
                msg.role_name = hc.name_2;
                msg.msg = hc.comment_2;
                msg.quality = hc.quality_2;
                msg.mod = hc.modle_2;
                msg.uid = "sys";
                if (!string.IsNullOrEmpty(msg.msg))
                {
                    LoopItemData data = new BBSItemData(info, msg, false);
                    arr.Add(data);
                }

                msg = new BBSData.Msg();
                msg.role_name = hc.name_3;
                msg.msg = hc.comment_3;
                msg.quality = hc.quality_3;
                msg.mod = hc.modle_3;
                msg.uid = "sys";
                if (!string.IsNullOrEmpty(msg.msg))
                {
                    LoopItemData data = new BBSItemData(info, msg, false);
                    arr.Add(data);
                }
            }
            else
            {
                Debuger.Log("info.uid->" + info.uid + "没有默认评价");
            }
            // Hands the data to the loop view, which calls OnItemInit to fill each row.
            list.Init(arr, OnItemInit);
            list.Reposition();
        }
    }

    public void show(hero_info minfo, string type = "")
    {
        gameObject.SetActive(true);
        info = minfo;

        avatar.show(info.model);
        heroNameTxt.text = HeroConstants.getHeroName(info);
        major.spriteName = HeroConstants.getMajor(info);

        LoopScrollView list = getList();
        // Clears the current tab's list before the request so old rows are gone while the reply is
        // awaited.
        list.removeItems();

        JsonData jsonData = new JsonData();
        jsonData["heroid"] = info.uid;
        // An empty type or "1" turns on the newBtn toggle and requests the top list; any other
        // type turns on the hotBtn toggle and requests the news list.
        if (string.IsNullOrEmpty(type) || type == "1")
        {
            UIToggle tab = newBtn.GetComponent<UIToggle>();
            tab.value = true;
            Socket.Send(CMD.Comment_getTops, jsonData);
        }
        else
        {
            UIToggle tab = hotBtn.GetComponent<UIToggle>();
            tab.value = true;
            Socket.Send(CMD.Comment_getNews, jsonData);
        }

    }

    protected void OnSubmit()
    {
        // Empty input returns without sending.
        if (string.IsNullOrEmpty(inputTxt.value))
        {
            string tip = Manager.Language.GetString("BBSPanel.OnSubmit.tip", string.Empty);
            return;
        }
        JsonData jsonData = new JsonData();
        jsonData["heroid"] = info.uid;
        jsonData["msg"] = (inputTxt.value + string.Empty);
        // The input is cleared before sending; the list refreshes only when the send reply
        // arrives.
        inputTxt.value = string.Empty;
        Socket.Send(CMD.Comment_send, jsonData);
    }

    private LoopScrollView getList()
    {
        // list1 belongs to the state where the hotBtn toggle is on; list2 to every other state.
        if (isNew())
        {
            return list1;
        }
        return list2;
    }
    private UIScrollBar getListBar()
    {
        return scrollBar;
    }
    private bool isNew()
    {
        UIToggle tab = hotBtn.GetComponent<UIToggle>();
        return tab.value;
    }
    private void onSend(JsonData msg)
    {
        inputTxt.defaultText = defaultStr;
    }
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (smallCloseBtn == go)
        {
            gameObject.SetActive(false);
        }
        else if (hotBtn == go)
        {
            show(info, "2");
        }
        else if (newBtn == go)
        {
            show(info, "1");
        }
        else if (sendBtn.gameObject == go)
        {
            OnSubmit();
        }
        else if (infoBtn == go)
        {
            // Opens the hero's card panel for the hero currently shown.
            BaseMonoBehaviour.main.showCardPanel(info);
        }
    }

    void OnItemInit(LoopItemObject item, LoopItemData data, int index)
    {
        BBSItemData info = data as BBSItemData;
        BBSScrollItem myBBSScrollItem = item.widget.GetComponent<BBSScrollItem>();
        // Data that is not a BBSItemData leaves the row unfilled.
        if (info != null)
        {
            myBBSScrollItem.show(info.hInfo, info.bInfo, info.self);
        }
    }
}
