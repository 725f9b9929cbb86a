/*
 * Keeps the client-side world-war state (map tiles, lines and marks, troops and fortresses, battle
 * reports, news, alliances, mail, rankings, targets, login rewards and tip markers), and each part
 * is rebuilt by an init method from a LitJson reply. Map tiles go from the list property through
 * initInfo into mapEventList, where an area key "ax|ay" leads to a PosList of tiles keyed "x|y".
 * getPosInfo, savePosInfo and addSide find a tile's area with transformPointToArea. initInfo must
 * run before myArea, myPoint and initNewTroopMain, and initNewTroopMain must run before
 * initFortList. tipsList is shared by initTipList, initLoginInfo and the tip helpers.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class WorldWarData:BaseData
{
    /// <summary>
    /// Tile type codes. initInfo and addSide compare them as strings (TILE_CITY.ToString() is "1")
    /// with the first comma field of each tile record, so a record starting with 2 is parsed as
    /// land and one starting with 7 as a fortress. Codes 4, 5, 6 and 8 share one building branch.
    /// </summary>
    public static readonly int TILE_LAND = 2;
    public static readonly int TILE_CITY = 1;
    public static readonly int TILE_SIDE = 3;
    public static readonly int TILE_BUILDING_SMALL = 4;
    public static readonly int TILE_BUILDING_MIDDLE = 5;
    public static readonly int TILE_BUILDING_LARGE = 6;
    public static readonly int TILE_FORTRESS = 7;
    public static readonly int TILE_BUILDING_WALL = 8;
    public static readonly int SIDE_SELF = 1;
    public static readonly int SIDE_ALLY = 2;
    public static readonly int SIDE_ENEMY = 3;

    /// <summary>
    /// 联盟建筑类型 (wow_alliance_building_info.type): 1 中心建筑, 2 防御工事(关口), 3 下级建筑(城镇)
    /// </summary>
    public const int TOWN_TYPE_CITY = 1;
    public const int TOWN_TYPE_GATE = 2;
    public const int TOWN_TYPE_TOWN = 3;

    /// <summary>
    /// Size of one map area in points. transformPointToArea divides by these values and
    /// transformTileToPoint multiplies by them, so area n spans points 20(n-1) to 20n-1 on each
    /// axis. Changing them changes every area key stored in mapEventList.
    /// </summary>
    public static readonly int GRID_AREA_WIDTH = 20;
    public static readonly int GRID_AREA_HEIGHT = 20;

    /// <summary>
    /// initInfo clears this the first time it sees non-zero x and y. From then on mainCityPos keeps
    /// that first position, while selfPos follows every later update.
    /// </summary>
    public bool firstInit = true;

    public class AreaList
    {
        public string aid { get; set; }
        public Dictionary<int, PosInfo> role_name { get; set; }
        public int level { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int pos { get; set; }
        public int order { get; set; }
    }

    /// <summary>
    /// Name pair shown for a tile. For cities initInfo fills it from fields 3 and 4. For fortresses
    /// it uses field 5 with an empty league_short. For alliance buildings both names are empty
    /// strings.
    /// </summary>
    public class CityInfo
    {
        /// <summary>
        /// 城名称
        /// </summary>
        public string uname;
        /// <summary>
        /// 联盟简称
        /// </summary>
        public string league_short;
    }

    /// <summary>
    /// Coordinate record used two ways: initMarkList fills every field from the mark list reply,
    /// while initInfo and transformTileToPoint set only x and y to carry a tile position.
    /// </summary>
    public class MarkInfo
    { 
        public int x { get; set; }
        public int y { get; set; }
        public int id { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public int durable { get; set; }
    }

    /// <summary>
    /// One parsed map tile. type holds the TILE_* code as a string. Which of side, city, def,
    /// showCD, armyNum, protect and buildInfo get set depends on that code and on how many comma
    /// fields the record has; unset fields keep null or 0. addSide also creates these entries for
    /// the ring around each city.
    /// </summary>
    public class PosInfo
    { 
        public string type
        {
            get;set;
        }
        public int side
        {
            get;set;
        }
        public string uid
        {
            get;set;
        }
        public MarkInfo pos
        {
            get;set;
        }
        public CityInfo city
        {
            get;set;
        }
        public string showCD
        {
            get;set;
        }
        /// <summary>
        /// 防御部队
        /// </summary>
        public string def
        {
            get;set;
        }
        /// <summary>
        /// 对战军队数量
        /// </summary>
        public int armyNum
        {
            get;set;
        }
        /// <summary>
        /// 被攻打保护时间
        /// </summary>
        public int protect
        {
            get;set;
        }
        /// <summary>
        /// Set only for building tiles (codes 4, 5, 6, 8), from Cache.WowAllianceBuildingInfoList
        /// using the config id in field 3 of the record.
        /// </summary>
        public wow_alliance_building_info buildInfo;
    }

    /// <summary>
    /// All tiles of one area. key is the area key "ax|ay", and posList maps "x|y" strings to tiles,
    /// the same format p2str produces.
    /// </summary>
    public class PosList
    {
        public string key
        {
            get;set;
        }
        public Dictionary<string,PosInfo> posList
        {
            get;set;
        }
    }

    /// <summary>
    /// Static terrain grid for one map, built lazily from the cached wow_map whose id is key. key
    /// must be set before Map is first read.
    /// </summary>
    public class MapStatcList
    { 
        public string key
        {
            get;set;
        }
        private string[ , ] _map;
        public string[ , ] Map 
        {
            get
            {
                // Built on the first read only. The grid is fixed at 40 rows by 80 columns.
                // landform_id is split on "|" into rows and each row on "," into cells, so "a,b|c"
                // gives [0,0]=a, [0,1]=b and [1,0]=c. More rows or cells than the fixed size throw
                // IndexOutOfRangeException.
                if (_map == null)
                {
                    _map = new string[40, 80];
                    mapBase = (wow_map)BaseData.Cache.WowMapList[key];
                    if (mapBase == null)
                    {
                        // When the lookup yields null, the all-null grid stays in _map, so later
                        // reads return it without looking up the map again.
                        return _map;
                    }
                    string[] lStr = StringUtil.Split(mapBase.landform_id, "|");
                    for (int i = 0, l1 = lStr.Length; i < l1; i++)
                    {
                        string[] sStrList = StringUtil.Split(lStr[i], ",");
                        for (int j = 0, l2 = sStrList.Length; j < l2; j++)
                        {
                            _map[i, j] = sStrList[j];
                        }
                    }
                }
                return _map;
            }
        }
        public wow_map mapBase;
    }

    public int position1
    {
        get;set;
    }

    public int position2
    {
        get;set;
    }

    public int position3
    {
        get;set;
    }

    public int type
    {
        get;set;
    }

    /// <summary>
    /// Troop state as sent by the server. The JsonData properties keep the raw objects, and
    /// initTroopList turns them into the typed lists and infos declared below.
    /// </summary>
    public class TroopAllInfo
    {
        public JsonData list
        {
            get;set;
        }

        public JsonData wound
        {
            get;set;
        }

        public JsonData fight
        {
            get;set;
        }

        public JsonData recruit
        {
            get;set;
        }

        public JsonData cure
        {
            get;set;
        }

        public JsonData vacation
        {
            get;set;
        }

        public JsonData shield
        {
            get;set;
        }

        /// <summary>
        /// Built by initTroopList from list, wound and fight. Each key of those objects becomes one
        /// TroopInfo, with the key as id and the value as num.
        /// </summary>
        public List<TroopInfo> availableList;
        public List<TroopInfo> woundList;
        public List<TroopInfo> fightList;
        /// <summary>
        /// Each of these is null when the matching raw object (recruit, cure or vacation) is absent
        /// from the reply, so readers must check for null.
        /// </summary>
        public RecruitInfo recruitInfo;
        public CureInfo cureInfo;
        public VacationInfo vacationInfo;
    }

    public class RecruitInfo
    {
        public int id
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int expire
        {
            get;set;
        }
    }

    public class CureInfo
    {
        public JsonData list
        {
            get;set;
        }
        public int expire
        {
            get;set;
        }
        public List<TroopInfo> cureList
        {
            get;set;
        }
    }

    public class VacationInfo
    {
        public int type
        {
            get;set;
        }
        public JsonData list
        {
            get;set;
        }
        public JsonData troop
        {
            get;set;
        }
        public int expire
        {
            get;set;
        }
        public List<TroopInfo> vacationList
        {
            get;set;
        }
    }

    public class TroopInfo
    {
        public int id
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
    }

    public class moveInfo
    {
        public int fx
        {
            get;set;
        }
        public int fy
        {
            get;set;
        }
        public int tx
        {
            get;set;
        }
        public int ty
        {
            get;set;
        }
        public string uid
        {
            get;set;
        }
        public string role_name
        {
            get;set;
        }
        public string uname
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
        public int quality
        {
            get;set;
        }
    }

    /// <summary>
    /// A moving line on the map, parsed from one element of path by initInfo and stored in lineList
    /// under its id.
    /// </summary>
    public class LineInfo
    {
        public static LineInfo getLineInfo(string value)
        {
            string[] infos = StringUtil.Split(value, ",");
            return new LineInfo()
            {
                id = Convert.ToInt32(infos[0]),
                fx = Convert.ToInt32(infos[1]),
                fy = Convert.ToInt32(infos[2]),
                tx = Convert.ToInt32(infos[3]),
                ty = Convert.ToInt32(infos[4]),
                start_time = Convert.ToInt32(infos[5]),
                run_time = Convert.ToInt32(infos[6]),
                model = infos[7],
                alliance_id = infos[8],
            };
        }

        public int id
        {
            get;set;
        }

        public int fx
        {
            get;set;
        }

        public int fy
        {
            get;set;
        }
        public int tx
        {
            get;set;
        }
        public int ty
        {
            get;set;
        }
        public int start_time
        {
            get;set;
        }
        public int run_time
        {
            get;set;
        }

        public string uid
        {
            get;set;
        }

        public string model
        {
            get;set;
        }

        public string alliance_id
        {
            get;set;
        }
    }

    public class DefInfo
    {
        /// <summary>
        /// Parses "tx,ty,type", so "4,9,2" gives tx 4, ty 9 and type "2". type stays a string, and
        /// fewer than three fields throw IndexOutOfRangeException.
        /// </summary>
        public static DefInfo getDefInfo(string value)
        {
            string[] infos = StringUtil.Split(value, ",");
            return new DefInfo()
            {
                tx = Convert.ToInt32(infos[0]),
                ty = Convert.ToInt32(infos[1]),
                type = infos[2],
            };
        }

        public int tx
        {
            get;set;
        }

        public int ty
        {
            get;set;
        }

        public string type
        {
            get;set;
        }
    }

    public class TileInfo
    {
        public int type
        {
            get;set;
        }
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public string uid
        {
            get;set;
        }
        public string role_name
        {
            get;set;
        }
        public string alliance
        {
            get;set;
        }
        public string alliance_id
        {
            get;set;
        }
        public int build
        {
            get;set;
        }
        public int giveup
        {
            get;set;
        }
        public int grow
        {
            get;set;
        }
        public int fortress_id
        {
            get;set;
        }
        public int city
        {
            get;set;
        }
        public int id
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public int step
        {
            get;set;
        }
        public int total
        {
            get;set;
        }
        public int durable
        {
            get;set;
        }
        public int durable_max
        {
            get;set;
        }
        public JsonData hurt_rank
        {
            get;set;
        }
        public JsonData power_rank
        {
            get;set;
        }

        /// <summary>
        /// 第一占领者城市名称
        /// </summary>
        public string first_name
        {
            get;set;
        }

        /// <summary>
        /// 第一占领者
        /// </summary>
        public string first_owner
        {
            get;set;
        }
        /// <summary>
        /// 重建时间
        /// </summary>
        public int revive_expire
        {
            get;set;
        }
        /// <summary>
        /// 被进攻保护时间
        /// </summary>
        public int protect
        {
            get;set;
        }

        public JsonData guard_list
        {
            get;set;
        }
    }

    /// <summary>
    /// Raw troop overview. list is an array of troops, heros an object keyed by hero id and
    /// fortress an array. initNewTroopMain turns them into troopList, heroList and fortList.
    /// </summary>
    public class NewTroopMainInfo
    {
        public int rnum
        {
            get;set;
        }
        public int rmax
        {
            get;set;
        }
        public int rexpire
        {
            get;set;
        }
        public int bonus
        {
            get;set;
        }
        public JsonData list
        {
            get;set;
        }
        public JsonData heros
        {
            get;set;
        }
        public JsonData fortress
        {
            get;set;
        }

        public List<NewTroopInfo> troopList;
        /// <summary>
        /// Hashtable keyed by the int hero id and holding NewTroopHeroInfo values, with heroid set
        /// from that key.
        /// </summary>
        public Hashtable heroList;
        /// <summary>
        /// Index 0 is the main-city entry added by initNewTroopMain with id 0. The server
        /// fortresses follow in reply order.
        /// </summary>
        public List<NewTroopFortInfo> fortList;
    }

    public class WarListInfo
    {
        public int id
        {
            get;set;
        }
        public int state
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int leader
        {
            get;set;
        }
        public int place
        {
            get;set;
        }
        public int taskid
        {
            get;set;
        }
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public int expire
        {
            get;set;
        }
        public string uid
        {
            get;set;
        }
        public string role_name
        {
            get;set;
        }
        public string mod
        {
            get;set;
        }
        
        public int side
        {
            get;set;
        }
        public int quality
        {
            get;set;
        }
    }
    
    public class UpResInfo
    {
        public int num
        {
            get;set;
        }
        public int max
        {
            get;set;
        }
        public string res
        {
            get;set;
        }
        public int res_max
        {
            get;set;
        }
        public int rune_max
        {
            get;set;
        }
        public int prestige
        {
            get;set;
        }
        public int prestige_max
        {
            get;set;
        }
    }

    public class NewTroopInfo
    {
        public int id
        {
            get;set;
        }
        public int power
        {
            get;set;
        }
        public int speed
        {
            get;set;
        }
        public int leader
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int max
        {
            get;set;
        }
        public int state
        {
            get;set;
        }
        public int place
        {
            get;set;
        }
        public int posmax
        {
            get;set;
        }
        public JsonData heros
        {
            get;set;
        }

        /// <summary>
        /// Filled only by initFortressInfo, keyed by heroid. Troops built by initNewTroopMain leave
        /// it null.
        /// </summary>
        public Hashtable heroList;
    }

    public class NewTroopHeroInfo
    {
        public int heroid
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int max
        {
            get;set;
        }
        public int power
        {
            get;set;
        }
        public int speed
        {
            get;set;
        }
        public int conscript
        {
            get;set;
        }
        public int expire
        {
            get;set;
        }
        public int troopid
        {
            get;set;
        }
        public int stamina
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
        public int pos
        {
            get;set;
        }

        /// <summary>
        /// No parse method here assigns this, and compare returns 0 until it is set.
        /// </summary>
        public HeroInfo hInfo;

        /// <summary>
        /// Sort value: the hero's quality, plus 100 when the hero sits in a troop (troopid not 0).
        /// Quality 3 gives 103 in a troop and 3 outside. As long as quality stays below 100, every
        /// hero in a troop ranks above every free one. The value is 0 when hInfo is null or
        /// Data.worldWar.troop is null.
        /// </summary>
        public int compare
        {
            get
            {
                if (hInfo != null && Data.worldWar.troop != null)
                {
                    if (troopid != 0)
                    {
                        return hInfo.quality + 100;
                    }
                    return hInfo.quality;
                }
                return 0;
            }
        }
    }

    public class NewTroopFortInfo
    {
        public float dis;
        public int id
        {
            get;set;
        }
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
        public string name
        {
            get;set;
        }

        /// <summary>
        /// Filled by initFortList with the non-empty troops whose place equals this entry's id.
        /// </summary>
        public List<NewTroopInfo> troopList;
    }

    public class NewTroopHeroBack
    {
        public int troopid
        {
            get;set;
        }
        public int pos
        {
            get;set;
        }
        public int heroid
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int oldid
        {
            get;set;
        }
        public int oldnum
        {
            get;set;
        }
    }

    public class ConscriptInfo
    {
        public int troopid
        {
            get;set;
        }
        public int rnum
        {
            get;set;
        }
        public int rmax
        {
            get;set;
        }
        public int rexpire
        {
            get;set;
        }
        public JsonData heros
        {
            get;set;
        }

        /// <summary>
        /// Built inverted from heros: each JSON value becomes the key and its JSON key the value,
        /// so {"3":1205} stores 1205 → 3.
        /// </summary>
        public Hashtable heroList;
    }

    public class ConscriptBackInfo
    {
        public int troopid
        {
            get;set;
        }
        public int reserve
        {
            get;set;
        }
        public int rnum
        {
            get;set;
        }
        public int rmax
        {
            get;set;
        }
        public int rexpire
        {
            get;set;
        }
        public JsonData list
        {
            get;set;
        }

        /// <summary>
        /// One ConscriptDetail for each element of list, in reply order, built by
        /// initConscriptBack.
        /// </summary>
        public List<ConscriptDetail> conList;
    }

    public class ConscriptDetail
    {
        public int heroid
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int conscript
        {
            get;set;
        }
        public int expire
        {
            get;set;
        }
    }

    public class FortressInfo
    {
        public int id
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public int bonus
        {
            get;set;
        }
        public int buildup
        {
            get;set;
        }
        public JsonData troop
        {
            get;set;
        }

        /// <summary>
        /// Built by initFortressInfo from troop. Every entry's place is overwritten with this
        /// fortress's id.
        /// </summary>
        public List<NewTroopInfo> troopList;
    }

    public class ReportInfo
    {
        public int id
        {
            get;set;
        }
        public int type
        {
            get;set;
        }
        public int tileid
        {
            get;set;
        }
        public int grab
        {
            get;set;
        }
        public int win
        {
            get;set;
        }
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public int time
        {
            get;set;
        }
        public int count
        {
            get;set;
        }
        public JsonData attacker
        {
            get;set;
        }
        public JsonData defender
        {
            get;set;
        }

        /// <summary>
        /// Converted from the raw attacker and defender objects by initReportInfo.
        /// </summary>
        public ReportBase attack;
        public ReportBase defend;
    }

    public class ReportBase
    {
        public string id
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public string mod
        {
            get;set;
        }
        public string leader
        {
            get;set;
        }
        public string alliance
        {
            get;set;
        }
        public int total
        {
            get;set;
        }
        public int quality
        {
            get;set;
        }
    }

    public class ReportDetail
    {
        public int id
        {
            get;set;
        }
        public int type
        {
            get;set;
        }
        public int tileid
        {
            get;set;
        }
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public int win
        {
            get;set;
        }
        public int time
        {
            get;set;
        }
        public int count
        {
            get;set;
        }
        public int hold
        {
            get;set;
        }
        public int durable
        {
            get;set;
        }
        public int limited
        {
            get;set;
        }
        public int power
        {
            get;set;
        }
        public int grab
        {
            get;set;
        }
        public JsonData list
        {
            get;set;
        }

        /// <summary>
        /// Filled by initReportDetail, one entry for each element of list.
        /// </summary>
        public List<ReportDetailList> detailList;
    }

    public class ReportDetailList
    {
        public string combat_id
        {
            get;set;
        }
        public int win
        {
            get;set;
        }
        public int step
        {
            get;set;
        }
        public int exp
        {
            get;set;
        }
        public string res
        {
            get;set;
        }
        public int alliance_exp
        {
            get;set;
        }
        public int exploit
        {
            get;set;
        }
        public JsonData explist
        {
            get;set;
        }
        public JsonData attacker
        {
            get;set;
        }
        public JsonData defender
        {
            get;set;
        }

        /// <summary>
        /// expList is empty when explist is absent. attack and defend come from attacker and
        /// defender, and each gets a heroList built from its own list array.
        /// </summary>
        public List<ReportExp> expList;
        public ReportTroop attack;
        public ReportTroop defend;
    }

    public class ReportExp
    {
        public int sysid
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
        public int exp
        {
            get;set;
        }
        public int levelup
        {
            get;set;
        }
    }

    public class ReportTroop
    {
        public string id
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public string mod
        {
            get;set;
        }
        public string leader
        {
            get;set;
        }
        public string alliance
        {
            get;set;
        }
        public int total
        {
            get;set;
        }
        public int alive
        {
            get;set;
        }
        public int quality
        {
            get;set;
        }
        public int weapon_type
        {
            get;set;
        }
        public JsonData list
        {
            get;set;
        }

        public List<ReportHero> heroList;
    }

    public class ReportHero
    {
        public int num
        {
            get;set;
        }
        public int alive
        {
            get;set;
        }
        public int wounded
        {
            get;set;
        }
        public string mod
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
    }

    public class ScienceInfo
    {
        public int id
        {
            get;set;
        }

        public int level
        {
            get;set;
        }

        public int expire
        {
            get;set;
        }
    }

    /// <summary>
    /// Result of initCityMap: the configured city map, its areas and its barrier buildings, all
    /// resolved by id from Cache.
    /// </summary>
    public class CityMapInfo
    {
        public wow_city_map cm_info;
        public List<CityAreaInfo> caList;
        public List<wow_alliance_building_info> barrList;
    }

    /// <summary>
    /// One area of a city map, with its duke building and its marquis buildings in the configured
    /// order.
    /// </summary>
    public class CityAreaInfo
    {
        public wow_city_area ca_info;
        public wow_alliance_building_info duke;
        public List<wow_alliance_building_info> abList;
    }

    public class BuildingInfo
    {
        public int id
        {
            get;set;
        }
        public int state
        {
            get;set;
        }
    }

    public class BuildingCountry
    {
        public int country;
        public List<BuildingField> fieldList;
    }

    /// <summary>
    /// One coordinate produced by initBuildingList. country stays 0 unless the source string has
    /// exactly three parts.
    /// </summary>
    public class BuildingField
    {
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public int country
        {
            get;set;
        }
    }

    public class MainNewsInfo
    {
        /// <summary>
        /// 总记录数
        /// </summary>
        public int count
        {
            get;set;
        }
        public JsonData list
        {
            get;set;
        }

        /// <summary>
        /// The list array converted to ints by initMainNewsInfo, in the same order.
        /// </summary>
        public List<int> newsList;
    }

    public class NewsInfo
    {
        public int key
        {
            get;set;
        }
        public int type
        {
            get;set;
        }
        public string res
        {
            get;set;
        }
        public int award
        {
            get;set;
        }
        public JsonData type1
        {
            get;set;
        }
        public JsonData type2
        {
            get;set;
        }
        public JsonData type3
        {
            get;set;
        }
        public JsonData type4
        {
            get;set;
        }
        public JsonData type5
        {
            get;set;
        }
        public JsonData type6
        {
            get;set;
        }

        /// <summary>
        /// initNewsInfo fills only the field matching type: news23 for types 2 and 3, news4 for
        /// type 4, and news56List for types 5 and 6. The others stay null.
        /// </summary>
        public News23 news23;
        public News4 news4;
        public List<News56List> news56List;
    }

    public class News23
    {
        /// <summary>
        /// 武将名称
        /// </summary>
        public string name
        {
            get;set;
        }
        /// <summary>
        /// 武将城池
        /// </summary>
        public string owner
        {
            get;set;
        }
        /// <summary>
        /// 武将军队
        /// </summary>
        public string name_a
        {
            get;set;
        }
        /// <summary>
        /// 联盟名称
        /// </summary>
        public string name_b
        {
            get;set;
        }
        /// <summary>
        /// 城池id
        /// </summary>
        public int city_id
        {
            get;set;
        }
        public string country_name
        {
            get;set;
        }
        /// <summary>
        /// 联盟战力排名
        /// </summary>
        public string power_ranks
        {
            get;set;
        }
        /// <summary>
        /// 联盟伤兵排名
        /// </summary>
        public string hurt_ranks
        {
            get;set;
        }
    }

    public class News4
    {
        public int num
        {
            get;set;
        }
        public JsonData list
        {
            get;set;
        }

        public List<News4List> news4List;
    }

    public class News4List
    {
        public int rank
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public string country_name
        {
            get;set;
        }
        public string alliance_name
        {
            get;set;
        }
        public int power
        {
            get;set;
        }
    }

    public class News56List
    {
        /// <summary>
        /// 类型
        /// </summary>
        public int type
        {
            get;set;
        }
        /// <summary>
        /// 时间
        /// </summary>
        public int time
        {
            get;set;
        }
        /// <summary>
        /// 城池名称
        /// </summary>
        public string name
        {
            get;set;
        }
        /// <summary>
        /// 城池id
        /// </summary>
        public int city_id
        {
            get;set;
        }
        public string country_name
        {
            get;set;
        }
        /// <summary>
        /// 攻方名称
        /// </summary>
        public string name_a
        {
            get;set;
        }
        /// <summary>
        /// 守方名称
        /// </summary>
        public string name_b
        {
            get;set;
        }
    }

    /// <summary>
    /// Integer pair used both for map points and for area indices. p2str turns it into the "x|y"
    /// key used by the dictionaries.
    /// </summary>
    public class Pos
    {
        public Pos(int px, int py)
        {
            x = px;
            y = py;
        }

        public int x
        {
            get;
            set;
        }

        public int y
        {
            get;
            set;
        }
    }

    public class AllianceInfo
    {
        public string id
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public string level
        {
            get;set;
        }
        public int exp
        {
            get;set;
        }
        public int city
        {
            get;set;
        }
        public string owner
        {
            get;set;
        }
        public string owner_name
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int max
        {
            get;set;
        }
        public string notice
        {
            get;set;
        }
        public string city_res
        {
            get;set;
        }
        public int power
        {
            get;set;
        }
        public int city_num
        {
            get;set;
        }
        public int pos
        {
            get;set;
        }
        public int apply_num
        {
            get;set;
        }
    }

    public class AllianceCheckInfo
    {
        public string id
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public string level
        {
            get;set;
        }
        public int exp
        {
            get;set;
        }
        public int city
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int max
        {
            get;set;
        }
        public int apply
        {
            get;set;
        }
    } 

    public class AllianceApplyInfo
    {
        public string uid
        {
            get;set;
        }
        public string role_name
        {
            get;set;
        }
    }

    public class AllianceMemberInfo
    {
        public string uid
        {
            get;set;
        }
        public string role_name
        {
            get;set;
        }
        public string mod
        {
            get;set;
        }
        public int pos
        {
            get;set;
        }
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public string server
        {
            get;set;
        }
        public int point
        {
            get;set;
        }
        public int week_point
        {
            get;set;
        }
        public int city
        {
            get;set;
        }
        public int power
        {
            get;set;
        }
        public int exploit
        {
            get;set;
        }
    }

    public class AllianceCityInfo
    {
        public int id
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public int type
        {
            get;set;
        }
        public string country
        {
            get;set;
        }
    }

    public class MailGetmsgInfo
    {
        public string fuid
        {
            get;set;
        }
        public string id
        {
            get;set;
        }
        public string from
        {
            get;set;
        }
        public int pos
        {
            get;set;
        }
        public string title
        {
            get;set;
        }
        public int time
        {
            get;set;
        }
        public string text
        {
            get;set;
        }
        public string res
        {
            get;set;
        }
        public int done
        {
            get;set;
        }
        public int isnew
        {
            get;set;
        }
    }

    public class MailGetMsgReplyInfo
    {
        public string from
        {
            get;set;
        }
        public string title
        {
            get;set;
        }
        public int time
        {
            get;set;
        }
        public string text
        {
            get;set;
        }
    }

    public class GetContactInfo
    {
        public string uid
        {
            get;set;
        }
        public string role_name
        {
            get;set;
        }
        public string server
        {
            get;set;
        }
        public int cpi
        {
            get;set;
        }
        public string mod
        {
            get;set;
        }
        public int quality
        {
            get;set;
        }
    }

    public class FortressBasicInfo
    {
        public int id
        {
            get;set;
        }
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public int durable
        {
            get;set;
        }
        public int durable_max
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
    }

    public class FieldInfo
    {
        public int id
        {
            get;set;
        }
        public int x
        {
            get;set;
        }
        public int y
        {
            get;set;
        }
        public int durable
        {
            get;set;
        }
        public int type
        {
            get;set;
        }
    }

    public class PlayerRankInfo
    {
        public string uid
        {
            get;set;
        }
        public string role_name
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
        public string mod
        {
            get;set;
        }
        public int rank
        {
            get;set;
        }
        public int power
        {
            get;set;
        }
        public int city
        {
            get;set;
        }
        public int field_num
        {
            get;set;
        }
        public int fortress_num
        {
            get;set;
        }
    }

    public class AllianceRankInfo
    {
        public string id
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public int rank
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
        public int city
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int power
        {
            get;set;
        }
    }

    /// <summary>
    /// Area key "ax|ay" → the tiles of that area. initInfo replaces each area present in a reply
    /// and keeps the others. getPosInfo and savePosInfo read this without a null check, so initInfo
    /// must have created it first.
    /// </summary>
    public Dictionary<string, PosList> mapEventList;
    /// <summary>
    /// Line id → line. Cleared and refilled only when initInfo sees a non-null path.
    /// </summary>
    public Dictionary<int, LineInfo> lineList;
    /// <summary>
    /// Marks keyed "x|y", rebuilt from scratch by each initMarkList call. checkMark reports false
    /// while this is null.
    /// </summary>
    public Dictionary<string, MarkInfo> markList;

    /// <summary>
    /// selfPos is set from x and y on every initInfo call. mainCityPos is set only on the first
    /// call where both are non-zero, and initNewTroopMain reads it.
    /// </summary>
    public Pos selfPos;
    public Pos mainCityPos;

    public TroopAllInfo troopAllInfo;

    public List<ItemInfo> itemList;

    public List<WarListInfo> warList;
    public UpResInfo upres;
    public NewTroopMainInfo troop;
    public NewTroopHeroBack heroBack;
    public ConscriptInfo con;
    public ConscriptBackInfo conBack;
    public FortressInfo fort;

    public List<ReportInfo> reportList;
    public ReportDetail reDetail;

    /// <summary>
    /// Science id → ScienceInfo, replaced on each initScienceList call.
    /// </summary>
    public Hashtable scienceList;

    public MainNewsInfo mainNews;
    public NewsInfo news;

    public AllianceInfo allianceInfo;
    public List<AllianceCheckInfo> allianceList;
    public List<AllianceApplyInfo> allianceApplyList;
    public List<AllianceMemberInfo> allianceMemberList;
    public List<AllianceCityInfo> allianceCityList;

    public List<MailGetmsgInfo> mailgetmsgList;
    public List<MailGetMsgReplyInfo> mailgetmsgreplyList;
    public List<GetContactInfo> getContactList;

    public List<FortressBasicInfo> fortressBasicList;
    public List<FieldInfo> fieldInfoLsit;

    public List<PlayerRankInfo> playerRankList;
    public List<AllianceRankInfo> allianceRankList;

    public List<TargetInfo> targetInfoList;
    /// <summary>
    /// initTargetTip sets this to true when any list value is 0. Nothing in this class sets it back
    /// to false.
    /// </summary>
    public bool isShowTip1;
    /**界面飘字id类型*/
    public ArrayList tipsList;

    /// <summary>
    /// initTargetInfoList turns this on when any target has state 0. It is never cleared here, so
    /// TargetTip stays true after that.
    /// </summary>
    private bool _targetTip;
    public bool TargetTip
    {
        get
        {
            return _targetTip;
        }
    }

    public class TargetInfo
    {
        public int id
        {
            get;set;
        }
        public string desc
        {
            get;set;
        }
        public string res
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int max
        {
            get;set;
        }
        public int state
        {
            get;set;
        }

        /// <summary>
        /// Looks up the mission config by id in Cache.WowMissonList on every read. Nothing is
        /// cached in the instance.
        /// </summary>
        public wow_mission_info _info
        {
            get
            {
                return (wow_mission_info)Cache.WowMissonList[id];
            }
        }
    }

    /// <summary>
    /// Set by initLoginInfo from the whole reply, including the raw reward array.
    /// </summary>
    public LoginInfo _loginInfo;

    public class LoginInfo
    {
        /// <summary>
        /// 签到活动是否开启(1:开启,2:关闭) 
        /// </summary>
        public int open
        {
            get;set;
        }
        /// <summary>
        /// 签到活动结束时间(可以根据此数据判断是否仍然在开启)
        /// </summary>
        public string end_time
        {
            get;set;
        }
        public int days
        {
            get;set;
        }
        public JsonData reward
        {
            get;set;
        }
    }

    /// <summary>
    /// initLoginInfo puts entries whose state is not 2 first. updateLoginRewardInfoList moves each
    /// updated entry to the end.
    /// </summary>
    public List<LoginRewardInfo> loginRewardInfoList;
    /// <summary>
    /// Fixed tip id that checkLoginRewardTip stores in tipsList as the login reward marker.
    /// </summary>
    public int loginTip
    {
        get
        {
            return 100;
        }
    }

    public class LoginRewardInfo
    {
        public int id
        {
            get;set;
        }

        public string res
        {
            get;set;
        }

        /// <summary>
        /// 0:不能领取  1:可领取 2:已领取
        /// </summary>
        public int state
        {
            get;set;
        }
    }

    /// <summary>
    /// Player position from the reply. initInfo copies it into selfPos and, the first time it is
    /// non-zero, into mainCityPos.
    /// </summary>
    public int x
    {
        get;set;
    }

    public int y
    {
        get;set;
    }

    public int city
    {
        get;set;
    }

    public string alliance_id
    {
        get;set;
    }

    public int license_num
    {
        get;set;
    }

    public int license_buy
    {
        get;set;
    }

    public int license_expire
    {
        get;set;
    }

    public int exchange
    {
        get;set;
    }

    public int target_open
    {
        get;set;
    }

    public int select
    {
        get;set;
    }

    /// <summary>
    /// Raw area data read by initInfo. It is an object whose keys are area keys and whose values
    /// are arrays of comma-separated tile records.
    /// </summary>
    public JsonData list
    {
        get;set;
    }

    /// <summary>
    /// Raw line entries. initInfo parses each element's string form with LineInfo.getLineInfo.
    /// </summary>
    public JsonData[] path
    {
        get;set;
    }

    public ArrayList selectList
    {
        get;set;
    }

    public List<CityRankInfo> cityRankList;

    public class CityRankInfo
    {
        public int rank
        {
            get;set;
        }
        public string id
        {
            get;set;
        }
        public string name
        {
            get;set;
        }
        public int level
        {
            get;set;
        }
        public int num
        {
            get;set;
        }
        public int score
        {
            get;set;
        }
    }

    /// <summary>
    /// Converts the raw area data into mapEventList, marks the ring around each city, updates the
    /// player position and rebuilds lineList. mapEventList and lineList are created on first use
    /// and kept afterwards.
    /// </summary>
    public void initInfo()
    {
        if (mapEventList == null)
        {
            mapEventList = new Dictionary<string, PosList>();
        }
        if (lineList == null)
        {
            lineList = new Dictionary<int, LineInfo>();
        }
        // The JsonData is viewed as an IDictionary to walk its keys, so list must be a JSON object
        // here.
        IDictionary eventArea = list;
        IDictionaryEnumerator iterEvent = eventArea.GetEnumerator();
        while (iterEvent.MoveNext())
        {
            string areaKey = ((object)iterEvent.Key).ToString();
            JsonData eventList = (JsonData)iterEvent.Value;
            PosList aList = new PosList();
            aList.posList = new Dictionary<string, PosInfo>();
            aList.key = areaKey;
            // Each area in the reply gets a fresh PosList that replaces the old one. Tiles the
            // server drops vanish from that area, while areas missing from the reply stay as they
            // were.
            mapEventList[areaKey] = aList;
            for (int i = 0; i < eventList.Count; i++)
            {
                PosInfo mInfo = new PosInfo();
                // Every record starts with type, x and y. The remaining fields depend on type.
                string[] sInfo = StringUtil.Split(eventList[i].ToString(), ",");
                mInfo.type = sInfo[0];
                // City record: field 3 is the city name, 4 the alliance short name, 5 the side,
                // and an optional field 6 is def. For example "1,40,60,A,B,2" gives a city at
                // (40,60) on side 2 with no def.
                if (mInfo.type == TILE_CITY.ToString())
                {
                    mInfo.city = new CityInfo()
                    {
                        uname = sInfo[3],
                        league_short = sInfo[4],
                    };
                    mInfo.side = Convert.ToInt32(sInfo[5]);
                    if (sInfo.Length > 6)
                    {
                        mInfo.def = sInfo[6];
                    }
                }
                // Building records (codes 4, 5, 6, 8): field 3 is the config id looked up in
                // Cache.WowAllianceBuildingInfoList, 4 is the side, then optional 5 def and 6
                // protect. city is set with empty names, so these tiles carry a non-null city.
                if (mInfo.type == TILE_BUILDING_SMALL.ToString() || 
                    mInfo.type == TILE_BUILDING_MIDDLE.ToString() || 
                    mInfo.type == TILE_BUILDING_LARGE.ToString() ||
                    mInfo.type == TILE_BUILDING_WALL.ToString())
                {
                    mInfo.buildInfo = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[Convert.ToInt32(sInfo[3])];
                    mInfo.city = new CityInfo()
                    {
                        uname = string.Empty,
                        league_short = string.Empty,
                    };
                    mInfo.side = Convert.ToInt32(sInfo[4]);
                    if (sInfo.Length > 5)
                    {
                        mInfo.def = sInfo[5];
                    }
                    if (sInfo.Length > 6)
                    {
                        mInfo.protect = Convert.ToInt32(sInfo[6]);
                    }
                }
                else if (mInfo.type == TILE_LAND.ToString())
                {
                    // Land record: field 3 is the side and optional field 4 is showCD. Field 5 is
                    // skipped, then come optional 6 def, 7 armyNum and 8 protect. "2,15,7,1,30"
                    // sets side 1 and showCD "30" and leaves the rest at their defaults.
                    mInfo.side = Convert.ToInt32(sInfo[3]);
                    if (sInfo.Length > 4)
                    {
                        mInfo.showCD = sInfo[4];
                    }
                    if (sInfo.Length > 6)
                    {
                       mInfo.def = sInfo[6];
                    }
                    if (sInfo.Length > 7)
                    {
                        mInfo.armyNum = Convert.ToInt32(sInfo[7]);
                    }
                    if (sInfo.Length > 8)
                    {
                        mInfo.protect = Convert.ToInt32(sInfo[8]);
                    }
                }
                else if(mInfo.type == TILE_SIDE.ToString())
                {
                    // Side record: field 3 is the side and optional field 6 is def. Fields 4 and 5
                    // are not read.
                    mInfo.side = Convert.ToInt32( sInfo[3]);
                    if (sInfo.Length > 6)
                    {
                        mInfo.def = sInfo[6];
                    }
                }
                else if (mInfo.type == TILE_FORTRESS.ToString())
                {
                    // Fortress record: fields 3 to 5 (side, showCD, name) are required, then come
                    // optional 6 def, 7 armyNum and 8 protect. A record with fewer than six fields
                    // throws IndexOutOfRangeException.
                    mInfo.side = Convert.ToInt32(sInfo[3]);
                    mInfo.showCD = sInfo[4];
                    mInfo.city = new CityInfo() {
                        uname = sInfo[5],
                        league_short = string.Empty,
                    };
                    if (sInfo.Length > 6)
                    {
                        mInfo.def = sInfo[6];
                    }
                    if (sInfo.Length > 7)
                    {
                        mInfo.armyNum = Convert.ToInt32(sInfo[7]);
                    }
                    if (sInfo.Length > 8)
                    {
                        mInfo.protect = Convert.ToInt32(sInfo[8]);
                    }
                }
                // Position comes from fields 1 and 2 for every type. A type that matches no branch
                // above keeps only type and pos.
                mInfo.pos = new MarkInfo()
                {
                    x = Convert.ToInt32(sInfo[1]),
                    y = Convert.ToInt32(sInfo[2]),
                };
                // Tiles are filed under the server's area key, but getPosInfo finds them by
                // computing the area from x and y, so the two must agree. Add throws
                // ArgumentException if one area lists the same x and y twice.
                aList.posList.Add(sInfo[1]+"|"+sInfo[2],mInfo);
            }
        }

        // addSide runs only after every area is parsed, and over every stored area. A city's ring
        // can reach into a neighbouring area, which must already be in mapEventList for
        // savePosInfo to store the ring tile there.
        Dictionary<string, PosList>.Enumerator eventIter = mapEventList.GetEnumerator();
        while (eventIter.MoveNext())
        {
            addSide(eventIter.Current.Value.posList);
        }
        eventIter.Dispose();

        // selfPos always follows x and y. mainCityPos is taken once, from the first call where
        // both are non-zero, and is kept even if x and y change later.
        selfPos = new Pos(x, y);
        if (firstInit && x != 0 && y != 0)
        {
            mainCityPos = new Pos(x, y);
            firstInit = false;
        }
        // Without path the old lines are kept. With path the dictionary is rebuilt, and a repeated
        // id makes Add throw ArgumentException.
        if (path != null)
        {
            lineList.Clear();
            for (int i = 0; i < path.Length; i++)
            {
                JsonData data = path[i];
                LineInfo lInfo = LineInfo.getLineInfo(data.ToString());
                lineList.Add(lInfo.id, lInfo);
            }
        }
    }

    /// <summary>
    /// Turns the eight tiles around each city tile in the given area into TILE_SIDE tiles carrying
    /// the city's uid and side. A neighbour with no entry is created and stored through
    /// savePosInfo, which may file it in another area or drop it if that area is not loaded. An
    /// existing neighbour of any type, a city included, is rewritten in place.
    /// </summary>
    void addSide(Dictionary<string,PosInfo> info)
    {
        Dictionary<string, PosInfo>.Enumerator e = info.GetEnumerator();
        // City tiles are gathered first because savePosInfo can add entries to this same
        // dictionary, and adding while its enumerator is open would make the next MoveNext throw.
        List<PosInfo> infoList = new List<PosInfo>();
        while (e.MoveNext())
        {
            if (e.Current.Value.type == TILE_CITY.ToString())
            {
                infoList.Add(e.Current.Value);
            }
        }
        e.Dispose();
        for (int i = 0; i < infoList.Count; i++)
        {
            for (int m = -1; m <= 1; m++)
            {
                for (int n = -1; n <= 1; n++)
                {
                    int posx = infoList[i].pos.x + m;
                    int posy = infoList[i].pos.y + n;
                    PosInfo newInfo = getPosInfo(posx, posy);
                    // Skips the centre (m and n both 0), so the city tile itself is left
                    // unchanged. For a city at (40,60) the ring covers x 39 to 41 and y 59 to 61,
                    // except (40,60).
                    if (m != 0 || n != 0)
                    {
                        if (newInfo == null)
                        {
                            newInfo = new PosInfo();                  
                            newInfo.uid = infoList[i].uid;
                            newInfo.pos = new MarkInfo()
                            {
                                x = posx,
                                y = posy,
                            };
                            newInfo.side = infoList[i].side;
                            newInfo.type = TILE_SIDE.ToString();
                            savePosInfo(posx, posy, newInfo);
                        }
                        else
                        {
                            newInfo.uid = infoList[i].uid;
                            newInfo.side = infoList[i].side;
                            newInfo.type = TILE_SIDE.ToString();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds markList from msg["list"], keyed "x|y". A repeated position makes Add throw
    /// ArgumentException.
    /// </summary>
    public void initMarkList(JsonData msg)
    {
        markList = new Dictionary<string, MarkInfo>();
        JsonData dataList = msg["list"];
        for (int i = 0; i < dataList.Count; i++)
        {
            MarkInfo mInfo = json2info<MarkInfo>(dataList[i]);
            markList.Add(mInfo.x + "|" + mInfo.y, mInfo);
        }
    }

    /// <summary>
    /// The key is built from the float arguments. Whole values such as 12f print as "12" and match,
    /// but a value like 12.5 prints as "12.5" and never matches. Returns false before any mark list
    /// has arrived.
    /// </summary>
    public bool checkMark(float px, float py)
    {
        if (markList == null)
        {
            return false;
        }
        string key = px + "|" + py;
        return markList.ContainsKey(key);
    }

    /// <summary>
    /// Finds the area with transformPointToArea, then the tile by "x|y". Returns null when the area
    /// is not loaded or the tile is absent.
    /// </summary>
    public PosInfo getPosInfo(int px, int py)
    { 
        PosList pList;
        Pos posList = transformPointToArea(px, py);
        string key = p2str(posList);
        mapEventList.TryGetValue(key, out pList);
        PosInfo eInfo = null;
        if (pList != null && pList.posList != null)
        {
            pList.posList.TryGetValue(px + "|" + py, out eInfo);
        }
        return eInfo;
    }

    /// <summary>
    /// Stores or overwrites the tile at (px,py) in its computed area. Unlike Add, the indexer
    /// replaces an existing entry. If the area is not loaded, nothing is stored and no error is
    /// raised.
    /// </summary>
    public void savePosInfo(int px, int py, PosInfo pInfo)
    {
        Pos posList = transformPointToArea(px, py);
        string key = p2str(posList);
        PosList pList;
        mapEventList.TryGetValue(key, out pList);
        if (pList == null)
        {
            return;
        }
        if (pList.posList == null)
        {
            return;
        }
        pList.posList[px+"|"+py] = pInfo;
    }

    /// <summary>
    /// Area and point of selfPos. Both need initInfo to have run first, since selfPos is null
    /// before that.
    /// </summary>
    public Pos myArea()
    {
        return transformPointToArea(selfPos.x, selfPos.y); 
    }

    public Pos myPoint()
    {
        return transformPointToTile(selfPos.x, selfPos.y);
    }

    /// <summary>
    /// Parses "x|y" into a Pos, the inverse of p2str: "25|44" gives (25,44).
    /// </summary>
    public Pos toPoint(string value)
    {
        string[] info = StringUtil.Split(value, "|");
        return new Pos(Convert.ToInt32(info[0]), Convert.ToInt32(info[1]));
    }

    /// <summary>
    /// Key format shared by area and tile lookups: (3,2) becomes "3|2".
    /// </summary>
    public string p2str(Pos value)
    {
        return string.Concat(value.x, "|", value.y);
    }

    /// <summary>
    /// Returns 0 when the area key is already loaded and 1 when it is not.
    /// </summary>
    public int checkMapData(string aid)
    {
        if (mapEventList.ContainsKey(aid))
        {
            return 0;
        }
        return 1;
    }

    public PosInfo getPointType(int px, int py)
    {
        // Coordinates of zero or below are reported as plain land without any lookup.
        if (px <= 0 || py <= 0)
        {
            return new PosInfo() { type = TILE_LAND.ToString() };
        }
        Pos tp = transformPointToTile(px, py);
        Pos pArea =  transformPointToArea(px, py);
        string key = p2str(pArea);

        return null;
    }

    /// <summary>
    /// Parses "x|y" and forwards to the int overload. A missing second part throws
    /// IndexOutOfRangeException.
    /// </summary>
    public PosInfo getPointType(string tid)
    {
        string[] info = StringUtil.Split(tid, "|");
        float px = Convert.ToInt32(info[0]);
        float py = Convert.ToInt32(info[1]);

        return getPointType((int)px, (int)py);
    }

    /// <summary>
    /// Unlike the float overload, this one adds no 1 before dividing. "20|5" gives area (1,1) here,
    /// while the float overload maps (20,5) to (2,1), and "0|0" gives (0,0).
    /// </summary>
    public Pos transformPointToArea(string tid)
    {
        string[] info = StringUtil.Split(tid, "|");
        float px = Convert.ToInt32(info[0]);
        float py = Convert.ToInt32(info[1]);
        int areaX = Mathf.CeilToInt(px / GRID_AREA_WIDTH);
        int areaY = Mathf.CeilToInt(py / GRID_AREA_HEIGHT);
        return new Pos(areaX, areaY);
    }

    /// <summary>
    /// Shifts by one so that points 0 to 19 fall in area 1 and 20 to 39 in area 2. (19,40) becomes
    /// (20,41), then ceil(20/20)=1 and ceil(41/20)=3, giving area (1,3).
    /// </summary>
    public Pos transformPointToArea(float px,float py)
    {
        px++;
        py++;
        int areaX = Mathf.CeilToInt(px / GRID_AREA_WIDTH);
        int areaY = Mathf.CeilToInt(py / GRID_AREA_HEIGHT);
        return new Pos(areaX, areaY);
    }

    /// <summary>
    /// Points and tiles share one coordinate space, so this only wraps the values in a Pos.
    /// </summary>
    public Pos transformPointToTile(int px, int py)
    {
        return new Pos(px, py);
    }

    /// <summary>
    /// Parses "x|y" into a Pos, the same way toPoint does.
    /// </summary>
    public Pos transformPointToTile(string pstr)
    {
        string[] info = StringUtil.Split(pstr, "|");
        int posx = Convert.ToInt32(info[0]);
        int posy = Convert.ToInt32(info[1]);
        return new Pos(posx, posy);
    }

    /// <summary>
    /// Inverse of the float area transform. Area (2,3) with local tile (5,4) gives point
    /// ((2-1)*20+5, (3-1)*20+4) = (25,44).
    /// </summary>
    public Pos transformTileToPoint(Pos aid, Pos tP)
    {
        return new Pos((aid.x - 1) * GRID_AREA_WIDTH + tP.x, (aid.y - 1) * GRID_AREA_HEIGHT + tP.y);
    }

    /// <summary>
    /// Same arithmetic with the area given as an "ax|ay" string. Only x and y of the returned
    /// MarkInfo are set.
    /// </summary>
    public MarkInfo transformTileToPoint(string aid, Pos tP)
    {
        string[] areaStrList = StringUtil.Split(aid, "|");
        int ax = Convert.ToInt32(areaStrList[0]);
        int ay = Convert.ToInt32(areaStrList[1]);
        return new MarkInfo {
            x = (ax - 1) * GRID_AREA_WIDTH + tP.x,
            y = (ay - 1) * GRID_AREA_HEIGHT + tP.y,
        };
    }

    /// <summary>
    /// Creates the item list once and keeps any existing list with its contents.
    /// </summary>
    public void initItemList()
    {
        if (itemList == null)
        {
            itemList = new List<ItemInfo>();
        }
    }

    /// <summary>
    /// Replaces troopAllInfo and flattens each raw troop object into a list of id/count pairs.
    /// </summary>
    public void initTroopList(JsonData msg)
    {
        troopAllInfo = json2info<TroopAllInfo>(msg);

        troopAllInfo.availableList = new List<TroopInfo>();
        troopAllInfo.woundList = new List<TroopInfo>();
        troopAllInfo.fightList = new List<TroopInfo>();
        // list, wound and fight must be JSON objects; a missing one gives a null IDictionary and
        // GetEnumerator throws. A pair such as "101":50 becomes a TroopInfo with id 101 and num
        // 50.
        IDictionary idic = troopAllInfo.list;
        IDictionaryEnumerator iter = idic.GetEnumerator();
        while (iter.MoveNext()) {
            object key = iter.Key;
            object value = iter.Value;
            TroopInfo tInfo = new TroopInfo();
            tInfo.id = Convert.ToInt32(key.ToString());
            tInfo.num = Convert.ToInt32(value.ToString());
            troopAllInfo.availableList.Add(tInfo);
        }

        idic = troopAllInfo.wound;
        iter = idic.GetEnumerator();
        while (iter.MoveNext()) {
            object key = iter.Key;
            object value = iter.Value;
            TroopInfo tInfo = new TroopInfo();
            tInfo.id = Convert.ToInt32(key.ToString());
            tInfo.num = Convert.ToInt32(value.ToString());
            troopAllInfo.woundList.Add(tInfo);
        }

        idic = troopAllInfo.fight;
        iter = idic.GetEnumerator();
        while (iter.MoveNext()) {
            object key = iter.Key;
            object value = iter.Value;
            TroopInfo tInfo = new TroopInfo();
            tInfo.id = Convert.ToInt32(key.ToString());
            tInfo.num = Convert.ToInt32(value.ToString());
            troopAllInfo.fightList.Add(tInfo);
        }
        // recruit, cure and vacation are optional. When one is absent, the matching info is null.
        if (troopAllInfo.recruit != null)
        {
            troopAllInfo.recruitInfo = json2info<RecruitInfo>(troopAllInfo.recruit);
        }
        else
        {
            troopAllInfo.recruitInfo = null;
        }

        if (troopAllInfo.cure != null)
        {
            troopAllInfo.cureInfo = json2info<CureInfo>(troopAllInfo.cure);
            troopAllInfo.cureInfo.cureList = new List<TroopInfo>();
            // cure.list uses the same id → count layout as the top-level list, and vacation.list
            // below does too.
            idic = troopAllInfo.cureInfo.list;
            iter = idic.GetEnumerator();
            while (iter.MoveNext()) {
                object key = iter.Key;
                object value = iter.Value;
                TroopInfo tInfo = new TroopInfo();
                tInfo.id = Convert.ToInt32(key.ToString());
                tInfo.num = Convert.ToInt32(value.ToString());
                troopAllInfo.cureInfo.cureList.Add(tInfo);
            }
        }
        else
        {
            troopAllInfo.cureInfo = null;
        }

        if (troopAllInfo.vacation != null)
        {
            troopAllInfo.vacationInfo = json2info<VacationInfo>(troopAllInfo.vacation);
            troopAllInfo.vacationInfo.vacationList = new List<TroopInfo>();
            idic = troopAllInfo.vacationInfo.list;
            iter = idic.GetEnumerator();
            while (iter.MoveNext()) {
                object key = iter.Key;
                object value = iter.Value;
                TroopInfo tInfo = new TroopInfo();
                tInfo.id = Convert.ToInt32(key.ToString());
                tInfo.num = Convert.ToInt32(value.ToString());
                troopAllInfo.vacationInfo.vacationList.Add(tInfo);
            }
        }
        else
        {
            troopAllInfo.vacationInfo = null;
        }
    }

    /// <summary>
    /// Replaces troop and builds its typed lists. list and fortress must be arrays and heros an
    /// object.
    /// </summary>
    public void initNewTroopMain(JsonData msg)
    {
        troop = json2info<NewTroopMainInfo>(msg);
        troop.troopList = new List<NewTroopInfo>();
        troop.heroList = new Hashtable();
        troop.fortList = new List<NewTroopFortInfo>();
        for (int i = 0; i < troop.list.Count; i++)
        {
            NewTroopInfo nInfo = json2info<NewTroopInfo>(troop.list[i]);
            troop.troopList.Add(nInfo);
        }
        IDictionary hero = troop.heros;
        IDictionaryEnumerator iter = hero.GetEnumerator();
        // Each heros key is a hero id. The entry is read back by the key's decimal form, and
        // heroid is set from the key, overwriting any value the entry carried.
        while (iter.MoveNext())
        {
            int heroKey = Convert.ToInt32(iter.Key);
            NewTroopHeroInfo nInfo = json2info<NewTroopHeroInfo>(troop.heros[heroKey.ToString()]);
            nInfo.heroid = heroKey;
            troop.heroList.Add(heroKey, nInfo);
        }
        // Adds the main city as the first fort entry, with id 0 and an empty name, before the
        // server fortresses. mainCityPos must already be set by initInfo, otherwise this throws
        // NullReferenceException.
        NewTroopFortInfo newFort = new NewTroopFortInfo();
        newFort.x = Convert.ToInt32(mainCityPos.x);
        newFort.y = Convert.ToInt32(mainCityPos.y);
        newFort.name = string.Empty;
        troop.fortList.Add(newFort);
        for (int i = 0; i < troop.fortress.Count; i++)
        {
            NewTroopFortInfo fInfo = json2info<NewTroopFortInfo>(troop.fortress[i]);
            troop.fortList.Add(fInfo);
        }
    }

    /// <summary>
    /// Assigns troops to fort entries by place; call it after initNewTroopMain. Troops with num 0
    /// are left out, and a troop whose place matches no entry belongs to none. Because the
    /// main-city entry has id 0, troops with place 0 land there.
    /// </summary>
    public void initFortList()
    {
        for (int i = 0; i < troop.fortList.Count; i++)
        {
            NewTroopFortInfo nInfo = troop.fortList[i];
            nInfo.troopList = new List<NewTroopInfo>();
            for (int j = 0; j < troop.troopList.Count; j++)
            {
                NewTroopInfo jInfo = troop.troopList[j];
                if (jInfo.num != 0 && nInfo.id == jInfo.place)
                {
                    nInfo.troopList.Add(jInfo);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds warList from msg["list"] in reply order.
    /// </summary>
    public void initWarList(JsonData msg)
    {
        warList = new List<WarListInfo>();
        for (int i = 0; i < msg["list"].Count; i++)
        {
            WarListInfo wInfo = json2info<WarListInfo>(msg["list"][i]);
            warList.Add(wInfo);
        }
    }

    /// <summary>
    /// Linear search returning the first entry with the given taskid, or null. warList must have
    /// been built by initWarList first.
    /// </summary>
    public WarListInfo getWarListInfo(int taskid)
    {
        for (int i = 0; i < warList.Count; i++)
        {
            if (taskid == warList[i].taskid)
            {
                return warList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Stops at the first value equal to 0. Values must be numeric strings for Convert.ToInt32.
    /// </summary>
    public void initTargetTip(JsonData msg)
    {
        IDictionary idic = msg["list"];
        IDictionaryEnumerator iter = idic.GetEnumerator();
        while (iter.MoveNext())
        {
            if (Convert.ToInt32(iter.Value.ToString()) == 0)
            {
                isShowTip1 = true;
                break;
            }
        }
    }

    /// <summary>
    /// Replaces upres with the parsed reply. No other field is touched.
    /// </summary>
    public void initUpResInfo(JsonData msg)
    {
        upres = json2info<UpResInfo>(msg);
    }

    public void initNewTroopHeroBack(JsonData msg)
    {
        heroBack = json2info<NewTroopHeroBack>(msg);
    }

    /// <summary>
    /// Replaces conBack and builds conList from the list array, which must be present.
    /// </summary>
    public void initConscriptBack(JsonData msg)
    {
        conBack = json2info<ConscriptBackInfo>(msg);
        conBack.conList = new List<ConscriptDetail>();
        for (int i = 0; i < conBack.list.Count; i++)
        {
            ConscriptDetail cInfo = json2info<ConscriptDetail>(conBack.list[i]);
            conBack.conList.Add(cInfo);
        }
    }

    /// <summary>
    /// heroList is keyed by the JSON value, not the key. Two keys with the same value make
    /// Hashtable.Add throw.
    /// </summary>
    public void initConscriptInfo(JsonData msg)
    {
        con = json2info<ConscriptInfo>(msg);
        con.heroList = new Hashtable();
        IDictionary idic = con.heros;
        IDictionaryEnumerator iter = idic.GetEnumerator();
        while (iter.MoveNext())
        {
            int key = Convert.ToInt32(iter.Key.ToString());
            int value = Convert.ToInt32(iter.Value.ToString());
            con.heroList.Add(value, key);
        }
    }

    /// <summary>
    /// Each troop's heros array is indexed by heroid, and a repeated heroid within one troop
    /// throws. place is set to the fortress id, the same field initFortList matches on.
    /// </summary>
    public void initFortressInfo(JsonData msg)
    {
        fort = json2info<FortressInfo>(msg);
        fort.troopList = new List<NewTroopInfo>();
        for (int i = 0; i < fort.troop.Count; i++)
        {
            NewTroopInfo nInfo = json2info<NewTroopInfo>(fort.troop[i]);
            nInfo.heroList = new Hashtable();
            for (int j = 0; j < nInfo.heros.Count; j++)
            {
                NewTroopHeroInfo hInfo = json2info<NewTroopHeroInfo>(nInfo.heros[j]);
                nInfo.heroList.Add(hInfo.heroid, hInfo);
            }
            nInfo.place = fort.id;
            fort.troopList.Add(nInfo);
        }
    }

    /// <summary>
    /// Rebuilds reportList. Each report's attacker and defender objects are converted to
    /// ReportBase.
    /// </summary>
    public void initReportInfo(JsonData msg)
    {
        reportList = new List<ReportInfo>();
        for (int i = 0; i < msg["list"].Count; i++)
        {
            ReportInfo rInfo = json2info<ReportInfo>(msg["list"][i]);
            rInfo.attack = json2info<ReportBase>(rInfo.attacker);
            rInfo.defend = json2info<ReportBase>(rInfo.defender);
            reportList.Add(rInfo);
        }
    }

    /// <summary>
    /// Rebuilds reDetail. For every combat entry it builds the exp list and the hero lists of both
    /// sides, leaving each empty when its source array is absent.
    /// </summary>
    public void initReportDetail(JsonData msg)
    {
        reDetail = json2info<ReportDetail>(msg);
        reDetail.detailList = new List<ReportDetailList>();
        for (int i = 0; i < reDetail.list.Count; i++)
        {
            ReportDetailList dInfo = json2info<ReportDetailList>(reDetail.list[i]);
            dInfo.expList = new List<ReportExp>();
            if (dInfo.explist != null)
            {
                for (int j = 0; j < dInfo.explist.Count; j++)
                {
                    ReportExp rExp = json2info<ReportExp>(dInfo.explist[j]);
                    dInfo.expList.Add(rExp);
                }
            }
            dInfo.attack = json2info<ReportTroop>(dInfo.attacker);
            dInfo.attack.heroList = new List<ReportHero>();
            if (dInfo.attack.list != null)
            {
                for (int j = 0; j < dInfo.attack.list.Count; j++)
                {
                    ReportHero rHero = json2info<ReportHero>(dInfo.attack.list[j]);
                    dInfo.attack.heroList.Add(rHero);
                }
            }

            dInfo.defend = json2info<ReportTroop>(dInfo.defender);
            dInfo.defend.heroList = new List<ReportHero>();
            if (dInfo.defend.list != null)
            {
                for (int j = 0; j < dInfo.defend.list.Count; j++)
                {
                    ReportHero rHero = json2info<ReportHero>(dInfo.defend.list[j]);
                    dInfo.defend.heroList.Add(rHero);
                }
            }
            reDetail.detailList.Add(dInfo);
        }
    }

    /// <summary>
    /// Science id → info. A repeated id makes Hashtable.Add throw ArgumentException.
    /// </summary>
    public void initScienceList(JsonData msg)
    {
        scienceList = new Hashtable();
        for (int i = 0; i < msg["list"].Count; i++)
        {
            ScienceInfo sInfo = json2info<ScienceInfo>(msg["list"][i]);
            scienceList.Add(sInfo.id, sInfo);
        }
    }

    /// <summary>
    /// Resolves a city map config into Cache objects. Area ids come from cm_info.area, each area
    /// names a duke_city and a comma list of marquis_city buildings, and cm_info.barrier lists the
    /// barriers. string.Split turns an empty list into one empty string, and Convert.ToInt32 then
    /// throws FormatException. It returns a new object and stores nothing.
    /// </summary>
    public CityMapInfo initCityMap(wow_city_map cm_info)
    {
        CityMapInfo cmInfo = new CityMapInfo();
        cmInfo.cm_info = cm_info;
        cmInfo.caList = new List<CityAreaInfo>();
        string[] areaId = cm_info.area.Split(',');
        for (int i = 0; i < areaId.Length; i++)
        {
            CityAreaInfo caInfo = new CityAreaInfo();
            int id = Convert.ToInt32(areaId[i]);
            wow_city_area ca_info = (wow_city_area)Cache.WowCityAreaList[id];
            caInfo.ca_info = ca_info;
            caInfo.duke = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[ca_info.duke_city];
            caInfo.abList = new List<wow_alliance_building_info>();
            string[] marquisId = ca_info.marquis_city.Split(',');
            for (int j = 0; j < marquisId.Length; j++)
            {
                int bId = Convert.ToInt32(marquisId[j]);
                wow_alliance_building_info building = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[bId];
                caInfo.abList.Add(building);
            }
            cmInfo.caList.Add(caInfo);
        }
        cmInfo.barrList = new List<wow_alliance_building_info>();
        string[] barrierId = cmInfo.cm_info.barrier.Split(',');
        for (int i = 0; i < barrierId.Length; i++)
        {
            int barId = Convert.ToInt32(barrierId[i]);
            wow_alliance_building_info building = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[barId];
            cmInfo.barrList.Add(building);
        }
        return cmInfo;
    }

    /// <summary>
    /// Returns a new id → BuildingInfo table without storing it. A repeated id throws
    /// ArgumentException.
    /// </summary>
    public Hashtable initBuildingInfo(JsonData msg)
    {
        Hashtable buildList = new Hashtable();
        for (int i = 0; i < msg["list"].Count; i++)
        {
            BuildingInfo bInfo = json2info<BuildingInfo>(msg["list"][i]);
            buildList.Add(bInfo.id, bInfo);
        }
        return buildList;
    }

    /// <summary>
    /// msg is an array of "x-y" or "x-y-country" strings. "12-34-2" gives (12,34) with country 2,
    /// while "12-34" or any split not into exactly three parts leaves country 0.
    /// </summary>
    public List<BuildingField> initBuildingList(JsonData msg)
    {
        List<BuildingField> buildList = new List<BuildingField>();
        for (int i = 0; i < msg.Count; i++)
        {
            BuildingField bInfo = new BuildingField();
            string coordinate = msg[i].ToString();
            string[] info = coordinate.Split('-');
            bInfo.x = Convert.ToInt32(info[0]);
            bInfo.y = Convert.ToInt32(info[1]);
            if (info.Length == 3)
            {
                bInfo.country = Convert.ToInt32(info[2]);
            }
            buildList.Add(bInfo);
        }
        return buildList;
    }

    /// <summary>
    /// Each element of list goes through LitJson's explicit int conversion, so the elements must be
    /// JSON integers.
    /// </summary>
    public void initMainNewsInfo(JsonData msg)
    {
        mainNews = json2info<MainNewsInfo>(msg);
        mainNews.newsList = new List<int>();
        for (int i = 0; i < mainNews.list.Count; i++)
        {
            mainNews.newsList.Add((int)mainNews.list[i]);
        }
    }

    /// <summary>
    /// Replaces news and builds only the structure that matches news.type. Types outside 2 to 6
    /// leave all derived fields null.
    /// </summary>
    public void initNewsInfo(JsonData msg)
    {
        news = json2info<NewsInfo>(msg);
        if (news.type == 2)
        {
            news.news23 = json2info<News23>(news.type2);
        }
        else if (news.type == 3)
        {
            news.news23 = json2info<News23>(news.type3);
        }
        else if (news.type == 4)
        {
            news.news4 = json2info<News4>(news.type4);
            news.news4.news4List = new List<News4List>();
            // type4 must carry a list array. Each element becomes a News4List, in order.
            for (int i = 0; i < news.news4.list.Count; i++)
            {
                News4List nList = json2info<News4List>(news.news4.list[i]);
                news.news4.news4List.Add(nList);
            }
        }
        else if (news.type == 5)
        {
            news.news56List = new List<News56List>();
            for (int i = 0; i < news.type5.Count; i++)
            {
                News56List nList = json2info<News56List>(news.type5[i]);
                news.news56List.Add(nList);
            }
        }
        else if (news.type == 6)
        {
            news.news56List = new List<News56List>();
            for (int i = 0; i < news.type6.Count; i++)
            {
                News56List nList = json2info<News56List>(news.type6[i]);
                news.news56List.Add(nList);
            }
        }
    }

    public void initAllianceInfo(JsonData msg)
    {
        allianceInfo = json2info<AllianceInfo>(msg);
    }

    /// <summary>
    /// Starts from an empty list, so a reply without "list", or with a null one, leaves
    /// allianceList empty rather than keeping old entries. The Contains check on the IDictionary
    /// view guards the indexer against a missing key.
    /// </summary>
    public void initAllianceList(JsonData msg)
    {
        allianceList = new List<AllianceCheckInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                AllianceCheckInfo mInfo = json2info<AllianceCheckInfo>(msg["list"][i]);
                allianceList.Add(mInfo);
            }
        }
    }

    /// <summary>
    /// Same reset-then-fill pattern as initAllianceList: applications are added only when "list"
    /// exists and is non-null.
    /// </summary>
    public void initAllianceApplyList(JsonData msg)
    {
        allianceApplyList = new List<AllianceApplyInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                AllianceApplyInfo aInfo = json2info<AllianceApplyInfo>(msg["list"][i]);
                allianceApplyList.Add(aInfo);
            }
        }
    }

    /// <summary>
    /// Rebuilds allianceMemberList in reply order. A reply without a usable "list" leaves it empty.
    /// </summary>
    public void initAllianceMemberList(JsonData msg)
    {
        allianceMemberList = new List<AllianceMemberInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                AllianceMemberInfo aInfo = json2info<AllianceMemberInfo>(msg["list"][i]);
                allianceMemberList.Add(aInfo);
            }
        }
    }

    /// <summary>
    /// Rebuilds allianceCityList with the same guard, so a missing list means no cities rather than
    /// stale ones.
    /// </summary>
    public void initAllianceCityList(JsonData msg)
    {
        allianceCityList = new List<AllianceCityInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                AllianceCityInfo aInfo = json2info<AllianceCityInfo>(msg["list"][i]);
                allianceCityList.Add(aInfo);
            }
        }
    }

    /// <summary>
    /// Rebuilds mailgetmsgList in reply order. Entries are not sorted or filtered by isnew or done
    /// here.
    /// </summary>
    public void initMailGetmsgList(JsonData msg)
    {
        mailgetmsgList = new List<MailGetmsgInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                MailGetmsgInfo mInfo = json2info<MailGetmsgInfo>(msg["list"][i]);
                mailgetmsgList.Add(mInfo);
            }
        }
    }

    /// <summary>
    /// Rebuilds mailgetmsgreplyList with the same empty-on-missing rule.
    /// </summary>
    public void initMailGetMsgReplyList(JsonData msg)
    {
        mailgetmsgreplyList = new List<MailGetMsgReplyInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                MailGetMsgReplyInfo mInfo = json2info<MailGetMsgReplyInfo>(msg["list"][i]);
                mailgetmsgreplyList.Add(mInfo);
            }
        }
    }

    /// <summary>
    /// Rebuilds getContactList in reply order, empty when "list" is absent or null.
    /// </summary>
    public void initGetContactList(JsonData msg)
    {
        getContactList = new List<GetContactInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                GetContactInfo gInfo = json2info<GetContactInfo>(msg["list"][i]);
                getContactList.Add(gInfo);
            }
        }
    }

    /// <summary>
    /// Rebuilds fortressBasicList with the same guard. The durable values are copied as sent.
    /// </summary>
    public void initFortressBasicInfoList(JsonData msg)
    {
        fortressBasicList = new List<FortressBasicInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                FortressBasicInfo fInfo = json2info<FortressBasicInfo>(msg["list"][i]);
                fortressBasicList.Add(fInfo);
            }
        }
    }

    /// <summary>
    /// Rebuilds fieldInfoLsit the same way. With no "list" it ends up empty.
    /// </summary>
    public void initFieldInfoList(JsonData msg)
    {
        fieldInfoLsit = new List<FieldInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                FieldInfo fInfo = json2info<FieldInfo>(msg["list"][i]);
                fieldInfoLsit.Add(fInfo);
            }
        }
    }

    /// <summary>
    /// Rebuilds playerRankList in reply order. rank is taken from each entry, not from its
    /// position.
    /// </summary>
    public void initPlayerRankList(JsonData msg)
    {
        playerRankList = new List<PlayerRankInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                PlayerRankInfo pInfo = json2info<PlayerRankInfo>(msg["list"][i]);
                playerRankList.Add(pInfo);
            }
        }
    }

    /// <summary>
    /// Rebuilds allianceRankList the same way as initPlayerRankList.
    /// </summary>
    public void initAllianceRankList(JsonData msg)
    {
        allianceRankList = new List<AllianceRankInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                AllianceRankInfo aInfo = json2info<AllianceRankInfo>(msg["list"][i]);
                allianceRankList.Add(aInfo);
            }
        }
    }

    /// <summary>
    /// Besides rebuilding targetInfoList, it sets _targetTip when any target has state 0. It only
    /// ever turns the flag on, so a later reply with no such target leaves TargetTip true.
    /// </summary>
    public void initTargetInfoList(JsonData msg)
    {
        targetInfoList = new List<TargetInfo>();
        IDictionary iA = msg;
        if (iA.Contains("list") && msg["list"] != null)
        {
            for (int i = 0; i < msg["list"].Count; i++)
            {
                TargetInfo tInfo = json2info<TargetInfo>(msg["list"][i]);
                targetInfoList.Add(tInfo);
                if (tInfo.state == 0)
                {
                    _targetTip = true;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds tipsList with every key whose value is above 0, so {"3":1,"5":0} keeps only 3. It
    /// then lets checkLoginRewardTip add the login tip. That check needs loginRewardInfoList too,
    /// so whichever of initTipList and initLoginInfo runs second adds it.
    /// </summary>
    public void initTipList(JsonData msg)
    {
        tipsList = new ArrayList();
        IDictionary idic = msg["list"];
        IDictionaryEnumerator iter = idic.GetEnumerator();
        while (iter.MoveNext())
        {
            int key = Convert.ToInt32(iter.Key.ToString());
            int value = Convert.ToInt32(iter.Value.ToString());
            if (value > 0)
            {
                tipsList.Add(key);
            }
        }
        checkLoginRewardTip();
    }

    /// <summary>
    /// Removes the first entry equal to key, and does nothing when the list is missing, empty or
    /// lacks key. Entries are read as int, which holds because every add stores an int.
    /// </summary>
    public void deleteTipList(int key)
    {
        if (tipsList == null || tipsList.Count == 0)
        {
            return;
        }
        int index = -1;
        for (int i = 0; i < tipsList.Count; i++)
        {
            if ((int)tipsList[i] == key)
            {
                index = i;
                break;
            }
        }
        if (index != -1)
        {
            tipsList.Remove(tipsList[index]);
        }
    }

    /// <summary>
    /// Adds type once when any target has state 1. It does nothing if either list is missing or
    /// type is already there, and it never removes type when no target qualifies.
    /// </summary>
    public void refreshTipList(int type)
    {
        if (tipsList == null || targetInfoList == null || tipsList.Contains(type))
        {
            return;
        }
        for (int i = 0; i < targetInfoList.Count; i++)
        {
            TargetInfo tInfo = targetInfoList[i];
            if (tInfo.state == 1)
            {
                tipsList.Add(type);
                break;
            }
        }
    }

    /// <summary>
    /// Adds type unless it is already present. It is ignored before initTipList has created the
    /// list.
    /// </summary>
    public void addTipList(int type)
    {
        if (tipsList == null || tipsList.Contains(type))
        {
            return;
        }
        tipsList.Add(type);
    }

    /// <summary>
    /// Replaces _loginInfo and rebuilds loginRewardInfoList from the reward array, then rechecks
    /// the login tip. A missing or null reward leaves the list empty.
    /// </summary>
    public void initLoginInfo(JsonData msg)
    {
        IDictionary idic = msg;
        _loginInfo = json2info<LoginInfo>(msg);

        loginRewardInfoList = new List<LoginRewardInfo>();

        List<LoginRewardInfo> tempList = new List<LoginRewardInfo>();
        if (idic.Contains("reward") && msg["reward"] != null)
        {
            for (int i = 0; i < msg["reward"].Count; i++)
            {
                LoginRewardInfo llInfo = json2info<LoginRewardInfo>(msg["reward"][i]);
                tempList.Add(llInfo);
            }
            // Walks the rewards backwards: entries whose state is not 2 are inserted at the front,
            // and claimed ones are appended. States [2a, 0b, 1c, 2d] become [b, c, d, a], so
            // unclaimed entries keep their order and claimed ones end up reversed.
            for (int i = tempList.Count - 1; i > -1; i--)
            {
                LoginRewardInfo info = tempList[i];
                if (info.state != 2)
                {
                    loginRewardInfoList.Insert(0, info);
                }
                else
                {
                    loginRewardInfoList.Add(info);
                }
            }
        }
        checkLoginRewardTip();
    }

    /// <summary>
    /// Replaces the entry with the same id and moves it to the end, whatever its new state. Remove
    /// finds it by reference at the same index. Breaking right after keeps the loop from running
    /// over the changed list. An id not in the list is ignored, and loginRewardInfoList must
    /// already exist.
    /// </summary>
    public void updateLoginRewardInfoList(JsonData msg)
    {
        LoginRewardInfo info = json2info<LoginRewardInfo>(msg);
        for (int i = 0; i < loginRewardInfoList.Count; i++)
        {
            if (loginRewardInfoList[i].id == info.id)
            {
                //记录改变数据
                loginRewardInfoList[i] = info;
                //对领取过的排序
                loginRewardInfoList.Remove(info);
                loginRewardInfoList.Add(info);
                break;
            }
        }
        checkLoginRewardTip();
    }

    /// <summary>
    /// Adds loginTip when some reward has state 1 (claimable per LoginRewardInfo.state). It does
    /// nothing if either list is missing or the tip is already present, and it never removes the
    /// tip.
    /// </summary>
    public void checkLoginRewardTip()
    {
        if (loginRewardInfoList == null || tipsList == null || tipsList.Contains(loginTip))
        {
            return;
        }
        for (int i = 0; i < loginRewardInfoList.Count; i++)
        {
            if (loginRewardInfoList[i].state == 1)
            {
                tipsList.Add(loginTip);
                break;
            }
        }
    }

    /// <summary>
    /// Reads the "rank" array, keeps at most the first 10 entries and numbers them 1 to 10 by
    /// position, overwriting any rank the entry carried.
    /// </summary>
    public void initCityRnakList(JsonData msg)
    {
        cityRankList = new List<CityRankInfo>();
        IDictionary iA = msg;
        if (iA.Contains("rank") && msg["rank"] != null)
        {
            for (int i = 0; i < msg["rank"].Count; i++)
            {
                if (i >= 10)
                {
                    break;
                }
                CityRankInfo cInfo = json2info<CityRankInfo>(msg["rank"][i]);
                cInfo.rank = i + 1;
                cityRankList.Add(cInfo);
            }
        }
    }
}
