using UnityEngine;
using ConfigSystem;
/// <summary>
/// 周年活动
/// </summary>
public class act_anniversary_day
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 显示天
	/// </summary>
	public int show_day { get; set;}
	/// <summary>
	/// 达到等级解锁
	/// </summary>
	public int level_limit { get; set;}
	/// <summary>
	/// 活动菜单
	/// </summary>
	public string menu { get; set;}
	/// <summary>
	/// 活动标题
	/// </summary>
	public string title { get; set;}
	/// <summary>
	/// 活动成就
	/// </summary>
	public string achievement_id { get; set;}
	/// <summary>
	/// 背景资源
	/// </summary>
	public string res { get; set;}
	/// <summary>
	/// 活动图标
	/// </summary>
	public string icon { get; set;}
	
	
}
