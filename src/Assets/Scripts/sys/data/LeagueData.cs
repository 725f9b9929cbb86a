/*
 * Holds the client copy of the player's league, built from several server replies. The reply
 * mapping fills the scalar properties, and then init gives a missing id a default. initMembers,
 * initPosition, initLogs and initGodness each rebuild one collection from their own reply.
 * initPosition and initGodness first pass the whole reply to initData and then read its "list"
 * entry. The nested classes are the row shapes those lists are parsed into.
 */
using System.Collections;
using LitJson;

/// <summary>
/// 联盟: 信息、成员、职位(王妃由好友中选出)、日志、女神、福利与猎魔
/// </summary>
public class LeagueData : BaseData
{
    public int id { get; set; }
    public string title { get; set; }
    public string short_name { get; set; }
    public string info { get; set; }
    public string owner { get; set; }
    public string owner_name { get; set; }

    /// <summary>
    /// 联系方式的类型(如 QQ群)与号码
    /// </summary>
    public string type { get; set; }
    public string contact { get; set; }

    /// <summary>
    /// 自己的职位, 职位奖励已领取, 职位刷新时间
    /// </summary>
    public string position { get; set; }
    public int is_gift { get; set; }
    public int flush_time { get; set; }

    /// <summary>
    /// 福利: 祈福次数(负数为已领), 礼包等级
    /// </summary>
    public int pray_num { get; set; }
    public int gift_level { get; set; }

    /// <summary>
    /// 猎魔: 当前魔物, 今日最高, 击杀者
    /// </summary>
    public int boss_id { get; set; }
    public int boss_max { get; set; }
    public string killer { get; set; }

    /// <summary>
    /// 女神捐献: 个人与联盟剩余次数
    /// </summary>
    public int donate_max { get; set; }
    public int donate_role_max { get; set; }

    public Position fei1;
    public Position fei2;

    /// <summary>
    /// 选作王妃的好友名
    /// </summary>
    public string feiName;

    public ArrayList memberList = new ArrayList();
    public ArrayList posList = new ArrayList();
    public ArrayList logList = new ArrayList();

    /// <summary>
    /// 女神: id -> Godness
    /// </summary>
    public Hashtable godnessList = new Hashtable();

    /// <summary>
    /// 联盟信息没有带 id 时为角色所在的联盟
    /// </summary>
    public void init()
    {
        // Only a zero id is replaced. A nonzero id is kept even when it differs from the role's
        // league_id, so this must run after the reply is mapped.
        if (id == 0)
        {
            id = Data.role.league_id;
        }
    }

    public void initMembers(JsonData list)
    {
        // A new ArrayList is assigned, so a reference taken before this call still holds the old
        // members.
        memberList = new ArrayList(json2list<MemberInfo>(list));
    }

    public void initPosition(JsonData data)
    {
        initData(data);
        // The reply must carry a "list" entry. posList is rebuilt from it after initData has seen
        // the same reply.
        posList = new ArrayList(json2list<Position>(data["list"]));
        // Every position refresh drops both queen slots. This method only ever sets them to null.
        fei1 = null;
        fei2 = null;
    }

    public void initLogs(JsonData list)
    {
        logList = new ArrayList(json2list<Message>(list));
    }

    public void initGodness(JsonData data)
    {
        initData(data);
        // The table is cleared in place rather than replaced, so anyone holding it sees the new
        // contents. If a god id appears twice in the list, the later row wins because the indexer
        // overwrites.
        godnessList.Clear();
        foreach (Godness god in json2list<Godness>(data["list"]))
        {
            godnessList[god.id] = god;
        }
    }

    public class Position
    {
        public string uid { get; set; }
        public string role_name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int pos { get; set; }

        /// <summary>
        /// 同一职位中的次序(王妃 0/1)
        /// </summary>
        public int order { get; set; }
    }

    public class MemberInfo
    {
        public string uid { get; set; }
        public string role_name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int level { get; set; }
        public int pos { get; set; }
        public int position { get; set; }
        public long point { get; set; }
        public long daily_point { get; set; }
        public int online { get; set; }
        public int time { get; set; }
    }

    public class Message
    {
        public string time { get; set; }
        public string msg { get; set; }
    }

    public class Godness
    {
        public int id { get; set; }
        public int level { get; set; }
        public int exp { get; set; }
        public JsonData effect { get; set; }
    }
}
