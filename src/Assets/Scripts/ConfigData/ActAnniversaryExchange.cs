using UnityEngine;
using ConfigSystem;
/// <summary>
/// 周年活动-兑换
/// </summary>
public class act_anniversary_exchange
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 消耗
	/// </summary>
	public string cost { get; set;}
	/// <summary>
	/// 兑换获得物品
	/// </summary>
	public string reward { get; set;}
	/// <summary>
	/// 限制
	/// </summary>
	public int limit { get; set;}
	/// <summary>
	/// 描述
	/// </summary>
	public string desc { get; set;}
	
	
}
