using UnityEngine;
using ConfigSystem;
/// <summary>
/// 玩法引导表
/// </summary>
public class act_guide
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 关联点位id
	/// </summary>
	public int key { get; set;}
	/// <summary>
	/// 类别
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 推荐玩法
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 推荐程度
	/// </summary>
	public int star_num { get; set;}
	/// <summary>
	/// 图标名
	/// </summary>
	public string icon { get; set;}
	/// <summary>
	/// 简单描述 
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 跳转菜单 n&&c
	/// </summary>
	public string guide_menu { get; set;}
	/// <summary>
	/// 开放等级
	/// </summary>
	public int open_level { get; set;}
	/// <summary>
	/// 图片素材
	/// </summary>
	public string res { get; set;}
	/// <summary>
	/// 所需显示的活动id num
	/// </summary>
	public int req_show_num { get; set;}
	/// <summary>
	/// 所需任务成就id
	/// </summary>
	public string req { get; set;}
	/// <summary>
	/// """完成次数，已完成显示"""
	/// </summary>
	public int limit { get; set;}
	
	
}
