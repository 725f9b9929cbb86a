/*
 * Builds the bag's ItemInfo list when the server's item rows are assigned to list, then answers
 * queries by scanning that list from start to end. Items can be picked by type, usable flag,
 * equipment slot, unique id or sysid prefix, or summed into a count by sysid. Each query returns a
 * new ArrayList, so a caller can change the result without touching itemList. Every type, slot and
 * usable check reads baseInfo, which initItem fills for each row when the list is assigned.
 */
using System.Collections;
using LitJson;

/// <summary>
/// 背包: 服务器的物品列表
/// </summary>
public class BagData : BaseData {
    public ArrayList itemList = new ArrayList();

    /// <summary>
    /// 新碎片的提示数
    /// </summary>
    public int pieceTip { get; set; }

    /// <summary>
    /// 新经验食物的提示数
    /// </summary>
    public int foodTip { get; set; }

    private JsonData[] _list;

    /// <summary>
    /// 服务器的物品列表, 赋值时生成物品
    /// </summary>
    public JsonData[] list {
        get { return _list; }
        // Each assignment rebuilds itemList from scratch and replaces the whole bag. value must
        // not be null, since the foreach over it would throw.
        set {
            _list = value;
            itemList = new ArrayList();
            foreach (JsonData row in value) {
                ItemInfo info = json2info<ItemInfo>(row);
                // This fills baseInfo from the config. Every query that checks type, slot or
                // usable flag needs it.
                info.initItem();
                itemList.Add(info);
            }
        }
    }

    /// <summary>
    /// 某类物品, TypeNotEquip 为装备以外的全部物品
    /// </summary>
    public ArrayList getItemByType(int type) {
        ArrayList result = new ArrayList();
        foreach (ItemInfo info in itemList) {
            // With TypeNotEquip (0) the test becomes "not equipment", so stuff, gifts, chests,
            // heroes and pieces all match. Any other type must match exactly; for example, 5
            // returns only pieces.
            if (type == ItemInfo.TypeNotEquip ? info.baseInfo.type != ItemInfo.TypeEquip : info.baseInfo.type == type) {
                result.Add(info);
            }
        }
        return result;
    }

    /// <summary>
    /// 可以使用的物品
    /// </summary>
    public ArrayList getUseItems() {
        ArrayList result = new ArrayList();
        foreach (ItemInfo info in itemList) {
            if (info.baseInfo.can_use == 1) {
                result.Add(info);
            }
        }
        return result;
    }

    /// <summary>
    /// 某个部位的装备, EquipAll 为全部装备
    /// </summary>
    public ArrayList getEquipByType(string type) {
        ArrayList result = new ArrayList();
        foreach (ItemInfo info in itemList) {
            // EquipAll ("all") skips the slot check, so every equipment item matches.
            if (info.baseInfo.type == ItemInfo.TypeEquip && (type == ItemInfo.EquipAll || info.baseInfo.equip_type == type)) {
                result.Add(info);
            }
        }
        return result;
    }

    /// <summary>
    /// 选择装备时的全部装备(穿着的也在背包里)
    /// </summary>
    public ArrayList getAllEquipByType(string type) {
        // Passes straight through to getEquipByType, so the result is the same.
        return getEquipByType(type);
    }

    /// <summary>
    /// 有足够数量的这种物品
    /// </summary>
    public bool getItemHas(string sysid, long num) {
        return getItemCount(sysid) >= num;
    }

    /// <summary>
    /// 合成它的材料(配置的 compose)够数量
    /// </summary>
    public bool getItemMergy(string sysid, long num) {
        item_info info = (item_info)Cache.ItemList[sysid];
        // False when the item has no config or an empty compose. Otherwise it checks that the held
        // count of the compose item reaches num. Example: compose "x", 12 held and num 10 gives
        // true.
        return info != null && !string.IsNullOrEmpty(info.compose) && getItemCount(info.compose) >= num;
    }

    /// <summary>
    /// 背包里这一件物品(按物品的唯一 id), 没有为 null
    /// </summary>
    public ItemInfo getFlagItem(int id) {
        foreach (ItemInfo info in itemList) {
            if (info.id == id) {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// id 以此开头的物品(如各级觉醒石 wake_stone_)
    /// </summary>
    public ArrayList getItemBySysId(string prefix) {
        ArrayList result = new ArrayList();
        foreach (ItemInfo info in itemList) {
            // An ordinal comparison matches the characters exactly, whatever the current culture.
            if (info.sysid.StartsWith(prefix, System.StringComparison.Ordinal)) {
                result.Add(info);
            }
        }
        return result;
    }

    /// <summary>
    /// 某种物品的数量
    /// </summary>
    public long getItemCount(string sysid) {
        long count = 0;
        foreach (ItemInfo info in itemList) {
            // One kind of item can sit in several rows, so every matching row is summed. Example:
            // rows of 30 and 5 give 35. No match gives 0.
            if (info.sysid == sysid) {
                count += info.num;
            }
        }
        return count;
    }
}
