/*
 * Holds the ladder season state and converts raw JSON into lists. init converts members and
 * events, which must already be set. initCardInfo looks nowCardId up in the ladder card config.
 * The rank, log and card history lists are each replaced as a whole by their own init method.
 * getMember searches the converted members by id, and getCanReward combines last_id with reward.
 */
using System.Collections;
using LitJson;

/// <summary>
/// 天梯: 本赛季与上赛季的段位、排名与奖励领取
/// </summary>
public class LadderData : BaseData {
    public int id { get; set; }
    public int rank { get; set; }
    public int last_id { get; set; }
    public int last_rank { get; set; }

    /// <summary>
    /// 上赛季奖励已领取为 1
    /// </summary>
    public int reward { get; set; }

    /// <summary>
    /// 今天还能用的卡片数, 当前要用的卡片
    /// </summary>
    public int cardRest { get; set; }
    public int nowCardId { get; set; }
    /// <summary>
    /// Set only by initCardInfo, so it matches nowCardId as it was at the last call to that method.
    /// </summary>
    public ladder_card nowCardInfo;

    /// <summary>
    /// 分组, 挑战冷却结束的时间, 排名有变化为 1
    /// </summary>
    public int gid { get; set; }
    public int cd { get; set; }
    public int change { get; set; }

    /// <summary>
    /// 服务器的同组成员与事件
    /// </summary>
    public JsonData[] members { get; set; }
    public JsonData[] events { get; set; }

    /// <summary>
    /// These lists start empty, so screens see no entries before a response arrives.
    /// </summary>
    public ArrayList membersList = new ArrayList();
    public ArrayList eventsList = new ArrayList();
    public ArrayList rankList = new ArrayList();
    public ArrayList logList = new ArrayList();
    public ArrayList cardHisList = new ArrayList();

    public void init() {
        membersList = new ArrayList(json2list<Member>(members));
        eventsList = new ArrayList(json2list<Event>(events));
    }

    public void initCardInfo() {
        // Call this after nowCardId has been set. The lookup is kept in nowCardInfo.
        nowCardInfo = (ladder_card)Cache.ladderCardList[nowCardId];
    }

    public void initRankData(JsonData data) {
        // Takes the wrapper object and reads its "list" key, unlike initLogs and initCardLogs,
        // which take the list itself.
        rankList = new ArrayList(json2list<RankMember>(data["list"]));
    }

    /// <summary>
    /// 战报(与竞技场的战报同样的条目)
    /// </summary>
    public void initLogs(JsonData list) {
        // Reuses the arena's ReplayList type, so ladder reports have the same fields.
        logList = new ArrayList(json2list<ArenaData.ReplayList>(list));
    }

    public void initCardLogs(JsonData list) {
        cardHisList = new ArrayList(json2list<CardHis>(list));
    }

    public Member getMember(string uid) {
        foreach (Member m in membersList) {
            // Compares the given uid with Member.id and returns the first match, or null when no
            // member has that id.
            if (m.id == uid) {
                return m;
            }
        }
        return null;
    }

    /// <summary>
    /// 天梯成员: 可以对其用卡
    /// </summary>
    public class Member {
        public string id { get; set; }
        public string name { get; set; }
        public string uname { get; set; }
        public string mod { get; set; }
        public string sign { get; set; }
        public int quality { get; set; }
        public int cpi { get; set; }
        public int rank { get; set; }
        public int pc { get; set; }
        public int good { get; set; }
        public int bad { get; set; }
    }

    /// <summary>
    /// 天梯事件: 谁对你用了什么卡
    /// </summary>
    public class Event {
        public int id { get; set; }
        public int cardid { get; set; }
        public string from { get; set; }
        public string fromName { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int done { get; set; }
    }

    /// <summary>
    /// 排行中的成员
    /// </summary>
    public class RankMember {
        public string id { get; set; }
        public string name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int level { get; set; }
        public int win { get; set; }
        public int hurt { get; set; }
    }

    /// <summary>
    /// 用卡记录
    /// </summary>
    public class CardHis {
        public int cardid { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public int time { get; set; }
    }

    /// <summary>
    /// 有上赛季的奖励可以领取
    /// </summary>
    public bool getCanReward() {
        // last_id 0 means there was no last-season standing and reward 1 means it was claimed.
        // Example: last_id 2 with reward 0 gives true.
        return last_id != 0 && reward == 0;
    }
}
