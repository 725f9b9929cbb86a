/*
 * Holds the player's role as mapped from server replies, mostly flat counters and tip flags read
 * by other screens. init seeds local_time from server_time. The two hero checks compare server_day
 * against a hero config's opening window and exchange window. initHeadPicture replaces both avatar
 * lists and custom from one reply.
 */
using System.Collections.Generic;
using LitJson;
using System.Collections;

/// <summary>
/// 角色数据
/// </summary>
public class RoleData : BaseData {
    public string uid { get; set; }
    public string role_name { get; set; }
    public int level { get; set; }
    public string mod { get; set; }
    public string icon { get; set; }
    public int vip { get; set; }
    public int gold { get; set; }
    public long coin { get; set; }
    public int ticket { get; set; }
    public int cpi { get; set; }
    public int server_id { get; set; }
    public string server_name { get; set; }
    public int server_day { get; set; }
    public int server_time { get; set; }
    public int reg_time { get; set; }
    public int league_id { get; set; }
    public string union_id { get; set; }
    public int fight_max { get; set; }
    public bool isGm { get; set; }
    public bool isSuper { get; set; }
    public string zone_id { get; set; }
    public string zone_name { get; set; }

    /// <summary>
    /// 收到服务器时间时的本地时间戳
    /// </summary>
    public long record_server_time { get; set; }

    /// <summary>
    /// 当前的服务器时间, 每秒前进
    /// </summary>
    public int local_time { get; set; }

    /// <summary>
    /// 友情点, 好友切磋与分享的提示
    /// </summary>
    public int quality { get; set; }

    /// <summary>
    /// 召唤之魂, 开服时间
    /// </summary>
    public int summon_soul { get; set; }

    /// <summary>
    /// 竞技场: 荣誉、积分、成就提示; 天梯提示; 特殊头像
    /// </summary>
    public int arena_glory { get; set; }
    public int arena_point { get; set; }
    public int arena_tips { get; set; }
    public int ladder { get; set; }
    public int icon_ex { get; set; }

    /// <summary>
    /// 骑士团: 水晶, 王权战提示, 申请、驻地、邀请、勋章、职位、争霸
    /// </summary>
    public int crystal { get; set; }
    public int kingwar { get; set; }
    public int union_apply { get; set; }
    public int union_home { get; set; }
    public int union_invite { get; set; }
    public int union_medal { get; set; }
    public int union_pos { get; set; }
    public int union_race { get; set; }

    /// <summary>
    /// 军团战: 剩余的行军加速次数
    /// </summary>
    public int union_war_double { get; set; }

    /// <summary>
    /// 联盟: 贡献、勋章; 礼包、祈福、猎魔、捐献、联盟战挂机的提示
    /// </summary>
    public long league_point { get; set; }
    public long league_medal { get; set; }
    public int league_gift { get; set; }
    public int league_pray { get; set; }
    public int league_boss { get; set; }
    public int league_donate { get; set; }
    public int league_auto { get; set; }

    /// <summary>
    /// 联盟战: 荣誉、爵位, 爵位奖励与城池奖励可领
    /// </summary>
    public int glory { get; set; }
    public int glory_level { get; set; }
    public int glory_get { get; set; }
    public int city_get { get; set; }

    /// <summary>
    /// 活动的提示与状态(按位)、渠道
    /// </summary>
    public int act_festival { get; set; }
    public int act_goldsign { get; set; }
    public int act_neko { get; set; }
    public int mgirl_type { get; set; }
    public int kingwar_open { get; set; }
    public string channel { get; set; }

    /// <summary>
    /// 改名次数, 换联盟次数, 签名, 今日已签到, 活跃度提示
    /// </summary>
    public int rename_num { get; set; }
    public int league_change { get; set; }
    public string sign { get; set; }
    public int signin { get; set; }
    public int act_active { get; set; }
    public int open_time { get; set; }
    public int rich_maxid { get; set; }
    public int friendship { get; set; }
    public int friendwar { get; set; }
    public int fbless { get; set; }
    public int act_share { get; set; }

    /// <summary>
    /// 活动列表的提示: 七日、次日、首充、VIP 礼包、美食、目标、版本、排行、永久、特惠
    /// </summary>
    public int act7 { get; set; }
    public int act2 { get; set; }
    public int firstaward { get; set; }
    public int vip_gift { get; set; }
    public int act_meal { get; set; }
    public int act_target { get; set; }
    public int act_version { get; set; }
    public int act_rank { get; set; }
    public int act_forever { get; set; }
    public int act_special { get; set; }

    /// <summary>
    /// 七日狂欢: 今天已记下的打折提示, 有打折提示的天
    /// </summary>
    public int actCrazy7today { get; set; }
    public List<int> act7_allList = new List<int>();

    /// <summary>
    /// 兑换用的勇气勋章与冠军勋章
    /// </summary>
    public int courage_medal { get; set; }
    public int champion_medal { get; set; }

    /// <summary>
    /// 试炼三种地图剩余的免费探索次数
    /// </summary>
    public int maze1 { get; set; }
    public int maze2 { get; set; }
    public int maze3 { get; set; }

    /// <summary>
    /// 离线探索的结算(登录时服务器给出)
    /// </summary>
    public BalanceInfo balanceInfo { get; set; }

    /// <summary>
    /// 世界战争: 所在联盟, 木材、石头、粮食、铁, 水灵珠、火灵珠、金灵珠
    /// </summary>
    public string alliance_id { get; set; }
    public int wood { get; set; }
    public int rock { get; set; }
    public int food { get; set; }
    public int iron { get; set; }
    public int mizunotama { get; set; }
    public int hinotama { get; set; }
    public int kinotama { get; set; }

    /// <summary>
    /// 选用的头像(0 为默认), 可选的英雄头像与特殊头像
    /// </summary>
    public int custom { get; set; }
    public List<int> headPictureList = new List<int>();
    /// <summary>
    /// Special avatars are string ids, unlike the int hero ids in headPictureList.
    /// </summary>
    public List<string> exheadPictureList = new List<string>();

    public void initHeadPicture(JsonData data) {
        // Each array is serialised back with ToJson and re-read as a typed List. The reply is
        // expected to carry "list", "exlist" and "custom".
        headPictureList = JsonMapper.ToObject<List<int>>(data["list"].ToJson());
        exheadPictureList = JsonMapper.ToObject<List<string>>(data["exlist"].ToJson());
        // The explicit JsonData-to-int conversion expects custom to be a JSON integer.
        custom = (int)data["custom"];
    }

    public void init() {
        // Sets the starting point of the running clock. It must be called after server_time has
        // been mapped, or local_time starts from 0.
        local_time = server_time;
    }

    /// <summary>
    /// 英雄是否为新开放(开放后的兑换期内)
    /// </summary>
    public bool checkNewHero(hero_info hero) {
        // True from the hero's server_day up to, but not including, server_day + exchange_day. For
        // example, hero day 3 with exchange_day 5 is new on days 3 through 7. A hero day of 0
        // means the hero is never new.
        return hero.server_day > 0 && hero.server_day <= server_day && server_day < hero.server_day + hero.exchange_day;
    }

    /// <summary>
    /// 英雄是否在兑换期内
    /// </summary>
    public bool checkExchangeHero(hero_info hero) {
        // The window is [exchange_start, exchange_start + exchange_day), and an exchange_day of 0
        // or less disables it. For example, start 10 with length 3 covers days 10, 11 and 12.
        return hero.exchange_day > 0 && server_day >= hero.exchange_start && server_day < hero.exchange_start + hero.exchange_day;
    }

    public class BalanceInfo {
        public int time { get; set; }
        public long exp { get; set; }
        public long hero_exp { get; set; }
        public long coin { get; set; }
        public string res { get; set; }
    }
}
