using UnityEngine;
using ConfigSystem;

public class fb_chapter
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 章节类型
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 名称
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 是否为boss战
	/// </summary>
	public int boss { get; set;}
	/// <summary>
	/// 事件池
	/// </summary>
	public string events { get; set;}
	/// <summary>
	/// 关卡等级
	/// </summary>
	public int level { get; set;}
	/// <summary>
	/// 层数
	/// </summary>
	public int floor { get; set;}
	/// <summary>
	/// 探索物品
	/// </summary>
	public string search_reward { get; set;}
	/// <summary>
	/// 地图
	/// </summary>
	public string map { get; set;}

	
}
