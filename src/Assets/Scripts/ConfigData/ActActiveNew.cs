using UnityEngine;
using ConfigSystem;
/// <summary>
/// 新精彩活动-宝箱
/// </summary>
public class act_active_new
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 任务id
	/// </summary>
	public string achievement_id { get; set;}
	/// <summary>
	/// 所需活跃点
	/// </summary>
	public int active_point { get; set;}
	/// <summary>
	/// 奖励
	/// </summary>
	public string reward { get; set;}
	/// <summary>
	/// 图标
	/// </summary>
	public string icon { get; set;}
	/// <summary>
	/// 菜单
	/// </summary>
	public string menu { get; set;}
	
	
}
