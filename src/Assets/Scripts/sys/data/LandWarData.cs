/*
 * Holds the land war state across its screens. init converts the held, top and relation arrays,
 * which must already be set, and separate init methods replace the occupied, land, personal rank,
 * guild rank, union and report lists. Entering a land calls initLandInfo, which builds landInfo
 * with its land and card configs, mine points and card logs. updateLandInfo and initOccupy then
 * patch gemsList in place by pos, so they only affect the land loaded by the last initLandInfo.
 * initCardInfo builds the card counts keyed by card id, plus the target list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 军团战(领地战): 备战信息, 地图上的地块, 进入的地块(矿点、卡牌、日志), 排行与结算
/// </summary>
public class LandWarData : BaseData
{
    /// <summary>
    /// 备战: 开启(0 备战中), 开启时间, 可点赞, 备战等级与加成, 跨服
    /// </summary>
    public int open { get; set; }
    public int open_time { get; set; }
    public int agree { get; set; }
    public int step { get; set; }
    public int add { get; set; }
    public int zone { get; set; }

    /// <summary>
    /// 战场: 剩余秒数, 我的排名
    /// </summary>
    public int remain { get; set; }
    public int myrank { get; set; }

    /// <summary>
    /// 服务器的占领者、上届前列、敌友关系
    /// </summary>
    public JsonData[] held { get; set; }
    public JsonData[] top { get; set; }
    public JsonData[] relation { get; set; }

    public int endTime;
    public int addCount;
    public int addPer;

    /// <summary>
    /// Every list and info object starts empty, so a screen that reads it before its response sees
    /// no data instead of null.
    /// </summary>
    public List<HeldInfo> heldList = new List<HeldInfo>();
    public List<TopPlayer> topList = new List<TopPlayer>();
    public List<relationInfo> relationList = new List<relationInfo>();
    public List<OccupyInfo> occupyList = new List<OccupyInfo>();
    public List<LandListInfo> landInfoList = new List<LandListInfo>();
    public List<PersonRankInfo> personRankList = new List<PersonRankInfo>();
    public List<KnightRankInfo> knightRankList = new List<KnightRankInfo>();
    public LandInfo landInfo = new LandInfo();
    public CardInfo cardInfo = new CardInfo();
    public UnionInfo unionInfo = new UnionInfo();
    public LandReportInfo reportInfo = new LandReportInfo();

    public void init()
    {
        // held, top and relation must be set from the response before this runs.
        heldList = json2list<HeldInfo>(held);
        topList = json2list<TopPlayer>(top);
        relationList = json2list<relationInfo>(relation);
    }

    public void initOccupyList(JsonData list)
    {
        occupyList = json2list<OccupyInfo>(list);
    }

    public void initLandList(JsonData list)
    {
        landInfoList = json2list<LandListInfo>(list);
    }

    public void initPersonRankList(JsonData list)
    {
        personRankList = json2list<PersonRankInfo>(list);
    }

    public void initKnightRankList(JsonData list)
    {
        knightRankList = json2list<KnightRankInfo>(list);
    }

    public void initUnionInfo(JsonData data)
    {
        // A fresh UnionInfo each time, so the previous list is dropped and not merged.
        unionInfo = new UnionInfo();
        unionInfo.unionList = json2list<UnionList>(data["list"]);
    }

    public void initLandReport(JsonData data)
    {
        // Same as initUnionInfo: the report list is rebuilt from data["list"] into a new holder.
        reportInfo = new LandReportInfo();
        reportInfo.reportList = json2list<ReportInfo>(data["list"]);
    }

    /// <summary>
    /// 进入的地块: 地块与卡牌的配置, 矿点, 卡牌日志
    /// </summary>
    public void initLandInfo(JsonData data)
    {
        landInfo = json2info<LandInfo>(data);
        // The land config is found by landInfo.id and the card config by card_id. Both lookups
        // need the scalar fields that json2info just filled.
        landInfo.land = (union_war_land)Cache.UnionWarLandList[landInfo.id];
        landInfo.card = (union_war_card)Cache.UnionWarCardList[landInfo.card_id];
        // The gems and logs arrays come from the same response as the scalar fields.
        landInfo.gemsList = json2list<Gem>(data["gems"]);
        landInfo.cardLogList = json2list<CardLog>(data["logs"]);
    }

    /// <summary>
    /// 矿点的血量、矿量与得分变化
    /// </summary>
    public void updateLandInfo(JsonData data)
    {
        foreach (Gem value in json2list<Gem>(data["gems"]))
        {
            // Gems are matched by pos. An incoming gem whose pos is not in gemsList is ignored.
            Gem gem = landInfo.gemsList.Find(g => g.pos == value.pos);
            if (gem != null)
            {
                // Only hp, remaining ore and score are copied; owner and the other fields stay as
                // they were. Example: an update for pos 3 with hp 40 changes only that gem's hp,
                // ore and score.
                gem.hp = value.hp;
                gem.gem = value.gem;
                gem.score = value.score;
            }
        }
    }

    /// <summary>
    /// 有人占领了一个矿点
    /// </summary>
    public Gem initOccupy(JsonData data)
    {
        Gem gem = json2info<Gem>(data);
        int index = landInfo.gemsList.FindIndex(g => g.pos == gem.pos);
        if (index >= 0)
        {
            // The whole Gem is replaced, unlike in updateLandInfo, so the new owner fields take
            // effect. If pos is not found nothing is stored, but the parsed gem is still returned.
            landInfo.gemsList[index] = gem;
        }
        return gem;
    }

    /// <summary>
    /// 卡牌详情: 各卡的数量(卡牌 id -> 张数), 可用卡的目标
    /// </summary>
    public void initCardInfo(JsonData data)
    {
        cardInfo = json2info<CardInfo>(data);
        cardInfo.targetList = json2list<CardTarget>(data["list"]);
        // data["cards"] is a JSON object whose keys are card ids as strings and whose values are
        // counts. Example: {"12": 3} gives a CardMsg with count 3 for card 12.
        foreach (DictionaryEntry item in data["cards"])
        {
            CardMsg msg = new CardMsg();
            msg.card = (union_war_card)Cache.UnionWarCardList[Convert.ToInt32(item.Key)];
            msg.count = Convert.ToInt32(item.Value.ToString());
            // Stored under the config's own id, read from msg.card, rather than under the parsed
            // key.
            cardInfo.cardList[msg.card.id] = msg;
        }
    }

    /// <summary>
    /// 结算: 地块被占领后返回地图(其他为立即结算)
    /// </summary>
    public enum LandType
    {
        Type_Tear = 1
    }

    public class HeldInfo
    {
        public int id { get; set; }
        public string uname { get; set; }
        public string uname_short { get; set; }
    }

    public class TopPlayer
    {
        public string mod { get; set; }
        public string role_name { get; set; }
        public int quality { get; set; }
    }

    public class relationInfo
    {
        public int pos { get; set; }
        public string name { get; set; }
        public int alive { get; set; }
    }

    public class OccupyInfo
    {
        public int id { get; set; }
        public string owner { get; set; }
        public string owner_short { get; set; }
    }

    public class LandListInfo
    {
        public int id { get; set; }
        public int held { get; set; }
        public string owner { get; set; }
        public string owner_short { get; set; }
        public int percent { get; set; }
        public int rank { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<LandTopInfo> landTopList { get; set; } = new List<LandTopInfo>();
    }

    public class LandTopInfo
    {
        public int percent { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
    }

    public class PersonRankInfo
    {
        public int rank { get; set; }
        public string uid { get; set; }
        public string mod { get; set; }
        public string role_name { get; set; }
        public int quality { get; set; }
        public int score { get; set; }
        public string union_name { get; set; }
    }

    public class KnightRankInfo
    {
        public int rank { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
        public int score { get; set; }
        public int gem { get; set; }
        public int score_percent { get; set; }
    }

    public class UnionInfo
    {
        public List<UnionList> unionList = new List<UnionList>();
    }

    public class UnionList
    {
        public string id { get; set; }
        public string short_name { get; set; }
        public int num { get; set; }
        public int state { get; set; }
    }

    public class CardInfo
    {
        public int relation { get; set; }
        public int add { get; set; }
        public List<CardTarget> targetList = new List<CardTarget>();
        /// <summary>
        /// Keyed by the card config's id and filled by initCardInfo.
        /// </summary>
        public Dictionary<int, CardMsg> cardList = new Dictionary<int, CardMsg>();
    }

    public class CardMsg
    {
        public union_war_card card;
        public int count;
    }

    public class CardTarget
    {
        public string id { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
        public string league { get; set; }
        public int buff { get; set; }
        public int debuff { get; set; }
        /// <summary>
        /// Kept as raw JsonData; nothing in this class converts it.
        /// </summary>
        public JsonData cards { get; set; }
    }

    public class UseCardInfo
    {
        public int id { get; set; }
        public string to { get; set; }
        public string fname { get; set; }
        public string fshort_name { get; set; }
        public string tname { get; set; }
    }

    public class CardLog
    {
        public string id { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public int num { get; set; }
    }

    public class KillInfo
    {
        public int pos { get; set; }
        public int hp { get; set; }
        public string role_name { get; set; }
    }

    public class LandBalance
    {
        /// <summary>
        /// The outcome kind, read as the LandType enum declared above.
        /// </summary>
        public LandType type { get; set; }
        public string name { get; set; }
    }

    public class LandReportInfo
    {
        public List<ReportInfo> reportList = new List<ReportInfo>();
    }

    public class ReportInfo
    {
        public int id { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
    }

    /// <summary>
    /// 矿点: 位置, 剩余矿量与品质, 占领者(军团简称、英雄)与血量, 新得分, 被击飞
    /// </summary>
    public class Gem
    {
        public int id { get; set; }
        /// <summary>
        /// pos is the key that updateLandInfo and initOccupy use to find a gem in gemsList.
        /// </summary>
        public int pos { get; set; }
        public int gem { get; set; }
        public int quality { get; set; }
        public string owner { get; set; }
        public string uname { get; set; }
        public string rname { get; set; }
        public string rmod { get; set; }
        public int rquality { get; set; }
        public int hp { get; set; }
        public int hp_max { get; set; }
        public int score { get; set; }
        public int fly { get; set; }
    }

    /// <summary>
    /// 进入的地块: 加速, 领先者与我的排名、矿量、积分, 满员, 手中的卡牌, 开火冷却(到期时间)
    /// </summary>
    public class LandInfo
    {
        public int id { get; set; }
        public int speed { get; set; }
        public string first { get; set; }
        public int first_gem { get; set; }
        public int first_score { get; set; }
        public string my { get; set; }
        public int my_rank { get; set; }
        public int my_gem { get; set; }
        public int my_score { get; set; }
        public int limit { get; set; }
        public int card_id { get; set; }
        public int card_expire { get; set; }
        public int card_used { get; set; }
        public int fire_cd { get; set; }
        /// <summary>
        /// The configs and both lists are attached by initLandInfo after the JSON fields are
        /// filled, not read from the JSON.
        /// </summary>
        public union_war_land land;
        public union_war_card card;
        public List<Gem> gemsList = new List<Gem>();
        public List<CardLog> cardLogList = new List<CardLog>();
    }
}
