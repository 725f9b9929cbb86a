/*
 * Chat window with three channels (world, local and union) chosen by toggle buttons. getType reads
 * the toggles as channel 1, 2 or 3. From that, getList picks the matching scroll view and
 * getShowList picks the cached message list in Data.worldWarChat. show either draws the cached
 * list or, when it is empty, clears the view and asks the server for history. Socket callbacks are
 * added in OnEnable and removed in OnDisable. While enabled, onMsg appends live messages for the
 * current channel and onSend resets the input placeholder after a send. The union channel needs an
 * alliance id; without one a dialog offers the union application panel or a return to world chat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Wow3ChatPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;

    public GameObject worldBtn;

    public GameObject localBtn;

    public GameObject unionBtn;

    public GameObject sendBtn;

    public GameObject chatEditBtn;

    public GameObject chatBg;

    public UIInput inputTxt;

    public UIScrollBar scrollBar;

    public Wow3ChatScrollView list1;

    public Wow3ChatScrollView list2;

    public Wow3ChatScrollView list3;

    public Wow3ChatScrollView list4;

    public Wow3ChatMenuPanel menu;

    public UIToggle tipControlBtn;

    public UILabel redDescTxt;

    public UILabel redNumTxt;

    /// <summary>
    /// Set only by callers outside this class.
    /// </summary>
    public bool isMsg;

    private UILabel sendBtnTxt;

    private UILabel defaultTxt;

    public Wow3ChatEditPanel editPanel;

    private string defaultStr = string.Empty;

    private Wow3ReportResultPanel resultPanel;

    private Wow3MainUpPanel _uppanel;

    /// <summary>
    /// needShowPri, showPricallBack and priInfo are declared here and never touched by this class's
    /// methods.
    /// </summary>
    public bool needShowPri;

    public Action showPricallBack;

    private WorldWarChatData.WorldWarChatMsg priInfo;

    /// <summary>
    /// Set to true on the first OnEnable that finds a socket; nothing in this class reads it back.
    /// </summary>
    private bool initFirst;

    private bool haveRedPacket;

    private int chatPanelType;

    private void Awake()
    {
        this.sendBtnTxt = this.sendBtn.transform.FindChild("Label").GetComponent<UILabel>();
        this.defaultTxt = base.transform.FindChild("chatBg/Texture/Label").GetComponent<UILabel>();
        this.sendBtnTxt.text = Manager.Language.GetString("ChatPanel.sendBtnTxt", string.Empty);
        this.defaultTxt.text = Manager.Language.GetString("ChatPanel.defaultTxt", string.Empty);
        List<GameObject> list = new List<GameObject>();
        list.Add(this.worldBtn);
        list.Add(this.localBtn);
        list.Add(this.unionBtn);
        List<GameObject> tab = list;
        for (int i = 0; i < tab.Count; i++)
        {            
            // Each tab has a highlighted and a gray label, and both get the same localized text so
            // the caption does not change when the tab is selected.
            UILabel component = tab[i].transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
            UILabel component2 = tab[i].transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
            component.text = Manager.Language.GetString(string.Format(Manager.Language.GetString("Wow3ChatPanel.tabBtn.{0}", new object[]
            {
                i + 1
            }), new object[0]), string.Empty);
            component2.text = component.text;
        }
        this.defaultStr = Manager.Language.GetString("ChatPanel.defaultStr", string.Empty);
        UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.worldBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.localBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.unionBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.sendBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.tipControlBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.chatEditBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
        // Gives the menu its back-reference so its mail panel can be parented under this chat
        // panel.
        this.menu.chat = this;
        EventDelegate.Add(this.inputTxt.onSubmit, new EventDelegate.Callback(this.OnSubmit));
    }

    public void OnEnable()
    {
        // The tip preference defaults to 1 (on) when the key has never been saved; onChatChange
        // writes it back as 1 or 0.
        int num = (!PlayerPrefsUtility.HasKey("UserInfo.txt?tag=chatmsg")) ? 1 : PlayerPrefsUtility.GetInt("UserInfo.txt?tag=chatmsg");
        this.tipControlBtn.value = (num == 1);
        // Callbacks and input focus are set up only when a socket exists; without one the panel
        // gets no chat updates.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_chat, new GameSocket.SocketCallback(this.onSend));
            Socket.addCallBack(CMD.WorldWar_chatmsg, new GameSocket.SocketCallback(this.onMsg));
            if (!this.initFirst)
            {
                this.initFirst = true;
            }
            Socket.addCallBack(CMD.WorldWar_setContact, new GameSocket.SocketCallback(this.onAdd));
            Socket.addCallBack(CMD.WorldWar_setBlack, new GameSocket.SocketCallback(this.onBlack));            

            this.inputTxt.isSelected = true;
            this.inputTxt.GetComponent<UILabel>().supportEncoding = true;
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            // A new delegate for the same instance method compares equal to the one added in
            // OnEnable, so removal still matches it.
            Socket.removeCallBack(CMD.WorldWar_chat, new GameSocket.SocketCallback(this.onSend));
            Socket.removeCallBack(CMD.WorldWar_chatmsg, new GameSocket.SocketCallback(this.onMsg));
            Socket.removeCallBack(CMD.WorldWar_setContact, new GameSocket.SocketCallback(this.onAdd));
            Socket.removeCallBack(CMD.WorldWar_setBlack, new GameSocket.SocketCallback(this.onBlack));
        }
    }

    private void onBlack(JsonData msg)
    {
        Tip.show(Manager.Language.GetString("ChatPanel.onBlack.tip", string.Empty), 20);
    }

    private void onAdd(JsonData msg)
    {
        Tip.show(Manager.Language.GetString("Wow3ChatAddContact.text", string.Empty), 20);
    }

    /// <summary>
    /// Live chat push: messages for a channel other than the selected one are dropped here and not
    /// drawn.
    /// </summary>
    public void onMsg(JsonData msg)
    {
        WorldWarChatData.WorldWarChatMsg worldWarChatMsg = Data.chat.json2info<WorldWarChatData.WorldWarChatMsg>(msg["data"]);
        int type = this.getType();
        if (worldWarChatMsg.type != type)
        {
            return;
        }
        Wow3ChatScrollView list = this.getList();
        // Trims a single oldest row when the list reports more than 20. Example: a list at 21
        // drops to 20 and grows back to 21 with the new row.
        if (list.Length() > 20)
        {
            list.removeItemAtFirst();
        }
        list.addItem(worldWarChatMsg, worldWarChatMsg.uid == Data.role.uid, this.menu, this);
        list.Reposition();
        // Setting the scroll bar to 1 keeps the view pinned to the newest message.
        this.scrollBar.value = 1f;
    }

    /// <summary>
    /// Row init callback that wires each row's widget to OnItemClick and fills it as a bag item.
    /// Rows whose data is not BagItemData keep only the hidden select marker.
    /// </summary>
    private void OnItemInit(LoopItemObject item, LoopItemData data, int index)
    {
        UIEventListener.Get(item.widget.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnItemClick);
        BagItemData bagItemData = data as BagItemData;
        BagItem component = item.widget.GetComponent<BagItem>();
        component.select.SetActive(false);
        if (bagItemData != null)
        {
            component.show(bagItemData.info);
        }
    }

    /// <summary>
    /// Reads the Wow3ChatItem from the clicked row and opens the action menu beside it.
    /// </summary>
    private void OnItemClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        Wow3ChatItem component = go.GetComponent<Wow3ChatItem>();
        this.menu.show(component);
    }

    private void onLogs(JsonData msg)
    {
        // Rebuilds every channel's cached list from the server data and then redraws only the
        // channel currently selected.
        Data.worldWarChat.InitAllList(msg["data"]);
        this.showLogs();
    }

    public void showLogs()
    {
        Wow3ChatScrollView list = this.getList();
        // Clears the view before re-adding, so calling this twice does not duplicate rows. A null
        // cache (not reachable through getType's 1..3) leaves the view empty.
        list.removeItems();
        ArrayList showList = this.getShowList();
        if (showList != null)
        {
            for (int i = showList.Count, j = 0; j < i; j++)
            {
                WorldWarChatData.WorldWarChatMsg item = (WorldWarChatData.WorldWarChatMsg)showList[j];
                list.addItem(item, item.uid == Data.role.uid, this.menu, this);
            }
            list.Reposition();
            this.scrollBar.value = 1f;
        }
    }

    /// <summary>
    /// Same as onMsg but for a message handed in by a caller. The while loop trims until the list
    /// reports at most 20, so after the add it holds at most 21 rows.
    /// </summary>
    public void showAddLogs(WorldWarChatData.WorldWarChatMsg msgInfo)
    {
        int type = this.getType();
        if (msgInfo.type != type)
        {
            return;
        }
        Wow3ChatScrollView list = this.getList();
        while (list.Length() > 20)
        {
            list.removeItemAtFirst();
        }
        list.addItem(msgInfo, msgInfo.uid == Data.role.uid, this.menu, this);
        list.Reposition();
        this.scrollBar.value = 1f;
    }

    /// <summary>
    /// uppanel is optional; when given, it is stored and linked back to this panel so the union
    /// dialog can hide it too. The type string, when given, overrides the channel id sent in the
    /// history request.
    /// </summary>
    public void show(Wow3MainUpPanel uppanel = null, string type = "")
    {
        if (uppanel != null)
        {
            this._uppanel = uppanel;
            this._uppanel.setChatPanel(this);
        }
        base.gameObject.SetActive(true);
        // The union check runs before any list work. The send button is disabled and the method
        // returns without drawing, leaving the decision to the dialog callback.
        if (getType() == 3 && string.IsNullOrEmpty(Data.worldWar.alliance_id))
        {
            this.sendBtn.GetComponent<UIButton>().isEnabled = false;
            Dialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), Manager.Language.GetString("Wow3ChatUnionChatWaring.text", string.Empty), delegate (bool yes)
            {
                if (yes)
                {
                    base.gameObject.SetActive(false);
                    if (_uppanel)
                    {
                        _uppanel.gameObject.SetActive(false);
                    }
                    main.showWow3UnionApplyPanel();
                }
                else
                {
                    // Choosing "return to world" flips the toggles by hand and runs the world-tab
                    // click path. That path redraws world chat and re-enables the send button.
                    unionBtn.GetComponent<UIToggle>().value = false;
                    worldBtn.GetComponent<UIToggle>().value = true;
                    onClick(worldBtn);
                }
            }, 0, new string[]
            {
                Manager.Language.GetString("Wow3ChatPanel.goUnion",string.Empty),
                Manager.Language.GetString("Wow3ChatPanel.returnWorld", string.Empty)	
             });
            return;
        }
        Wow3ChatScrollView list = this.getList();
        ArrayList showList = this.getShowList();
        // An empty cache means no history yet: the view is cleared and a request goes out. The
        // reply's rows are not drawn by this method. Note that the type is sent as a string
        // ("1".."3") when passed in and as an int otherwise.
        if (showList.Count == 0)
        {
            JsonData jsonData = new JsonData();
            if (string.IsNullOrEmpty(type))
            {
                jsonData["type"] = this.getType();
            }
            else
            {
                jsonData["type"] = type;
            }           
            Socket.Send(CMD.WorldWar_getChatList, jsonData, null);
            list.removeItems();
            list.Reposition();
            this.scrollBar.value = 1f;
            this.inputTxt.defaultText = this.defaultStr;
        }
        else
        {
            this.showLogs();
        }
    }

    /// <summary>
    /// Shared by the input's submit event and the send button. Empty input sends nothing.
    /// </summary>
    protected void OnSubmit()
    {
        if (string.IsNullOrEmpty(this.inputTxt.value))
        {
            return;
        }
        JsonData jsonData = new JsonData();
        int num = this.getType();
        jsonData["type"] = num;
        string text = this.inputTxt.value;
        // Both the escaped two-character sequences and real CR/LF characters are removed, so a
        // message is always sent as one line. Example: "hi" + newline + "there" is sent as
        // "hithere".
        text = text.Replace("\\r", string.Empty);
        text = text.Replace("\r", string.Empty);
        text = text.Replace("\\n", string.Empty);
        text = text.Replace("\n", string.Empty);
        jsonData["text"] = text + string.Empty;        
        Socket.Send(CMD.WorldWar_chat, jsonData, null);
        // The input is cleared right after sending without waiting for onSend, which only restores
        // the placeholder text.
        this.inputTxt.value = string.Empty;
    }

    private Wow3ChatScrollView getList()
    {
        int num = this.getType();
        if (num == 1)
        {
            return this.list1;
        }
        if (num == 2)
        {
            return this.list2;
        }
        if (num == 3)
        {
            return this.list3;
        }
        // Any channel other than 1 or 2 falls back to the union list; getType only returns 1, 2 or
        // 3.
        return this.list3;
    }

    private UIScrollBar getListBar()
    {
        return this.scrollBar;
    }

    /// <summary>
    /// The toggles are checked in world, local, union order, and world is the default when none is
    /// on, so the result is always 1, 2 or 3.
    /// </summary>
    private int getType()
    {
        UIToggle component = this.worldBtn.GetComponent<UIToggle>();
        UIToggle component2 = this.localBtn.GetComponent<UIToggle>();
        UIToggle component3 = this.unionBtn.GetComponent<UIToggle>();
        if (component.value)
        {
            return 1;
        }
        if (component2.value)
        {
            return 2;
        }
        if (component3.value)
        {
            return 3;
        }
        return 1;
    }

    /// <summary>
    /// Returns the cached list for the selected channel. null is returned only for a channel
    /// outside 1..3, which getType cannot produce.
    /// </summary>
    private ArrayList getShowList()
    {
        int num = this.getType();
        ArrayList result = null;
        if (num == 1)
        {
            result = Data.worldWarChat.worldList;
        }
        else
        {
            if (num == 2)
            {
                result = Data.worldWarChat.localList;
            }
            else
            {
                if (num == 3)
                {
                    result = Data.worldWarChat.unionList;
                }
            }
        }
        return result;
    }

    private void onSend(JsonData msg)
    {
        this.inputTxt.defaultText = this.defaultStr;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (this.closeBtn == go)
        {
            base.gameObject.SetActive(false);
        }
        else
        {
            if (this.worldBtn == go)
            {
                // The send button is re-enabled after switching because the union path may have
                // disabled it.
                this.show(null, "1");
                this.sendBtn.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                if (this.localBtn == go)
                {
                    this.show(null, "2");
                    this.sendBtn.GetComponent<UIButton>().isEnabled = true;
                }
                else
                {
                    if (this.unionBtn == go)
                    {
                        // Without an alliance the union tab shows the same choice dialog as show.
                        // With one, the union history is shown and the send button is left as it
                        // was.
                        if (string.IsNullOrEmpty(Data.worldWar.alliance_id))
                        {
                            this.sendBtn.GetComponent<UIButton>().isEnabled = false;
                            Dialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), Manager.Language.GetString("Wow3ChatUnionChatWaring.text", string.Empty), delegate (bool yes)
                            {
                                if (yes)
                                {
                                    base.gameObject.SetActive(false);
                                    if (_uppanel)
                                    {
                                        _uppanel.gameObject.SetActive(false);
                                    }
                                    main.showWow3UnionApplyPanel();
                                }
                                else
                                {
                                    unionBtn.GetComponent<UIToggle>().value = false;
                                    worldBtn.GetComponent<UIToggle>().value = true;
                                    onClick(worldBtn);
                                }
                            }, 0, new string[]
                            {
                            Manager.Language.GetString("Wow3ChatPanel.goUnion",string.Empty),
                            Manager.Language.GetString("Wow3ChatPanel.returnWorld", string.Empty)	
                            });
                        }
                        else
                        {
                            this.show(null, "3");
                        }
                    }
                    else
                    {
                        if (this.sendBtn == go)
                        {
                            this.OnSubmit();
                        }
                        else
                        {
                            if (this.tipControlBtn.gameObject == go)
                            {
                                this.onChatChange();
                            }
                            else
                            {
                                if (this.chatEditBtn == go)
                                {
                                    this.editPanel.show();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private void onChatChange()
    {
        // The toggle's current value is stored as 1 or 0 under the same key OnEnable reads.
        int @int = (!this.tipControlBtn.value) ? 0 : 1;
        PlayerPrefsUtility.SetInt("UserInfo.txt?tag=chatmsg", @int);
    }

    /// <summary>
    /// url is expected as "x,y". Only exactly two parts jump the world map, and non-numeric parts
    /// make Convert.ToInt32 throw. The panel is hidden whenever the split yields a part count other
    /// than two.
    /// </summary>
    public void showPos(string url)
    {
        string[] array = StringUtil.Split(url, ",");
        if (array.Length == 2)
        {
            BaseMonoBehaviour.main.showWorldWarPos(Convert.ToInt32(array[0]), Convert.ToInt32(array[1]));
        }
        base.gameObject.SetActive(false);
    }
}
