using UnityEngine;
using ConfigSystem;
/// <summary>
/// 七日活动
/// </summary>
public class act_seven_new
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 开启日期
	/// </summary>
	public int open_day { get; set;}
	/// <summary>
	/// 类型
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 成就id
	/// </summary>
	public int achievement_id { get; set;}
	/// <summary>
	/// 进阶奖励或直购的奖励
	/// </summary>
	public string reward { get; set;}
	/// <summary>
	/// 物品
	/// </summary>
	public string goods { get; set;}
	/// <summary>
	/// 价格
	/// </summary>
	public int sale_price { get; set;}
	/// <summary>
	/// 原价
	/// </summary>
	public int original_price { get; set;}
	/// <summary>
	/// 活动名
	/// </summary>
	public string title { get; set;}
	/// <summary>
	/// 活动菜单
	/// </summary>
	public string menu { get; set;}
	
	
}
