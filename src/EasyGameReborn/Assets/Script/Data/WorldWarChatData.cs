/*
 * Keeps three chat channels, selected by type 1, 2 and 3. InitList must run first to create the
 * empty lists; until then, InitAllList and AddMsg return without doing anything. InitAllList
 * appends a batch of JSON messages, all tagged with the batch's type. AddMsg appends one message
 * and trims its channel to the newest 20.
 */
using System.Collections;
using LitJson;

public class WorldWarChatData : BaseData
{
    public ArrayList worldList; //综合频道
    public ArrayList localList; //本服频道
    public ArrayList unionList; //公会频道

    public JsonData[] list1 { set; get; }
    public JsonData[] list2 { set; get; }
    public JsonData[] list3 { set; get; }

    /// <summary>
    /// Set only by InitList; it keeps the list methods away from the lists while they are still
    /// null.
    /// </summary>
    private bool _isinit;
    public bool isInit()
    {
        return _isinit;
    }
        
    public void InitList()
    {
        _isinit = true;
        // Calling InitList again replaces the lists and discards any messages held.
        worldList = new ArrayList();
        localList = new ArrayList();
        unionList = new ArrayList();
    }

    public WorldWarChatList chatList;

    public void InitAllList(JsonData msg)
    {
        if(!_isinit)
        {
            return;
        }
      
        chatList = this.json2info<WorldWarChatList>(msg);
        if(chatList.list != null)
        {
            // Unlike AddMsg, this bulk load applies no 20-message cap.
            for(int i=0;i< chatList.list.Count;i++)
            {
                WorldWarChatMsg ent = this.json2info<WorldWarChatMsg>(chatList.list[i]);

                // Each message is stamped with the batch's type; a type outside 1 to 3 places it
                // in no list.
                ent.type = chatList.type;

                switch (chatList.type)
                {
                    case 1:
                        worldList.Add(ent);
                        break;
                    case 2:
                        localList.Add(ent);
                        break;
                    case 3:
                        unionList.Add(ent);
                        break;
                }
            }
        }
    }

    public void AddMsg(WorldWarChatMsg msg)
    {
        if (!_isinit)
        {
            return;
        }
        if (msg.type == 1)
        {
            worldList.Add(msg);
            // Drops the oldest messages from the front: with 20 held, adding one makes 21 and
            // removing index 0 leaves 20.
            while (worldList.Count > 20)
            {
                worldList.RemoveAt(0);
            }
        }
       else if (msg.type == 2)
        {
            localList.Add(msg);
            while (localList.Count > 20)
            {
                localList.RemoveAt(0);
            }
        }
        else if (msg.type == 3)
        {
            unionList.Add(msg);
            while (unionList.Count > 20)
            {
                unionList.RemoveAt(0);
            }
        }
    }

    //发送离线聊天信息结构
    public class WorldWarChatList
    {
        public int type { set; get; }

        public JsonData list { set; get; }
    }

    //发送离线聊天信息结构
    public class WorldWarChatMsg
    {
        public int type { set; get; }

        public string uid { set; get; }

        public string role_name { set; get; }

        public string text { set; get; }

        public string time { set; get; }

        public string server { set; get; }

        public string mod { set; get; }

        public int pos { set; get; }

        public int city { set; get; }

        public string alliance { set; get; }
    }
}
