/*
 * Holds the league-war state and turns raw JSON arrays from the server into typed lists. The reply
 * mapping fills the properties first. init converts the map and the members, initBattle converts
 * the current city and both sides, and the other init methods each fill one list or info object
 * from their own reply. Every Map list here is built through json2maps, which also attaches each
 * row's league_war_city config from Cache. getPer1 to getPer3 count cities by defending league,
 * and getLeagueName and getLeagueColorStr format league labels for display.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 联盟战: 地图上的城池、所在城池的战斗、积分、城池奖励、挂机与结算
/// </summary>
public class LeagueWarData : BaseData
{
    /// <summary>
    /// 联盟的颜色(按联盟 id)
    /// </summary>
    private static readonly string[] leagueColors = { "ffffff", "ff5a5a", "5ab4ff", "5aff78" };

    /// <summary>
    /// 杯主、联盟宣言、三个联盟的战队名、第几轮、已点赞与点赞数
    /// </summary>
    public string owner_id { get; set; }
    public string owner_name { get; set; }
    public string war { get; set; }
    public string name1 { get; set; }
    public string name2 { get; set; }
    public string name3 { get; set; }
    public int pos { get; set; }
    public int agree { get; set; }
    public int num { get; set; }

    /// <summary>
    /// 城池奖励未开, 服务器时间, 下次联盟战的时间, 今天零点
    /// </summary>
    public int city_tips { get; set; }
    public int server_time { get; set; }
    public int reset_time { get; set; }
    public int today_time { get; set; }

    /// <summary>
    /// 挂机中, 挂机有奖可领, 挂机加成的购买次数
    /// </summary>
    public int auto { get; set; }
    public int auto_res { get; set; }
    public int paynum { get; set; }

    /// <summary>
    /// 战斗中: 自己的联盟, 攻击冷却, 必杀能量, 复活次数, 城池剩余时间, 士气与鼓舞加成, 奖励, 随机事件
    /// </summary>
    public int league { get; set; }
    public int cd { get; set; }
    public int super { get; set; }
    public int life_num { get; set; }
    public int remain { get; set; }
    public int morale { get; set; }
    public int hurt { get; set; }
    public string res { get; set; }
    public int type { get; set; }

    /// <summary>
    /// 联盟排名, 爵位奖励
    /// </summary>
    public int rank { get; set; }
    public string glory_res { get; set; }

    /// <summary>
    /// 服务器的城池、战队成员、战斗的城池与双方、排行
    /// </summary>
    public JsonData[] map { get; set; }
    public JsonData[] members { get; set; }
    public JsonData info { get; set; }
    public JsonData[] attack { get; set; }
    public JsonData[] defend { get; set; }

    public int startTime;
    public ArrayList mapList = new ArrayList();
    public ArrayList memberList = new ArrayList();
    public ArrayList battleList = new ArrayList();
    public ArrayList attackList = new ArrayList();
    public ArrayList defendList = new ArrayList();
    public List<RankPlayerInfo> topList = new List<RankPlayerInfo>();
    /// <summary>
    /// Starts as an empty Map, so joinEnemy compares against attack 0 until initBattle sets a real
    /// city. Its city field stays null until then.
    /// </summary>
    public Map cityInfo = new Map();
    public LandAward landAward;
    public EndWarInfo endWarInfo;
    public HangInfo hangInfo;
    public ScoreInfo scoreInfo;

    /// <summary>
    /// 三个联盟占有城池的比例
    /// </summary>
    public float getPer1
    {
        get { return getPer(1); }
    }

    public float getPer2
    {
        get { return getPer(2); }
    }

    public float getPer3
    {
        get { return getPer(3); }
    }

    /// <summary>
    /// Returns the percentage from 0 to 100 of mapList rows whose defend equals leagueId. For
    /// example, 12 cities with 3 defended by league 2 gives 3 * 100f / 12 = 25. An empty mapList
    /// returns 0 instead of the NaN that 0 / 0 would give in float arithmetic.
    /// </summary>
    private float getPer(int leagueId)
    {
        int count = 0;
        foreach (Map m in mapList)
        {
            if (m.defend == leagueId)
            {
                count++;
            }
        }
        return mapList.Count == 0 ? 0 : count * 100f / mapList.Count;
    }

    public void init()
    {
        // Both lists are rebuilt from the map and members properties, so those must already be
        // mapped from the reply. Any earlier rows are dropped.
        mapList = new ArrayList(json2maps(map));
        // Members reuse LeagueData.MemberInfo as their row type.
        memberList = new ArrayList(json2list<LeagueData.MemberInfo>(members));
    }

    /// <summary>
    /// 进入或攻击一座城池后: 城池与双方在场的人
    /// </summary>
    public void initBattle()
    {
        // When the reply has no info, the previous cityInfo is kept, but both side lists are still
        // rebuilt below.
        if (info != null)
        {
            // json2maps takes a sequence, so the single row is wrapped in a one-element array and
            // the one result is taken back, with its city config attached.
            cityInfo = json2maps(new[] { info })[0];
        }
        attackList = new ArrayList(json2list<Enemy>(attack));
        defendList = new ArrayList(json2list<Enemy>(defend));
    }

    public void initCityData(JsonData data)
    {
        // Each row under "list" is linked to its city config by json2maps before it enters
        // battleList.
        battleList = new ArrayList(json2maps(data["list"]));
    }

    /// <summary>
    /// 有人进入所在城池
    /// </summary>
    public Enemy joinEnemy(JsonData data)
    {
        Enemy enemy = json2info<Enemy>(data);
        (enemy.league_id == cityInfo.attack ? attackList : defendList).Add(enemy);
        return enemy;
    }

    public void initTopData(JsonData data)
    {
        topList = json2list<RankPlayerInfo>(data["list"]);
    }

    /// <summary>
    /// 排名已由 initData 赋值, 奖励档位来自配置
    /// </summary>
    public void initRankInfo()
    {
    }

    public void initLandAward(JsonData data)
    {
        landAward = json2info<LandAward>(data);
    }

    public void initEndWarInfo(JsonData data)
    {
        endWarInfo = json2info<EndWarInfo>(data);
        // reportList is a field rather than a property and is filled separately from the reply's
        // "list" entry. It must come after json2info, because it writes into the object just
        // created.
        endWarInfo.reportList = json2list<Report>(data["list"]);
    }

    public void initHangInfo(JsonData data)
    {
        hangInfo = json2info<HangInfo>(data);
    }

    public void initScoreInfo(JsonData data)
    {
        scoreInfo = json2info<ScoreInfo>(data);
        // Like reportList, scoreList is a plain field and is filled from "list" after the info
        // object exists.
        scoreInfo.scoreList = json2list<ScorePlayerInfo>(data["list"]);
    }

    /// <summary>
    /// 联盟名(isShort 时为简称)
    /// </summary>
    public string getLeagueName(int id, bool isShort = false)
    {
        // Looks up the league config by id. A null entry yields an empty string rather than an
        // exception, and isShort picks short_name over name.
        league_info info = (league_info)Cache.LeagueInfoList[id];
        if (info == null)
        {
            return string.Empty;
        }
        return isShort ? info.short_name : info.name;
    }

    public string getLeagueNameshort(int id)
    {
        return getLeagueName(id, true);
    }

    public string getLeagueColorStr(int id, string str)
    {
        // Wraps str in a colour tag and its "[-]" closer. Ids at or past the table length fall
        // back to index 0, so id 2 gives "[5ab4ff]" + str + "[-]" and id 7 gives index 0's colour.
        // The id is expected to be zero or more.
        return "[" + leagueColors[id < leagueColors.Length ? id : 0] + "]" + str + "[-]";
    }

    private List<Map> json2maps(IEnumerable rows)
    {
        List<Map> list = json2list<Map>(rows);
        foreach (Map m in list)
        {
            // The config is looked up by the row's id and written into each row in place, so the
            // returned list holds the same updated objects.
            m.city = (league_war_city)Cache.LeagueWarCityList[m.id];
        }
        return list;
    }

    /// <summary>
    /// 城池: 攻守双方的联盟, 战斗中为 1, 胜率、击杀与结束时间
    /// </summary>
    public class Map
    {
        public int id { get; set; }
        public int attack { get; set; }
        public int defend { get; set; }
        public int status { get; set; }
        public int attack_per { get; set; }
        public int defend_per { get; set; }
        public int attack_kill { get; set; }
        public int defend_kill { get; set; }
        public int end_time { get; set; }
        /// <summary>
        /// This is not read from JSON; json2maps sets it after parsing.
        /// </summary>
        public league_war_city city;
    }

    /// <summary>
    /// 城池中的人
    /// </summary>
    public class Enemy
    {
        public string uid { get; set; }
        public string role_name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int league_id { get; set; }
    }

    /// <summary>
    /// 城池中击杀排行的人
    /// </summary>
    public class RankPlayerInfo
    {
        public string uid { get; set; }
        public string role_name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int rank { get; set; }
        public int score { get; set; }
        public int kill { get; set; }
        public int pos { get; set; }
        public int league_id { get; set; }
        public string league_short { get; set; }
    }

    /// <summary>
    /// 积分: 清除冷却的次数, 冷却, 排名, 积分, 记录与排行
    /// </summary>
    public class ScoreInfo
    {
        public int clear { get; set; }
        public int cd { get; set; }
        public int rank { get; set; }
        public int score { get; set; }
        public string[] logs { get; set; }
        public List<ScorePlayerInfo> scoreList;
    }

    public class ScorePlayerInfo
    {
        public string uid { get; set; }
        public string role_name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int league_id { get; set; }
        public int pos { get; set; }
        public int rank { get; set; }
        public int score { get; set; }
        public int cd { get; set; }
    }

    /// <summary>
    /// 城池奖励: 四个时段可领与已领, 三类城池两个时段的奖励, 四个时段的排名
    /// </summary>
    public class LandAward
    {
        public int award_1 { get; set; }
        public int award_2 { get; set; }
        public int award_3 { get; set; }
        public int award_4 { get; set; }
        public int get_1 { get; set; }
        public int get_2 { get; set; }
        public int get_3 { get; set; }
        public int get_4 { get; set; }
        /// <summary>
        /// Holds the rewards for each of the three city kinds, and each ResInfo holds its two
        /// periods as strings.
        /// </summary>
        public LandRes res { get; set; }
        /// <summary>
        /// Holds the ranking for each of the four periods; RankInfo carries no properties.
        /// </summary>
        public LandRank rank { get; set; }
    }

    public class LandRes
    {
        public ResInfo c1 { get; set; }
        public ResInfo c2 { get; set; }
        public ResInfo c3 { get; set; }
    }

    public class ResInfo
    {
        public string h1 { get; set; }
        public string h2 { get; set; }
    }

    public class LandRank
    {
        public RankInfo h1 { get; set; }
        public RankInfo h2 { get; set; }
        public RankInfo h3 { get; set; }
        public RankInfo h4 { get; set; }
    }

    public class RankInfo
    {
    }

    /// <summary>
    /// 结算: 下次开战, 各城池战报
    /// </summary>
    public class EndWarInfo
    {
        public string next { get; set; }
        public List<Report> reportList;
    }

    public class Report
    {
        public int id { get; set; }
        public int win { get; set; }
        public int attack { get; set; }
        public int defend { get; set; }
        public int attack_rate { get; set; }
        public int defend_rate { get; set; }
    }

    /// <summary>
    /// 挂机: 挂机中, 挂机所得, 场数, 加成购买次数, 今日可挂场数
    /// </summary>
    public class HangInfo
    {
        public int auto { get; set; }
        public string auto_res { get; set; }
        public int auto_num { get; set; }
        public int paynum { get; set; }
        public int num { get; set; }
    }
}
