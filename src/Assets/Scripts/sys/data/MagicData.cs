using System.Collections;
using LitJson;

/// <summary>
/// 宝物阵法: 已开到第几个阵法, 已镶嵌的宝物, 开启前后的战力
/// </summary>
public class MagicData : BaseData
{
    public int id { get; set; }
    public int oldcpi { get; set; }
    public int newcpi { get; set; }

    /// <summary>
    /// 服务器的已镶嵌宝物: 位置 -> 宝物 id
    /// </summary>
    public JsonData list { get; set; }

    public Hashtable openList = new Hashtable();

    public void init()
    {
        openList = new Hashtable();
        if (list != null && list.IsObject)
        {
            foreach (string key in list.Keys)
            {
                openList[key] = list[key].ToString();
            }
        }
    }

    /// <summary>
    /// 已镶嵌该宝物时返回它的 id, 否则为空
    /// </summary>
    public string getHas(string sysid)
    {
        return openList.ContainsValue(sysid) ? sysid : string.Empty;
    }
}
