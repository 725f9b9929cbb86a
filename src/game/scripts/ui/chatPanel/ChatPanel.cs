/*
 * Drives the in-game chat window with four channels: world (1), family (2), private (3) and knight
 * (4), picked by whichever tab toggle is on. Messages are read from the shared Data.chat store. A
 * channel whose store list is still null is fetched with a logs request, and onLogs fills the
 * store and rebuilds the view through showLogs. Socket callbacks are added in OnEnable and removed
 * in OnDisable with the same set of commands. Red packet replies update Data.chat.redPacketInfo,
 * which decides whether the claim and send buttons show and which tab is forced on. Typed text is
 * sent on Enter or the send button, and a few prefixed inputs are handled locally instead of being
 * sent.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using LitJson;
using UnityEngine;

public class ChatPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public GameObject worldBtn;
    public GameObject familyBtn;
    public GameObject priBtn;
    public GameObject knightBtn;
    private UILabel sendBtnTxt;
    public GameObject sendBtn;
    public GameObject chatEditBtn;
    
    public GameObject chatBg;
    private UILabel defaultTxt;
    public UIInput inputTxt;

    public UIScrollBar scrollBar;
    public GameObject redPacket;

    //发送红包的按钮
    public GameObject sendRedBtn;

    public ChatScrollView list1;
    public ChatScrollView list2;
    public ChatScrollView list3;
    public ChatScrollView list4;

    public ChatMenu menu;

    public UIToggle tipControlBtn;

    /// <summary>
    /// When true, the next red packet info reply keeps the current tab instead of switching to the
    /// packet's channel. onGetRed sets it back to false once a packet is found.
    /// </summary>
    public bool isMsg = false;

    public ChatEditPanel editPanel;

    /// <summary>
    /// When true, the next onGetRed reply invokes showPricallBack once and clears the flag, so
    /// showPricallBack must be set whenever this is true.
    /// </summary>
    public bool needShowPri;

    /// <summary>
    /// Target of private messages; OnSubmit refuses to send a channel-3 message while this is null.
    /// </summary>
    private ChatData.Msg priInfo = null;
    //首次转换时 初始化数据
    private bool initFirst = false;


    //是否有红包
    private bool haveRedPacket = false;

    /// <summary>
    /// Channel number last applied by initRed; onGetRed reads it to decide whether the send-packet
    /// button may show.
    /// </summary>
    private int chatPanelType = 1;

    /// <summary>
    /// Red packet info from the last get or receive reply; onRecRed copies its my and mycount back
    /// after re-initialising the shared info.
    /// </summary>
    private ChatData.RedPacketInfo lastRedInfo = null;

    public UILabel priTxtName;

    public UILabel redDescTxt;

    public UILabel redNumTxt;

    public System.Action showPricallBack;

    /// <summary>
    /// Placeholder text restored into the input after a show or a successful send.
    /// </summary>
    private string defaultStr = string.Empty;

    void Awake()
    {
        sendBtnTxt = sendBtn.transform.FindChild("Label").GetComponent<UILabel>();
        defaultTxt = transform.FindChild("chatBg/Texture/Label").GetComponent<UILabel>();
        sendBtnTxt.text = Manager.Language.GetString("ChatPanel.sendBtnTxt");
        defaultTxt.text = Manager.Language.GetString("ChatPanel.defaultTxt");

        // Order matters: index i gives the localisation key suffix i + 1, so world, family,
        // private and knight take tab texts 1 to 4.
        List<GameObject> toggleBtns = new List<GameObject>
        {
        worldBtn,
        familyBtn,
        priBtn,
        knightBtn
        };

        for (int i = 0; i < toggleBtns.Count; i++)
        {
            UILabel normal = toggleBtns[i].transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
            UILabel high = toggleBtns[i].transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
            normal.text = Manager.Language.GetString(string.Format(Manager.Language.GetString("ChatPanel.tabBtn.{0}", i + 1)));
            high.text = normal.text;
        }

        defaultStr= Manager.Language.GetString("ChatPanel.defaultStr");

        // Every button routes to the single onClick handler, which tells them apart by comparing
        // the sender object.
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(worldBtn).onClick = onClick;
        UIEventListener.Get(familyBtn).onClick = onClick;
        UIEventListener.Get(priBtn).onClick = onClick;
        UIEventListener.Get(knightBtn).onClick = onClick;
        UIEventListener.Get(sendBtn).onClick = onClick;
        UIEventListener.Get(redPacket).onClick = onClick;
        UIEventListener.Get(sendRedBtn).onClick = onClick;
        UIEventListener.Get(tipControlBtn.gameObject).onClick = onClick;
        UIEventListener.Get(chatEditBtn).onClick = onClick;

        // Gives the menu a reference back to this panel.
        menu.chat = this;
        list1.removeItems();
        
        // Pressing Enter in the input runs the same path as the send button.
        EventDelegate.Add(inputTxt.onSubmit, OnSubmit);
    }

    public void OnEnable()
    {
        // With no saved value the notification toggle defaults to on (1); onChatChange writes 1 or
        // 0 to the same key.
        int temTip = PlayerPrefsUtility.HasKey("UserInfo.txt?tag=chatmsg") ? PlayerPrefsUtility.GetInt("UserInfo.txt?tag=chatmsg") : 1;
        tipControlBtn.value = temTip == 1 ? true : false;
        // Without a socket, no callbacks are registered and no red packet request is sent.
        if (!Socket) { return; }
        Socket.addCallBack(CMD.Chat_send, onSend);

        Socket.addCallBack(CMD.Chat_logs, onLogs);

        if (!initFirst) { initFirst = true; }
        Socket.addCallBack(CMD.Chat_getredpacket, onGetRed);
        Socket.addCallBack(CMD.Chat_sendredpacket, onSendRed);
        Socket.addCallBack(CMD.Chat_recvredpacket, onRecRed);
        Socket.addCallBack(CMD.Friend_addFriend, onAdd);
        Socket.addCallBack(CMD.Friend_addBlack, onBlack);

        // The reply arrives in onGetRed, which calls show in every branch. That reply therefore
        // drives the first fill of the message list.
        Socket.Send(CMD.Chat_getredpacket);
        inputTxt.isSelected = true;
    }

    public void OnDisable()
    {
        if (!Socket) { return; }
        Socket.removeCallBack(CMD.Chat_send, onSend);
        Socket.removeCallBack(CMD.Chat_logs, onLogs);
        Socket.removeCallBack(CMD.Chat_getredpacket, onGetRed);
        Socket.removeCallBack(CMD.Chat_sendredpacket, onSendRed);
        Socket.removeCallBack(CMD.Chat_recvredpacket, onRecRed);
        Socket.removeCallBack(CMD.Friend_addFriend, onAdd);
        Socket.removeCallBack(CMD.Friend_addBlack, onBlack);
    }

    private void onBlack(JsonData msg)
    {
        Tip.show(Manager.Language.GetString("ChatPanel.onBlack.tip"));
    }

    private void onAdd(JsonData msg)
    {
        Tip.show(Manager.Language.GetString("ChatPanel.onAdd.tip"));
    }

    // 接收聊天数据
    public void onMsg(JsonData msg)
    {
        // The message goes into the store even when another channel is open, so switching tabs
        // later shows it.
        ChatData.Msg info = Data.chat.json2info<ChatData.Msg>(msg["data"]);
        Data.chat.addMsg(info);
        int type = getType();

        //不属于当前聊天类型
        if (info.type != type) { return; }

        ChatScrollView list = getList();
        // Caps the visible list. At 21 rows the first is removed, leaving 20, and the add brings
        // it back to 21.
        if (list.Length() > 20)
        {
            list.removeItemAtFirst();
        }
        list.addItem(info, info.uid == Data.role.uid, menu);
        list.Reposition();
        // A scroll bar value of 1 keeps the view at the newest message.
        scrollBar.value = 1;
    }

    private void onGetRed(JsonData msg)
    {
        Data.chat.initRedPacketInfo((JsonData)msg["data"]);

        lastRedInfo = Data.chat.redPacketInfo;

        // An empty id means no claimable packet, so the claim button and the main screen's packet
        // sign are hidden.
        if (string.IsNullOrEmpty(Data.chat.redPacketInfo.id))
        {
            redPacket.SetActive(false);
            main.indexPanel.redPacketTipSign.hide();
            //展示普通信息
            show(string.Empty);
        }
        else
        {
            if (!isMsg)
            {
                UIToggle world = worldBtn.GetComponent<UIToggle>();
                UIToggle family = familyBtn.GetComponent<UIToggle>();
                UIToggle knight = knightBtn.GetComponent<UIToggle>();

                world.value = false;
                family.value = false;
                knight.value = false;

                // Packet type 2 opens the family tab and 4 the knight tab. Any other type,
                // including 1 and 3, opens world.
                if (Data.chat.redPacketInfo.type == 2)
                {
                    family.value = true;
                    show("2");
                }
                else if (Data.chat.redPacketInfo.type == 4)
                {
                    knight.value = true;
                    show("4");
                }
                else
                {
                    world.value = true;
                    show("1");
                }
            }
            else
            {
                show(string.Empty);
            }
            redPacket.SetActive(true);
            // cfgid is the key into the red packet config table, which supplies the packet name
            // for the description.
            red_packet redInfo = (red_packet)Cache.RedPacketList[Data.chat.redPacketInfo.cfgid];

            redDescTxt.text = string.Format(Manager.Language.GetString("ChatPanel.redDescTxt"), HeroConstants.getHeroName(Data.chat.redPacketInfo.name, Data.chat.redPacketInfo.quality), redInfo.name);
            // Consumed after one use, so later replies switch tabs again.
            isMsg = false;
        }

        if (needShowPri)
        {
            showPricallBack();
            needShowPri = false;
        }
        // chatPanelType was just set by the show call above (through initRed), so this matches the
        // tab now on.
        if (chatPanelType == 2 || chatPanelType == 4)
        {
            if (Data.chat.redPacketInfo.my == 0)
            {
                sendRedBtn.SetActive(false);
                haveRedPacket = false;
            }
            else
            {
                sendRedBtn.SetActive(true);
                redNumTxt.text = string.Format(Manager.Language.GetString("ChatPanel.redNumTxt"), Data.chat.redPacketInfo.mycount);
                haveRedPacket = true;
            }
        }
        else
        {
            sendRedBtn.SetActive(false);
        }

        // Recorded whatever the channel, so initRed can show the send button later when the player
        // switches to family or knight.
        if (Data.chat.redPacketInfo.my == 0)
        {
            haveRedPacket = false;
        }
        else
        {
            haveRedPacket = true;
        }

    }

    private void onSendRed(JsonData msg)
    {
        //发送成功之后 将此次值置为下一次预留值
        Data.chat.redPacketInfo.my = (int)(msg["data"]["next"]);

        //重新获取红包信息
        Socket.Send(CMD.Chat_getredpacket);

    }

    private void onRecRed(JsonData msg)
    {
        // done equal to 1 skips the tip; any other value shows it.
        int done = (int)msg["data"]["done"];
        int num = (int)msg["data"]["num"];

        Data.chat.initRedPacketInfo((JsonData)msg["data"]);

        // The receive reply re-initialises the shared info. The player's own send state is carried
        // over from the previous snapshot so the send button and count stay correct.
        Data.chat.redPacketInfo.my = lastRedInfo.my;
        Data.chat.redPacketInfo.mycount = lastRedInfo.mycount;
        if(done==1)
        {
        }
        else
        {
            Tip.show(Manager.Language.GetString("ChatPanel.onRecRed"));
        }

        redPacket.SetActive(true);

        if (string.IsNullOrEmpty(Data.chat.redPacketInfo.id))
        {
            redPacket.SetActive(false);
            main.indexPanel.redPacketTipSign.hide();
        }
        else
        {
            // Unlike onGetRed, this switch ignores isMsg and always jumps to the packet's channel.
            UIToggle world = worldBtn.GetComponent<UIToggle>();
            UIToggle family = familyBtn.GetComponent<UIToggle>();
            UIToggle knight = knightBtn.GetComponent<UIToggle>();
            world.value = false;
            family.value = false;
            knight.value = false;

            if (Data.chat.redPacketInfo.type == 2)
            {
                family.value = true;
                show("2");
            }
            else if (Data.chat.redPacketInfo.type == 4)
            {
                knight.value = true;
                show("4");
            }
            else
            {
                world.value = true;
                show("1");
            }
            red_packet redInfo = (red_packet)Cache.RedPacketList[Data.chat.redPacketInfo.cfgid];

            redDescTxt.text = string.Format(Manager.Language.GetString("ChatPanel.redDescTxt"), HeroConstants.getHeroName(Data.chat.redPacketInfo.name, Data.chat.redPacketInfo.quality), redInfo.name);
        }

        // Becomes the snapshot the next receive reply restores my and mycount from.
        lastRedInfo = Data.chat.redPacketInfo;
    }

    void OnItemInit(LoopItemObject item, LoopItemData data, int index)
    {
        // Each item's widget opens the chat menu on click through OnItemClick.
        UIEventListener.Get(item.widget.gameObject).onClick = OnItemClick;
        BagItemData itemData = data as BagItemData;
        BagItem itemSprite = item.widget.GetComponent<BagItem>();
        itemSprite.select.SetActive(false);
        if (itemData != null)
        {
            itemSprite.show(itemData.info);
        }
    }

    void OnItemClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The clicked object must carry a ChatScrollItem, which the menu receives.
        ChatScrollItem itemSprite = go.GetComponent<ChatScrollItem>();
        menu.show(itemSprite);
    }

    void onLogs(JsonData msg)
    {
        // The store is loaded and initialised before showLogs. showLogs rebuilds from the channel
        // whose toggle is on when the reply arrives.
        Data.chat.initData(msg["data"]);
        Data.chat.init();
        showLogs();

    }

    //得到聊天数据
    void showLogs()
    {
        ChatScrollView list = getList();
        // Full rebuild: the list is cleared and refilled in store order, unlike onMsg and
        // showAddLogs, which append one row.
        list.removeItems();
        ArrayList ary = getShowList();

        if (ary != null)
        {
            int len = ary.Count;

            for (var i = 0; i < len; i++)
            {
                ChatData.Msg info = (ChatData.Msg)ary[i];
                // The second argument marks rows sent by the local player.
                list.addItem(info, info.uid == Data.role.uid, menu);
            }
            list.Reposition();
            scrollBar.value = 1;
        }
    }


    public void showAddLogs(ChatData.Msg msgInfo)
    {
        int type = getType();
        if (msgInfo.type != type) { return; }
        ChatScrollView list = getList();
        // Trims down to 20 rows before the add, so the list holds at most 21 afterwards.
        while (list.Length() > 20)
        {
            list.removeItemAtFirst();
        }
        list.addItem(msgInfo, msgInfo.uid == Data.role.uid, menu);
        list.Reposition();
        scrollBar.value = 1;
    }


    public void showPri(ChatData.Msg info)
    {
        if (info == null) { return; }
        // Forces the private toggle on and shows the coloured target name. getShowList is called
        // here only so it reveals the name label.
        UIToggle pri = priBtn.GetComponent<UIToggle>();
        pri.value = true;
        priTxtName.text = ItemConstants.getColorNameByQuality(info.name, info.quality);
        getShowList();
        priInfo = info;
        show("3");
    }

    //【type为空 为默认聊天】显示当前频道聊天
    public void show(string type = "")
    {
        // The list and cached messages follow the toggles, not the type argument. type is used
        // only for the logs request and for initRed.
        ChatScrollView list = getList();
        ArrayList ary = getShowList();

        // A null store list means this channel was never loaded. Logs are requested and the view
        // is cleared until onLogs refills it.
        if (ary == null)
        {
            JsonData json = new JsonData();
            if (string.IsNullOrEmpty(type))
            {
                json["type"] = getType();
            }else
            {
                json["type"] = type;
            }

            Socket.Send(CMD.Chat_logs, json);
            list.removeItems();
        }
        else
        {
            showLogs();
        }

        list.Reposition();
        scrollBar.value = 1;
        inputTxt.defaultText = defaultStr;

       

        initRed(type);
    }

    #region 红包相关
    //初始化红包模块
    private void initRed(string type = "")
    {
        // type must be empty or numeric, because Convert.ToInt32 throws on other text. All calls
        // in this class pass empty or "1" to "4".
        if (string.IsNullOrEmpty(type))
        {
            chatPanelType = getType();
        }
        else
        {
            chatPanelType = Convert.ToInt32(type);
        }

        // Sending packets is only offered in family (2) and knight (4) chat.
        if (chatPanelType == 2 || chatPanelType == 4)
        {
            if (haveRedPacket)
            {
                sendRedBtn.SetActive(true);
                redNumTxt.text = string.Format(Manager.Language.GetString("ChatPanel.redNumTxt"), Data.chat.redPacketInfo.mycount);

            }
            else
            {
                sendRedBtn.SetActive(false);
            }
        }
        else
        {
            sendRedBtn.SetActive(false);
        }
    }
    #endregion

    protected void OnSubmit()
    {
        if (string.IsNullOrEmpty(inputTxt.value)) { return; }
        // Two fixed inputs are consumed locally. They store a flag in player prefs and set role
        // flags, clear the input and show a tip, and nothing is sent to chat.
        if (inputTxt.value== "GM_CODE_PLACEHOLDER")
        {
            PlayerPrefsUtility.SetString("UserInfo.txt?tag=IsGM", "1");
            Data.role.isGm = true;
            inputTxt.value = string.Empty;
            Tip.show(Manager.Language.GetString("ChatPanel.OnSubmit.tip1"));
            return;
        }
        else if (inputTxt.value == "SUPER_CODE_PLACEHOLDER")
        {
            PlayerPrefsUtility.SetString("UserInfo.txt?tag=IsSuper", "1");
            Data.role.isGm = true;
            Data.role.isSuper = true;
            inputTxt.value = string.Empty;
            Tip.show(Manager.Language.GetString("ChatPanel.OnSubmit.tip2"));
            return;
        }else if(inputTxt.value.IndexOf("r|", StringComparison.Ordinal) != -1)
        {
            string[] rv = StringUtil.Split(inputTxt.value, "|");
            JsonData json = new JsonData();
            json["id"] = rv[1];
            Socket.Send(CMD.Arena_combatlog, json);
            return;
        }else if(inputTxt.value.IndexOf("g|", StringComparison.Ordinal) != -1)
        {
            string[] rv = StringUtil.Split(inputTxt.value, "|");
            // The part after "|" must parse as an integer, or Convert.ToInt32 throws. A found
            // guide starts and hides the panel, and the tip shows in either case.
            guide data = (guide)CacheData.Instance.GuideList[Convert.ToInt32(rv[1])];
            if(data != null)
            {
                main.gameGuide.showGuide(data);
                gameObject.SetActive(false);
            }
            Tip.show(Manager.Language.GetString("ChatPanel.OnSubmit.tip3"));
            inputTxt.value = string.Empty;
            return;
        }

        JsonData msg = new JsonData();
        int type = getType();
        msg["type"] = type;

        string message = inputTxt.value;
        // Removes both the two-character backslash sequences and real line breaks. For example,
        // typed "a\nb" becomes "ab".
        message = message.Replace(@"\r", "");
        message = message.Replace("\r", "");
        message = message.Replace(@"\n", "");
        message = message.Replace("\n", "");
        msg["msg"] = message + "";

        if (type == 3 && priInfo != null)
        {
            msg["uid"] = priInfo.uid;
        }
        //避免重复发送
        inputTxt.value = string.Empty;
        // The input was cleared just above, so a private message with no target is dropped after
        // the tip.
        if (type == 3 && priInfo == null)
        {
            Tip.show(Manager.Language.GetString("ChatPanel.OnSubmit.tip4"));
        }else{
            Socket.Send(CMD.Chat_send, msg);
        }
    }

    ChatScrollView getList()
    {
        int type = getType();
        // Channel 3 and any unmatched value fall through to list3.
        if (type == 1)
        {
            return list1;
        }
        else if (type == 2)
        {
            return list2;
        }
        else if(type == 4)
        {
            return list4;
        }

        return list3;
    }

    UIScrollBar getListBar()
    {
        return scrollBar;
    }

    int getType()
    {
        // When more than one toggle is on, the first of world, family, private and knight wins.
        // When none is on, the channel is world.
        UIToggle world = worldBtn.GetComponent<UIToggle>();
        UIToggle family = familyBtn.GetComponent<UIToggle>();
        UIToggle pri = priBtn.GetComponent<UIToggle>();
        UIToggle knight = knightBtn.GetComponent<UIToggle>();

        if (world.value)
        {
            return 1;
        }
        else if (family.value)
        {
            return 2;
        }
        else if (pri.value)
        {
            return 3;
        }else if (knight.value)
        {
            return 4;
        }
        return 1;
    }

    ArrayList getShowList()
    {
        int type = getType();
        ArrayList ary=null;
        if (type == 1)
        {
            ary = Data.chat.msgList;
        }
        else if (type == 2)
        {
            ary = Data.chat.familyList;
        }
        else if (type == 3)
        {
            ary = Data.chat.priList;
        }else if(type == 4)
        {
            ary = Data.chat.knightList;
        }

        // Side effect: the private-target name label is visible only on the private channel.
        priTxtName.gameObject.SetActive(type == 3);

        return ary;
    }

    void onSend(JsonData msg)
    {
        inputTxt.defaultText = defaultStr;
    }

    private static DialogManager.DialogCallback so;
    private static DialogManager.DialogCallback sq;
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (closeBtn == go)
        {
            // Hiding the panel triggers OnDisable, which removes the socket callbacks.
            gameObject.SetActive(false);
        }
        else if (worldBtn == go)
        {
            show("1");
        }
        else if (familyBtn == go)//军团聊天
        {
            // Without a league the tab is refused with a dialog and a tip, and nothing is shown.
            if (Data.role.league_id == 0)
            {
                Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("ChatPanel.familyBtn.Dialog"), (bool boo) => { return; }, 1);
                Tip.show(Manager.Language.GetString("ChatPanel.familyBtn.Dialog"));
                return;
            }
            show("2");
        }
        else if (priBtn == go)//私聊通知
        {
            show("3");
            // With no current target and no private history, a dialog is shown instead. Otherwise
            // showPri reapplies the last target.
            if (priInfo == null && Data.chat.priList.Count == 0)
            {
                Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("ChatPanel.priBtn.Dialog"), null, 1);
                return;
            }
            showPri(priInfo);
        }
        else if (knightBtn == go)//骑士团聊天
        {
            if (string.IsNullOrEmpty(Data.role.union_id))
            {
                Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("ChatPanel.knightBtn.Dialog"), (bool boo) => { return; }, 1);
                Tip.show(Manager.Language.GetString("ChatPanel.knightBtn.Dialog"));
                return;
            }
            show("4");
        }
        else if (sendBtn == go)
        {
            OnSubmit();
        }
        else if (redPacket == go)
        {
            // Claims the current packet; the reply is handled by onRecRed.
            JsonData msg = new JsonData();
            msg["type"] = Data.chat.redPacketInfo.type;
            msg["id"] = Data.chat.redPacketInfo.id;

            Socket.Send(CMD.Chat_recvredpacket, msg);
        }
        else if (sendRedBtn == go)
        {
            // my holds the config key of the player's own packet, used here for the name in the
            // confirm dialog.
            red_packet red = (red_packet)Cache.RedPacketList[Data.chat.redPacketInfo.my];
            Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("ChatPanel.sendRedBtn.Dialog"), red.name), (bool boo) =>
            {
                if (boo)
                {
                    //发送红包消息
                    JsonData msg = new JsonData();
                    // The packet goes to the channel open when the dialog is confirmed.
                    msg["type"] = getType();
                    Socket.Send(CMD.Chat_sendredpacket, msg);
                }
            }, 0);
        }
        else if (tipControlBtn.gameObject == go)
        {
            onChatChange();
        }
        else if (chatEditBtn == go)
        {
            editPanel.show();
        }
    }

    private void onChatChange()
    {
        // Persists the toggle as 1 or 0, which OnEnable reads back.
        int tempTip = tipControlBtn.value ? 1 : 0;
        PlayerPrefsUtility.SetInt("UserInfo.txt?tag=chatmsg", tempTip);
    }
}
