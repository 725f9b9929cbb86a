/*
 * Pairs one item row from the server with its item_info config. initItem must run before anything
 * reads baseInfo. It looks sysid up in CacheData's ItemList; when nothing is found it logs the
 * sysid and puts in a placeholder config, so baseInfo is never null afterwards. An equipment
 * property string from the config is parsed into a Major holding eight stats, then flattened into
 * a Hashtable that keeps only the non-zero stats.
 */
using System;
using System.Collections;

/// <summary>
/// 背包里的一件物品 (英雄卡、道具、碎片、装备...): 服务器给的数据加上配置表 item_info 里的基础信息
/// </summary>
public class ItemInfo {
    /// <summary>
    /// 物品类型 (item_info.type)
    /// </summary>
    public const int TypeStuff = 1;
    public const int TypeGift = 2;
    public const int TypeChest = 3;
    public const int TypeHero = 4;
    public const int TypePiece = 5;
    public const int TypeEquip = 6;

    /// <summary>
    /// 按类型取物品时: 除装备外的全部
    /// </summary>
    public const int TypeNotEquip = 0;

    /// <summary>
    /// 按装备类型取装备时: 全部装备
    /// </summary>
    public const string EquipAll = "all";

    /// <summary>
    /// 配置表里的基础信息
    /// </summary>
    public item_info baseInfo;

    public int id { get; set; }

    public string sysid { get; set; }

    public long num { get; set; }

    public int level { get; set; }

    public int quality { get; set; }

    public int cpi { get; set; }

    public int is_lock { get; set; }

    /// <summary>
    /// 奖励字符串里的附加参数
    /// </summary>
    public string prams { get; set; }

    /// <summary>
    /// 从配置表取基础信息
    /// </summary>
    public void initItem() {
        baseInfo = (item_info)CacheData.Instance.ItemList[sysid];
        if (baseInfo == null) {
            Debuger.Log("请检查缓存 item_info->" + sysid);
            // The placeholder uses sysid as its id, name and icon, so the UI shows the raw id. Its
            // other fields keep their defaults.
            baseInfo = new item_info { id = sysid, name = sysid, icon = sysid };
        }
    }

    /// <summary>
    /// 按配置id建一件物品, 品质取配置的评价
    /// </summary>
    public static ItemInfo createItemInfoByBaseId(string sysid, long num = 1) {
        ItemInfo info = new ItemInfo();
        info.sysid = sysid;
        info.num = num;
        info.initItem();
        // No server row exists for such an item, so quality comes from the config's appraise and
        // id stays 0.
        info.quality = info.baseInfo.appraise;
        return info;
    }

    /// <summary>
    /// 装备的基础属性
    /// </summary>
    public Hashtable getMajorProps() {
        // An empty or null equip_effect_base gives an empty Hashtable.
        return getProps(parseProp(baseInfo.equip_effect_base));
    }

    /// <summary>
    /// 装备的额外属性
    /// </summary>
    public Hashtable getMinorProps() {
        return getProps(parseProp(baseInfo.equip_sp_effect));
    }

    /// <summary>
    /// 解析 "hp:100;atk:20" 形式的属性
    /// </summary>
    public static Major parseProp(string str) {
        Major major = new Major();
        if (string.IsNullOrEmpty(str)) {
            return major;
        }
        // Entries are split on ';' and then on ':'. An entry with fewer than two parts, such as
        // the empty one after a trailing ';', is skipped. Parts after the second are ignored, and
        // unknown keys fall through the switch.
        foreach (string one in str.Split(';')) {
            string[] kv = one.Split(':');
            if (kv.Length < 2) {
                continue;
            }
            // Convert.ToInt32 throws FormatException if the value is not numeric. A repeated key
            // adds up: "hp:100;hp:50" gives hp 150.
            int value = Convert.ToInt32(kv[1]);
            switch (kv[0].Trim()) {
                case "hp": major.hp += value; break;
                case "atk": major.atk += value; break;
                case "def": major.def += value; break;
                case "speed": major.speed += value; break;
                case "hit": major.hit += value; break;
                case "dodge": major.dodge += value; break;
                case "crit": major.crit += value; break;
                case "tenacity": major.tenacity += value; break;
            }
        }
        return major;
    }

    /// <summary>
    /// 不为 0 的属性: 属性名 -> 数值
    /// </summary>
    public static Hashtable getProps(Major major) {
        // Example: "hp:100;atk:20" parses to hp 100 and atk 20, so this returns {hp: 100, atk: 20}
        // with the other six stats left out.
        Hashtable props = new Hashtable();
        addProp(props, "hp", major.hp);
        addProp(props, "atk", major.atk);
        addProp(props, "def", major.def);
        addProp(props, "speed", major.speed);
        addProp(props, "hit", major.hit);
        addProp(props, "dodge", major.dodge);
        addProp(props, "crit", major.crit);
        addProp(props, "tenacity", major.tenacity);
        return props;
    }

    private static void addProp(Hashtable props, string key, int value) {
        // A stat whose entries cancel out, such as "hp:5;hp:-5", leaves no key either.
        if (value != 0) {
            props[key] = value;
        }
    }

    /// <summary>
    /// 八项属性
    /// </summary>
    public class Major {
        public int hp { get; set; }

        public int atk { get; set; }

        public int def { get; set; }

        public int speed { get; set; }

        public int hit { get; set; }

        public int dodge { get; set; }

        public int crit { get; set; }

        public int tenacity { get; set; }
    }
}
