using UnityEngine;
using ConfigSystem;
/// <summary>
/// 活动日历
/// </summary>
public class act_active_day
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 行
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 活动名
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 描述
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 奖励展示icon
	/// </summary>
	public string reward_icon { get; set;}
	/// <summary>
	/// 开启等级
	/// </summary>
	public int open_level { get; set;}
	/// <summary>
	/// 时间描述
	/// </summary>
	public string time_desc { get; set;}
	/// <summary>
	/// 活动icon
	/// </summary>
	public string icon { get; set;}
	/// <summary>
	/// 活动菜单
	/// </summary>
	public string menu { get; set;}
	
	
}
