/*
 * Builds a team's equipment state from JSON. init turns each entry of list into an EquipData.List
 * keyed by its type in teamList, and initTypeData fills that entry's equipList with bag items
 * looked up from the five slot ids, keyed by each item's equip_type. The query methods all read
 * teamList, so init must run after list is set. isEquip, getEquipOn and setEquipOn check list
 * first and return 0, null or nothing while it is null. initMajorInfo separately builds a
 * MajorList table keyed by type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipData : BaseData
{
    /// <summary>
    /// 装备
    /// </summary>
    public Hashtable teamList;

    /// <summary>
    /// 大师
    /// </summary>
    public MajorInfo majorInfo;

    /// <summary>
    /// 当前的物品信息
    /// </summary>
    public ItemInfo getItemInfo;

    public EquipData()
    {
    }

    public LitJson.JsonData[] list { get; set; }

    public LitJson.JsonData effect { get; set; }

    public int hasMergyNew { get; set; }

    /// <summary>
    /// A null list returns before teamList is touched, so the previous table (or null) stays;
    /// otherwise teamList is rebuilt from scratch.
    /// </summary>
    public void init()
    {
        if (list == null)
        {
            return;
        }

        teamList = new Hashtable();

        for (int i = 0; i < list.Length; i++)
        {
            initTypeData(list[i]);
        }
    }

    public void initTypeData(LitJson.JsonData msg)
    {
        List info = json2info<List>(msg);
        // The entry is stored before its fields are completed; the same object is updated below,
        // so the table sees the filled equipList.
        teamList[info.type] = info;
        // A missing effect becomes an empty Major, so getEffectInfo returns a non-null value for
        // every type loaded here.
        if (info.effect == null)
        {
            info.effect = new ItemInfo.Major();
        }

        info.equipList = new Hashtable();

        // Equip types must be distinct across the five slots, since checkEquip uses Hashtable.Add
        // and a repeated equip_type makes it throw ArgumentException.
        checkEquip(info.equipList, info.equip.s1);
        checkEquip(info.equipList, info.equip.s2);
        checkEquip(info.equipList, info.equip.s3);
        checkEquip(info.equipList, info.equip.s4);
        checkEquip(info.equipList, info.equip.s5);
    }

    /// <summary>
    /// 刷新获得装备信息
    /// </summary>
    public void initGetItemInfo(LitJson.JsonData msg)
    {
        getItemInfo = json2info<ItemInfo>(msg);
        getItemInfo.initItem();
    }

    /// <summary>
    /// 用于引导截图
    /// </summary>
    public int geyAvgEquip()
    {
        // Sums effect_base over every non-null worn item of every type, then divides by 25 and
        // rounds up, e.g. a total of 130 gives 5.2, returned as 6.
        IDictionaryEnumerator enumerator = teamList.GetEnumerator();
        float cpi = 0;
        while (enumerator.MoveNext())
        {
            EquipData.List listinfo = (EquipData.List)enumerator.Value;
            IDictionaryEnumerator enumerator2 = listinfo.equipList.GetEnumerator();

            while (enumerator2.MoveNext())
            {
                ItemInfo info = (ItemInfo)enumerator2.Value;
                if (info != null)
                    cpi += info.baseInfo.effect_base;
            }
        }

        return Mathf.CeilToInt(cpi / 25);
    }

    public int getCpiInfo(int nowMajor)
    {
        // The Hashtable indexer gives null for an absent key, so a type that was never loaded
        // yields 0 instead of throwing; teamList itself must already exist.
        List info = (List)teamList[nowMajor];
        if (info == null)
        {
            return 0;
        }

        return info.cpi;
    }

    public ItemInfo.Major getEffectInfo(int nowMajor)
    {
        List info = (List)teamList[nowMajor];
        if (info == null)
        {
            // An unknown type gets a fresh empty Major on each call, not a shared instance.
            return new ItemInfo.Major();
        }
        return info.effect;
    }

    private void checkEquip(Hashtable equipList, string equipId)
    {
        if (string.IsNullOrEmpty(equipId))
        {
            return;
        }

        // The slot id is parsed as an int and looked up in the bag. Text that is not a number
        // makes Convert.ToInt32 throw, and an id the bag does not resolve is skipped.
        ItemInfo info = Data.bag.getFlagItem(Convert.ToInt32(equipId));

        if (info == null)
        {
            return;
        }

        equipList.Add(info.baseInfo.equip_type, info);
    }

    private static int slotId(string equipId)
    {
        // A null or empty slot maps to 0, so empty slots compare as 0 in isEquip.
        return string.IsNullOrEmpty(equipId) ? 0 : Convert.ToInt32(equipId);
    }

    /// <summary>
    /// 判断装备是否在装备列表
    /// </summary>
    public int isEquip(int id, int major)
    {
        if (list == null)
        {
            return 0;
        }

        // Only team types 1 to 5 are scanned, in ascending order, and the first match decides. The
        // result is 2 if the id sits in the slot of the type equal to major, 1 if it sits in
        // another type's slot, and 0 if it is in none. E.g. an id found in type 2 with major 4
        // returns 1.
        for (int i = 1; i <= 5; i++)
        {
            List equip = (List)teamList[i];

            int one = 1;
            if (major == i)
            {
                one = 2;
            }

            if (equip == null)
            {
                continue;
            }
            if (slotId(equip.equip.s1) == id)
            {
                return one;
            }

            if (slotId(equip.equip.s2) == id)
            {
                return one;
            }

            if (slotId(equip.equip.s3) == id)
            {
                return one;
            }

            if (slotId(equip.equip.s4) == id)
            {
                return one;
            }

            if (slotId(equip.equip.s5) == id)
            {
                return one;
            }
        }

        return 0;
    }

    /// <summary>
    /// 获取某个装备栏目
    /// </summary>
    public ItemInfo getEquipOn(string type, int nowMajor)
    {
        if (list == null)
        {
            return null;
        }
        List equip = (List)teamList[nowMajor];
        if (equip == null)
        {
            return null;
        }
        // Keys are the equip_type values stored by checkEquip or setEquipOn.
        if (equip.equipList.ContainsKey(type))
        {
            return (ItemInfo)equip.equipList[type];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 保存装备
    /// </summary>
    public void setEquipOn(string type, int nowMajor, ItemInfo eInfo)
    {
        if (list == null)
        {
            return;
        }

        List equip = (List)teamList[nowMajor];
        if (equip == null)
        {
            return;
        }
        // Only the equipList cache changes; the equip.equip slot ids stay as loaded, so isEquip
        // still reports the loaded slots. A null eInfo keeps the key with a null value, which
        // getEquipOn returns as null.
        equip.equipList[type] = eInfo;
    }

    /// <summary>
    /// For each equip type listed for nowMajor, sets result[type] = 1 when any bag item of that
    /// type has a higher cpi than the worn one; an empty slot counts as 0. Types with no better
    /// item are absent, not 0. E.g. worn cpi 300 with bag items 250 and 320 gives 1.
    /// </summary>
    public Hashtable checkEuipTip(int nowMajor)
    {
        Hashtable result = new Hashtable();

        ArrayList equipList = Cache.getEquipIndexList(nowMajor);
        for (int i = 0, max = equipList.Count; i < max; i++)
        {
            equip_index info = (equip_index)equipList[i];
            ArrayList equipByType = Data.bag.getEquipByType(info.equip_type);
            ItemInfo equipOn = getEquipOn(info.equip_type, nowMajor);
            int equipOnCpi = 0;
            if (equipOn == null)
            {
                equipOnCpi = 0;
            }
            else
            {
                equipOnCpi = equipOn.cpi;
            }

            for (int j = 0, max2 = equipByType.Count; j < max2; j++)
            {
                ItemInfo item = (ItemInfo)equipByType[j];
                bool stat = item.cpi > equipOnCpi;
                if (stat)
                {
                    result[info.equip_type] = 1;
                    break;
                }
            }
        }

        return result;
    }


    /// <summary>
    /// 判断是否比已经装备的装备好
    /// </summary>
    public bool compare(ItemInfo info, int nowMajor)
    {
        // Returns false when the item's equip type is not among the types for nowMajor, and true
        // when that slot is empty. Otherwise it returns true only for a strictly higher cpi, so an
        // equal cpi gives false.
        ArrayList equipList = Cache.getEquipIndexList(nowMajor);
        int count = equipList.Count;

        bool isBill = false;
        for (int i = 0; i < count; i++)
        {
            equip_index item = (equip_index)equipList[i];
            if (item.equip_type == info.baseInfo.equip_type)
            {
                isBill = true;
                break;
            }
        }

        if (!isBill)
        {
            return false;
        }

        ItemInfo equit = getEquipOn(info.baseInfo.equip_type, nowMajor);

        if (equit == null)
            return true;

        return equit.cpi < info.cpi;
    }

    /// <summary>
    /// 清除装备的使用可能new
    /// </summary>
    public void clearEquipTip(int nowMajor)
    {
        // The flag is only written when it is set, by passing the field name and 0 to update.
        if (hasMergyNew != 0)
        {
            update("hasMergyNew", 0);
        }
    }

    public void initMajorInfo(LitJson.JsonData msg)
    {
        // majorInfo.list must be present and its types unique, since Length is read unguarded and
        // Hashtable.Add rejects duplicate keys.
        majorInfo = json2info<MajorInfo>(msg);
        majorInfo.majorList = new Hashtable();
        for (int i = 0; i < majorInfo.list.Length; i++)
        {
            MajorList info = json2info<MajorList>(majorInfo.list[i]);
            majorInfo.majorList.Add(info.type, info);
        }
    }

    public int majorTip { get; set; }

    public class List
    {
        /// <summary>
        /// Built by initTypeData rather than read from JSON; maps equip_type to the worn ItemInfo.
        /// </summary>
        public Hashtable equipList;

        public List()
        {
        }

        public int type { get; set; }

        public Equip equip { get; set; }

        public LitJson.JsonData combo { get; set; }

        public ItemInfo.Major effect { get; set; }

        public int cpi { get; set; }

        public int bonus { get; set; }

        public int bonus_cpi { get; set; }
    }

    public class Equip
    {
        public Equip()
        {
        }

        public string s1 { get; set; }

        public string s2 { get; set; }

        public string s3 { get; set; }

        public string s4 { get; set; }

        public string s5 { get; set; }
    }

    public class MajorList
    {
        public MajorList()
        {
        }

        public int type { get; set; }

        public int level { get; set; }

        public int cpi { get; set; }
    }

    public class MajorInfo
    {
        public MajorInfo()
        {
        }

        public int master { get; set; }

        public LitJson.JsonData[] list { get; set; }

        /// <summary>
        /// 大师信息列表
        /// </summary>
        public Hashtable majorList;

        /// <summary>
        /// 获取等级
        /// </summary>
        public MajorList getMajorByType(int type)
        {
            MajorList major = null;

            if (majorList != null)
            {
                major = (MajorList)majorList[type];
            }

            // A missing table or type gives a new default MajorList with all fields 0 instead of
            // null, so callers can read level directly.
            return major ?? new MajorList();
        }

        /// <summary>
        /// 设置等级
        /// </summary>
        public void setMajorByType(int type, MajorList info)
        {
            // Creates the table on demand and overwrites any entry of the same type.
            if (majorList == null)
            {
                majorList = new Hashtable();
            }
            majorList[type] = info;
        }
    }
}
