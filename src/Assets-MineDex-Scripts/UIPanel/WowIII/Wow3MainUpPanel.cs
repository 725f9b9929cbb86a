/*
 * Shows a short live feed of world war chat in the main view, and opens the full chat panel and
 * the battle report panel when asked. Awake registers three socket callbacks, and OnDestroy
 * removes the same three. Awake then either requests the type 1 chat list from the server or
 * renders the cached data. List replies set the channel type and fill the feed. Single messages
 * are appended as they arrive, and the scroll bar is pinned to the newest row. The chat panel
 * reference is kept here and handed to the report panel whenever that panel is shown.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class Wow3MainUpPanel : BaseMonoBehaviour
{
    public Wow3MainChatScrollView scroll;
    public UIButton chatBtn;

    private Wow3ChatPanel wow3ChatPanel;
    public UIScrollBar scrollBar;

    public WorldWarMap map;

    /// <summary>
    /// Current channel type: 1 world, 2 local, 3 union, as mapped in getShowList. It starts at 0,
    /// which maps to no list.
    /// </summary>
    int type;

    private Wow3ReportResultPanel resultPanel;

    /// <summary>
    /// Lets showLogs fill the scroll view on its first call only.
    /// </summary>
    private bool isFirst = true;

    void Start()
    {
        UIEventListener.Get(chatBtn.gameObject).onClick = onClicked;
    }

    public void onClicked(GameObject go)
    {
        if (go == chatBtn.gameObject)
        {
            main.showWow3ChatPanel(this, string.Empty);
        }
    }

    void OnEnable()
    {
        scroll.Reposition();

        // Moves the scroll bar to its far end so the newest rows are in view after layout.
        scrollBar.value = 1;
    }

    void Awake()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_getChatList, onLogs);
            Socket.addCallBack(CMD.WorldWar_chatmsg, onMsg);
            Socket.addCallBack(CMD.WorldWar_viewReport, onViewReport);
        }
        // With cached chat data, channel 1 is rendered at once; otherwise the list is requested
        // here and rendered later by onLogs.
        if (!Data.worldWarChat.isInit())
        {
            var json = new JsonData();

            json["type"] = 1;

            Socket.Send(CMD.WorldWar_getChatList, json);
        }
        else
        {
            showLogs(1);
        }
    }

    void OnDestroy()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_getChatList, onLogs);
            Socket.removeCallBack(CMD.WorldWar_chatmsg, onMsg);
            Socket.removeCallBack(CMD.WorldWar_viewReport, onViewReport);
        }
    }

    void onViewReport(JsonData msg)
    {
        Data.worldWar.initReportDetail(msg["data"]);
        if (resultPanel == null)
        {
            // Created on the first report and reused for later ones.
            resultPanel = ToolKit.loadPrefab<Wow3ReportResultPanel>("panles/Wow3ReportResultPanel", transform, "Wow3ReportResultPanel");
        }
        resultPanel.transform.FindChild("shareBtn").GetComponent<UIButton>().isEnabled = false;
        resultPanel.chatPanel = wow3ChatPanel;
        resultPanel.show();

    }

    void onMsg(JsonData msg)
    {
        var info = Data.chat.json2info<WorldWarChatData.WorldWarChatMsg>(msg["data"]);

        // Caps the feed at 21 rows. With 21 rows, Length is 21 > 20, so the first row is removed
        // and the new row brings the count back to 21.
        if (scroll.Length() > 20)
        {
            scroll.removeItemAtFirst();
        }

        scroll.addItem(info);
        scroll.Reposition();

        scrollBar.value = 1;
    }

    void onLogs(JsonData msg)
    {
        if (!Data.worldWarChat.isInit())
        {
            Data.worldWarChat.InitList();
        }

        // The channel comes from the reply, so the following showLogs() call, which passes -1,
        // keeps it.
        this.type = (int)msg["data"]["type"];

        Data.worldWarChat.InitAllList(msg["data"]);

        showLogs();

        // If the full chat panel has been set, it refreshes from the same data.
        if (wow3ChatPanel != null)
        {
            wow3ChatPanel.showLogs();
        }
    }

    /// <summary>
    /// Once isFirst is cleared, the method returns at once. A _type other than -1 that differs from
    /// the current type switches the channel and clears existing rows before the new list is added.
    /// </summary>
    public void showLogs(int _type = -1)
    {
        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            return;
        }

        if (_type != type && _type != -1)
        {
            type = _type;

            scroll.removeItems();

        }

        var list = getShowList();
        if (list != null)
        {

            for (int i = 0; i < list.Count; i++)
            {
                var info = (WorldWarChatData.WorldWarChatMsg)list[i];
                scroll.addItem(info);
            }

            scroll.Reposition();
            scrollBar.value = 1;
        }
    }

    public void showChatPanel(string showStr = "")
    {
        if (wow3ChatPanel == null)
        {
            wow3ChatPanel = ToolKit.loadPrefab<Wow3ChatPanel>("panles/Wow3ChatPanel", transform, "Wow3ChatPanel");
        }

        wow3ChatPanel.show(this, string.Empty);

        wow3ChatPanel.inputTxt.value = showStr;
    }

    /// <summary>
    /// Maps the channel type to its cached list; any other type gives null, which showLogs skips.
    /// </summary>
    ArrayList getShowList()
    {
        ArrayList list = null;
        if (type == 1)
        {
            list = Data.worldWarChat.worldList;
        }
        else if (type == 2)
        {
            list = Data.worldWarChat.localList;
        }
        else if (type == 3)
        {
            list = Data.worldWarChat.unionList;
        }
        return list;
    }

    public void setChatPanel(Wow3ChatPanel panel)
    {
        wow3ChatPanel = panel;
    }
}
