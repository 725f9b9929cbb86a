using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄收藏，收藏信息表
/// </summary>
public class hero_collect_info
{
	/// <summary>
	/// 收藏物的id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 收藏物的名字
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 收藏物的图标
	/// </summary>
	public int icon { get; set;}
	/// <summary>
	/// 收藏物归属章节
	/// </summary>
	public int chapter { get; set;}
	/// <summary>
	/// 收藏物的评价
	/// </summary>
	public int appraise { get; set;}
	/// <summary>
	/// 解锁需要的数量
	/// </summary>
	public int req_num { get; set;}
	/// <summary>
	/// 解锁需要的物品
	/// </summary>
	public string req_item { get; set;}
	/// <summary>
	/// 解锁后有永久的效果
	/// </summary>
	public string effect_value { get; set;}
	/// <summary>
	/// 描述
	/// </summary>
	public string desc { get; set;}
	
	
}
