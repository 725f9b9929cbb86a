using UnityEngine;
using ConfigSystem;
/// <summary>
/// 充值类商城表
/// </summary>
public class deposit
{
	/// <summary>
	/// 档次
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 类型
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// "获得魔晶数"
	/// </summary>
	public string gold { get; set;}
	/// <summary>
	/// 额外赠送魔晶
	/// </summary>
	public string gold_ex { get; set;}
	/// <summary>
	/// 货币（单位分）
	/// </summary>
	public int rmb { get; set;}
	/// <summary>
	/// "可购买套数（-1为无限）"
	/// </summary>
	public int buy_max { get; set;}
	/// <summary>
	/// "图标（-1为无）"
	/// </summary>
	public int icon { get; set;}
	/// <summary>
	/// 排列序号
	/// </summary>
	public int rank { get; set;}
	/// <summary>
	/// 充值界面介绍
	/// </summary>
	public string des { get; set;}
	/// <summary>
	/// 魔晶名称
	/// </summary>
	public string name { get; set;}
	
	
}
