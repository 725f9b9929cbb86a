using UnityEngine;
using ConfigSystem;
/// <summary>
/// 精彩活动表
/// </summary>
public class act_active
{
	/// <summary>
	/// 活动标识id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 显示ID
	/// </summary>
	public int show_id { get; set;}
	/// <summary>
	/// 活动标题
	/// </summary>
	public string title { get; set;}
	/// <summary>
	/// 活动菜单
	/// </summary>
	public string menu { get; set;}
	/// <summary>
	/// 开放等级
	/// </summary>
	public int level_limit { get; set;}
	/// <summary>
	/// 活动成就
	/// </summary>
	public int achievement_id { get; set;}
	/// <summary>
	/// 前置任务，0-没有
	/// </summary>
	public int pre_quest_id { get; set;}
	/// <summary>
	/// 图片资源
	/// </summary>
	public string res { get; set;}
	/// <summary>
	/// 获得活跃点
	/// </summary>
	public int active_point { get; set;}
	/// <summary>
	/// 活动图标
	/// </summary>
	public string icon { get; set;}
	
	
}
