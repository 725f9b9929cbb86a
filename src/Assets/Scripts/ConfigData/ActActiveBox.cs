using UnityEngine;
using ConfigSystem;
/// <summary>
/// 精彩活动-领取宝箱
/// </summary>
public class act_active_box
{
	/// <summary>
	/// ID
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 活跃点需求
	/// </summary>
	public int active_point { get; set;}
	/// <summary>
	/// 宝箱奖励
	/// </summary>
	public string reward { get; set;}
	
	
}
