using System.Collections.Generic;

/// <summary>
/// 商城: 限购商品已买的次数
/// </summary>
public class MallData : BaseData {
    /// <summary>
    /// 商品 id 对应的已买次数
    /// </summary>
    public Dictionary<string, int> buy { get; set; }

    public int getBuyCount(int id) {
        int count;
        return buy != null && buy.TryGetValue(id.ToString(), out count) ? count : 0;
    }
}
