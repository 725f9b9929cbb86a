/*
 * Holds the arena state from the server and turns its raw JSON into typed lists. The raw members
 * and reward values must be set before init runs, because init builds membersList and rewardInfo
 * from them. The rank, log, shop and achievement lists are each replaced as a whole by their own
 * init method from a separate JSON list, so they can be refreshed on their own. getCanReward reads
 * only rewardInfo, so its answer matches the last init call.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 竞技场: 段位、排名、对手、宝箱、幸运值, 上赛季奖励, 排行、战报、商店与成就
/// </summary>
public class ArenaData : BaseData
{
    public int id { get; set; }
    public int rank { get; set; }
    public int last_rank { get; set; }
    public int fight_num { get; set; }
    public int refresh { get; set; }
    public int box_num { get; set; }
    public int box_free { get; set; }
    public int luck { get; set; }
    public int oldluck { get; set; }
    public int like { get; set; }
    public int glory { get; set; }

    /// <summary>
    /// 服务器的对手列表与上赛季奖励
    /// </summary>
    public JsonData[] members { get; set; }
    public JsonData reward { get; set; }

    /// <summary>
    /// These lists start empty, so a screen that reads them before any response arrives sees no
    /// entries.
    /// </summary>
    public ArrayList membersList = new ArrayList();
    public RewardInfo rewardInfo = new RewardInfo();
    public ArrayList rankList = new ArrayList();
    public ArrayList logList = new ArrayList();
    public List<ShopList> shopList = new List<ShopList>();
    public List<ContributeList> contributeList = new List<ContributeList>();

    /// <summary>
    /// 对手与上赛季奖励(竞技场信息的回应以 false 调用)
    /// </summary>
    public void init(bool isNew)
    {
        membersList = new ArrayList(json2list<PlayerInfo>(members));
        // A reward that is null or not a JSON object (an array or a number, for example) becomes a
        // fresh RewardInfo with id 0, so getCanReward then returns false.
        rewardInfo = reward != null && reward.IsObject ? json2info<RewardInfo>(reward) : new RewardInfo();
    }

    /// <summary>
    /// 有上赛季的奖励可以领取
    /// </summary>
    public bool getCanReward()
    {
        // id 0 means there is no last-season reward and done 0 means it has not been claimed yet.
        // Example: id 3 with done 0 gives true, and id 3 with done 1 gives false.
        return rewardInfo.id != 0 && rewardInfo.done == 0;
    }

    public void initRank(JsonData list)
    {
        // Each call replaces the whole list. The typed result is wrapped in an ArrayList for
        // callers that read it untyped.
        rankList = new ArrayList(json2list<RankList>(list));
    }

    public void initLogs(JsonData list)
    {
        logList = new ArrayList(json2list<ReplayList>(list));
    }

    public void initShopList(JsonData list)
    {
        shopList = json2list<ShopList>(list);
    }

    public void initContributeList(JsonData list)
    {
        contributeList = json2list<ContributeList>(list);
    }

    /// <summary>
    /// The last-season reward record. An id of 0 stands for no reward, as getCanReward reads it.
    /// </summary>
    public class RewardInfo
    {
        public int id { get; set; }
        public int rank { get; set; }
        public int done { get; set; }
        public int luckly { get; set; }
    }

    /// <summary>
    /// One opponent in membersList.
    /// </summary>
    public class PlayerInfo
    {
        public string uid { get; set; }
        public string role_name { get; set; }
        public string mod { get; set; }
        public int icon_ex { get; set; }
        public int quality { get; set; }
        public int cpi { get; set; }
        public int rank { get; set; }
        public int npc { get; set; }
    }

    public class RankList
    {
        public int id { get; set; }
        public string uid { get; set; }
        public string role_name { get; set; }
        public string short_name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int level { get; set; }
        public int cpi { get; set; }
        public int rank { get; set; }
        public int up { get; set; }
    }

    /// <summary>
    /// One battle report entry. LadderData.initLogs uses the same type for ladder reports.
    /// </summary>
    public class ReplayList
    {
        public string combatid { get; set; }
        public string role_name { get; set; }
        public string short_name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int level { get; set; }
        public int oldrank { get; set; }
        public int newrank { get; set; }
        public int time { get; set; }
        public int win { get; set; }
    }

    public class ShopList
    {
        public int id { get; set; }
        public string res { get; set; }
        public string req { get; set; }
        public int num { get; set; }
        public int max { get; set; }
    }

    public class ContributeList
    {
        public int id { get; set; }
        public int type { get; set; }
        public int value { get; set; }
        public string res { get; set; }
        public string desc { get; set; }
        public int state { get; set; }
    }
}
