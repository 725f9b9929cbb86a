/*
 * Holds the knight duel state. initInfo converts the four round arrays and the fighting members,
 * which must already be set. initRaceList then loads the sign-up roster and seeds the selection
 * from memberList, so initInfo has to run first or the seed comes from an older memberList. The
 * selection is kept per weapon type in selectList. addList, removeList and getIsCheck change or
 * test it by member name, and the count methods and getTotalName read it; getTotalName joins the
 * selected uids into one comma-separated string.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 骑士团争霸: 赛程(四轮对阵与决赛), 出战成员, 报名名单(按职业选人), 奖励
/// </summary>
public class KnightDuelData : BaseData
{
    /// <summary>
    /// 0 报名中, 1 比赛中, 2 已结束; 下一阶段开始时间, 上届冠军, 有奖可领, 已点赞
    /// </summary>
    public int state { get; set; }
    public int next_time { get; set; }
    public string last { get; set; }
    public int reward { get; set; }
    public int agree { get; set; }

    /// <summary>
    /// 服务器的各轮对阵与出战成员
    /// </summary>
    public JsonData[] race1 { get; set; }
    public JsonData[] race2 { get; set; }
    public JsonData[] race3 { get; set; }
    public JsonData[] race4 { get; set; }
    public JsonData[] race5 { get; set; }
    public JsonData[] members { get; set; }

    /// <summary>
    /// Only rounds 1 to 4 get typed lists. race5 stays raw JSON, and initInfo only swaps a null
    /// race5 for an empty array, so readers can take its Length without a null check.
    /// </summary>
    public List<RaceInfo> race1List = new List<RaceInfo>();
    public List<RaceInfo> race2List = new List<RaceInfo>();
    public List<RaceInfo> race3List = new List<RaceInfo>();
    public List<RaceInfo> race4List = new List<RaceInfo>();
    public List<MemberInfo> memberList = new List<MemberInfo>();
    public List<RacerInfo> racerList = new List<RacerInfo>();
    public List<AwardInfo> awardList = new List<AwardInfo>();

    /// <summary>
    /// 选中的出战成员: 职业 -> 成员
    /// </summary>
    private readonly Dictionary<int, List<MemberInfo>> selectList = new Dictionary<int, List<MemberInfo>>();

    public void initInfo()
    {
        race1List = json2list<RaceInfo>(race1);
        race2List = json2list<RaceInfo>(race2);
        race3List = json2list<RaceInfo>(race3);
        race4List = json2list<RaceInfo>(race4);
        memberList = json2list<MemberInfo>(members);
        if (race5 == null)
        {
            race5 = new JsonData[0];
        }
    }

    /// <summary>
    /// 报名名单, 已出战的成员为选中
    /// </summary>
    public void initRaceList(JsonData data)
    {
        racerList = json2list<RacerInfo>(data["list"]);
        // Clearing first keeps repeated calls from adding the same members twice.
        selectList.Clear();
        foreach (MemberInfo m in memberList)
        {
            // Every member already sent to fight starts out selected under its own weapon_type.
            addList(m.weapon_type, m);
        }
    }

    public void initAwardList(JsonData list)
    {
        awardList = json2list<AwardInfo>(list);
    }

    public void addList(int type, MemberInfo info)
    {
        if (!selectList.ContainsKey(type))
        {
            // A bucket is created the first time a weapon type gets a member.
            selectList[type] = new List<MemberInfo>();
        }
        // There is no duplicate check, so adding the same member twice makes it count twice in
        // getTypeCount and getTotalCount.
        selectList[type].Add(info);
    }

    public void removeList(int type, string name)
    {
        if (selectList.ContainsKey(type))
        {
            // Removes every entry with that name in the bucket. An emptied bucket stays as a key
            // with count 0, and an unknown type is ignored.
            selectList[type].RemoveAll(m => m.name == name);
        }
    }

    public bool getIsCheck(int type, string name)
    {
        // An unknown type gives false instead of a lookup error. getTypeCount gives 0 the same
        // way.
        return selectList.ContainsKey(type) && selectList[type].Exists(m => m.name == name);
    }

    public int getTypeCount(int type)
    {
        return selectList.ContainsKey(type) ? selectList[type].Count : 0;
    }

    public int getTotalCount()
    {
        int count = 0;
        // Example: two members under type 1 and three under type 2 give 5.
        foreach (List<MemberInfo> list in selectList.Values)
        {
            count += list.Count;
        }
        return count;
    }

    /// <summary>
    /// 选中成员的 uid, 以逗号分隔
    /// </summary>
    public string getTotalName()
    {
        List<string> uids = new List<string>();
        foreach (List<MemberInfo> list in selectList.Values)
        {
            uids.AddRange(list.ConvertAll(m => m.uid));
        }
        // Groups come in the dictionary's enumeration order, and members in insertion order within
        // each group. Example: uids a and b give "a,b". With nothing selected the result is an
        // empty string.
        return string.Join(",", uids.ToArray());
    }

    public class RaceInfo
    {
        public string left { get; set; }
        public string right { get; set; }
        public int self { get; set; }
        public int win { get; set; }
        public int done { get; set; }
        public string combatid { get; set; }
    }

    public class MemberInfo
    {
        public string uid { get; set; }
        public string name { get; set; }
        public int quality { get; set; }
        public int pos { get; set; }
        public int weapon_type { get; set; }
    }

    public class RacerInfo
    {
        public string uid { get; set; }
        public string name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int level { get; set; }
        public int cpi { get; set; }
        public int job { get; set; }
        public int pos { get; set; }
        public int weapon_type { get; set; }
        public int typeMax;
    }

    public class AwardInfo
    {
        public int id { get; set; }
        public string ename { get; set; }
        public string eshort { get; set; }
        public int state { get; set; }
    }
}
