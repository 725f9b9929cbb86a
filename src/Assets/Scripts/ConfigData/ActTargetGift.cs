using UnityEngine;
using ConfigSystem;
/// <summary>
/// 精彩活动-主要任务
/// </summary>
public class act_target_gift
{
	/// <summary>
	/// 任务ID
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
	/// 活动成就
	/// </summary>
	public int achievement_id { get; set;}
	/// <summary>
	/// 前置任务，0-没有
	/// </summary>
	public int pre_quest_id { get; set;}
	/// <summary>
	/// 资源地址
	/// </summary>
	public string res { get; set;}
	/// <summary>
	/// 跳转菜单
	/// </summary>
	public string guide_menu { get; set;}
	
	
}
