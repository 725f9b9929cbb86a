using UnityEngine;
using ConfigSystem;
/// <summary>
/// 地精商店
/// </summary>
public class act_goblin_shop
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 商品
	/// </summary>
	public string res { get; set;}
	/// <summary>
	/// 商品描述
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 购买所需黄金
	/// </summary>
	public string req { get; set;}
	/// <summary>
	/// 排序
	/// </summary>
	public int index { get; set;}
	/// <summary>
	/// 权重
	/// </summary>
	public int weight { get; set;}
	/// <summary>
	/// 推荐角标
	/// </summary>
	public int is_recommend { get; set;}
	/// <summary>
	/// 折扣
	/// </summary>
	public int discount { get; set;}
	/// <summary>
	/// 周开始日
	/// </summary>
	public int start_day { get; set;}
	/// <summary>
	/// 周结束日
	/// </summary>
	public int end_day { get; set;}
	
	
}
