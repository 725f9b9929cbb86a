/*
 * Turns merge and exchange replies into display lists. init builds changeList from list, parsing
 * each row's item, running initItem on it and then adding the row. initComposeList and initMapList
 * each replace their own collection with a fresh one. select, max and selectList are plain fields
 * with no logic in this class.
 */
using System.Collections;
using LitJson;

/// <summary>
/// 合成: 选中的材料, 装备兑换列表, 炼装记录与幸运值, 酒馆留存的英雄
/// </summary>
public class MergyData : BaseData
{
    /// <summary>
    /// 新装备、新英雄可合成的提示数
    /// </summary>
    public int equipTip { get; set; }
    public int heroTip { get; set; }

    /// <summary>
    /// 兑换列表刷新的次数
    /// </summary>
    public int flush_num { get; set; }

    /// <summary>
    /// 服务器的兑换列表
    /// </summary>
    public JsonData[] list { get; set; }

    /// <summary>
    /// 酒馆: 已购买的留存位
    /// </summary>
    public TavernInfo tavernInfo = new TavernInfo();

    /// <summary>
    /// 选中的材料: 已选数量, 最多可选, 选中的物品
    /// </summary>
    public int select;
    public int max;
    public ArrayList selectList;

    public ArrayList changeList = new ArrayList();
    public ArrayList composeInfoList = new ArrayList();
    public Hashtable MapList = new Hashtable();

    public void init()
    {
        changeList = new ArrayList();
        // A null list leaves changeList empty instead of failing.
        if (list != null)
        {
            for (int i = 0; i < list.Length; i++)
            {
                MergyItem info = json2info<MergyItem>(list[i]);
                // item_info is a field rather than a property, so it is parsed separately from the
                // row's "item" entry. initItem runs before the row is added to changeList.
                info.item_info = json2info<ItemInfo>(list[i]["item"]);
                info.item_info.initItem();
                changeList.Add(info);
            }
        }
    }

    /// <summary>
    /// 炼装记录, 每条一句
    /// </summary>
    public void initComposeList(JsonData logs)
    {
        composeInfoList = new ArrayList();
        // The null check sits inside the loop condition, so a null logs gives an empty list. Each
        // entry is kept as its ToString text.
        for (int i = 0; logs != null && i < logs.Count; i++)
        {
            composeInfoList.Add(logs[i].ToString());
        }
    }

    /// <summary>
    /// 各级各类炼装的幸运值: "等级_类型" -> Map
    /// </summary>
    public void initMapList(JsonData show)
    {
        MapList = new Hashtable();
        // Only a JSON object is read, and anything else leaves MapList empty. Each key's value is
        // parsed into a Map holding a key and value pair.
        if (show != null && show.IsObject)
        {
            foreach (string key in show.Keys)
            {
                MapList[key] = json2info<Map>(show[key]);
            }
        }
    }

    public class MergyItem
    {
        public ItemInfo item_info;
        public int price { get; set; }
        public int status { get; set; }
    }

    public class Map
    {
        public int key { get; set; }
        public int value { get; set; }
    }

    public class THeroInfo
    {
        public int uid { get; set; }
        public int expire { get; set; }
        public int price { get; set; }
    }

    public class TavernInfo
    {
        public int buy_num { get; set; }
        public JsonData[] list { get; set; }
    }
}
