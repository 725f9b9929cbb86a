/*
 * Keeps client-side chat state. `init` turns four incoming `JsonData` arrays into four `Msg`
 * lists. `addMsg` later appends single messages to the list matching their `type` (1 to 4) and
 * trims that list to its 20 newest. `initAllChatList` builds a separate combined list, and
 * `initRedPacketInfo` stores one red packet record. All conversion goes through
 * `BaseData.json2info`. `init` must run before `addMsg`, because `addMsg` uses the lists that
 * `init` creates.
 */
using LitJson;
using System.Collections;

public class ChatData : BaseData
{
    /// <summary>
    /// `list1` to `list4` feed `msgList`, `familyList`, `priList` and `knightList` respectively in
    /// `init`. A null array leaves its matching list empty rather than null.
    /// </summary>
    public JsonData[] list1
    {
        get;
        set;
    }

    public JsonData[] list2
    {
        get;
        set;
    }

    public JsonData[] list3
    {
        get;
        set;
    }

    public JsonData[] list4
    {
        get;
        set;
    }

    /// <summary>
    /// These lists hold `ChatData.Msg` objects. `addMsg` caps each at 20 entries, but `init` loads
    /// every element it is given without trimming.
    /// </summary>
    public ArrayList msgList;
    public ArrayList familyList;
    public ArrayList priList;
    public ArrayList knightList;
    /// <summary>
    /// Null until `initAllChatList` runs. `init` does not create it and `addMsg` never adds to it.
    /// </summary>
    public ArrayList allChatList;
    public RedPacketInfo redPacketInfo;

    public ChatData()
    {
    }

    /// <summary>
    /// Recreates all four lists, so calling it again discards any messages added since by `addMsg`.
    /// </summary>
    public void init()
    {
        this.msgList = new ArrayList();
        this.familyList = new ArrayList();
        this.priList = new ArrayList();
        this.knightList = new ArrayList();
        if (this.list1 != null)
        {
            for (int i = 0; i < this.list1.Length; i++)
            {
                ChatData.Msg info = base.json2info<ChatData.Msg>(this.list1[i]);
                this.msgList.Add(info);
            }
        }
        if (this.list2 != null)
        {
            int i;
            for (i = 0; i < this.list2.Length; i++)
            {
                ChatData.Msg info = base.json2info<ChatData.Msg>(this.list2[i]);
                this.familyList.Add(info);
            }
        }
        if (this.list3 != null)
        {
            int i;
            for (i = 0; i < this.list3.Length; i++)
            {
                ChatData.Msg info = base.json2info<ChatData.Msg>(this.list3[i]);
                this.priList.Add(info);
            }
        }
        if (this.list4 != null)
        {
            int i;
            for (i = 0; i < this.list4.Length; i++)
            {
                ChatData.Msg info = base.json2info<ChatData.Msg>(this.list4[i]);
                this.knightList.Add(info);
            }
        }
    }

    /// <summary>
    /// `msg` must be a JSON array, and each element becomes one `Msg` in the same order. Each call
    /// replaces the previous `allChatList`, and a null `msg` throws at `msg.Count`.
    /// </summary>
    public void initAllChatList(JsonData msg)
    {
        this.allChatList = new ArrayList();
        int i;
        for (i = 0; i < msg.Count; i++)
        {
            ChatData.Msg info = base.json2info<ChatData.Msg>(msg[i]);
            this.allChatList.Add(info);
        }
    }

    /// <summary>
    /// Converts one JSON message but stores it nowhere; it only reaches a list if passed to
    /// `addMsg`.
    /// </summary>
    public ChatData.Msg initChatMsgRec(JsonData msg)
    {
        ChatData.Msg result = base.json2info<ChatData.Msg>(msg);
        return result;
    }

    /// <summary>
    /// Example: with 20 messages in `familyList`, adding a type 2 message makes 21, and the loop
    /// removes index 0, the oldest, leaving 20. A message whose `type` is outside 1 to 4 is dropped
    /// without error.
    /// </summary>
    public void addMsg(ChatData.Msg msg)
    {
        if (msg.type == 1)
        {
            this.msgList.Add(msg);
            while (this.msgList.Count > 20)
            {
                this.msgList.RemoveAt(0);
            }
        }
        else
        {
            if (msg.type == 2)
            {
                this.familyList.Add(msg);
                while (this.familyList.Count > 20)
                {
                    this.familyList.RemoveAt(0);
                }
            }
            else
            {
                if (msg.type == 3)
                {
                    this.priList.Add(msg);
                    while (this.priList.Count > 20)
                    {
                        this.priList.RemoveAt(0);
                    }
                }
                else
                {
                    if (msg.type == 4)
                    {
                        this.knightList.Add(msg);
                        while (this.knightList.Count > 20)
                        {
                            this.knightList.RemoveAt(0);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces any earlier red packet with a new one built from `msg`. `initData` is inherited
    /// from `BaseData`, since `RedPacketInfo` derives from it.
    /// </summary>
    public void initRedPacketInfo(JsonData msg)
    {
        this.redPacketInfo = new ChatData.RedPacketInfo();
        this.redPacketInfo.initData(msg);
    }

    /// <summary>
    /// One chat message. `type` decides which list `addMsg` puts it in, and `time` stays a string
    /// rather than a number.
    /// </summary>
    public class Msg
    {
        public Msg()
        {
        }

        public int type
        {
            get;
            set;
        }

        public string uid
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string msg
        {
            get;
            set;
        }

        public string mod
        {
            get;
            set;
        }

        public string time
        {
            get;
            set;
        }

        public int vip
        {
            get;
            set;
        }

        public int quality
        {
            get;
            set;
        }

        public int position
        {
            get;
            set;
        }

        public string short_name
        {
            get;
            set;
        }

        public string toname
        {
            get;
            set;
        }

        public string touid
        {
            get;
            set;
        }

        public int toquality
        {
            get;
            set;
        }

        public string uname
        {
            get;
            set;
        }

        public string alias
        {
            get;
            set;
        }

        public int server_id
        {
            get;
            set;
        }

        public int zone
        {
            get;
            set;
        }

        public int king
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Derives from `BaseData`, unlike `Msg`, which is what gives it the `initData` method that
    /// `initRedPacketInfo` calls with raw JSON.
    /// </summary>
    public class RedPacketInfo : BaseData
    {
        public RedPacketInfo()
        {
        }

        public int my
        {
            get;
            set;
        }

        public int mycount
        {
            get;
            set;
        }

        public string id
        {
            get;
            set;
        }

        public int cfgid
        {
            get;
            set;
        }

        public int type
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public int quality
        {
            get;
            set;
        }
    }
}
