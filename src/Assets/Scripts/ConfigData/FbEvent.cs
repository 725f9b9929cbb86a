using UnityEngine;
using ConfigSystem;
/// <summary>
/// 末日副本事件
/// </summary>
public class fb_event
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 怪物ID(随机一个)
	/// </summary>
	public int monster_id { get; set;}
	/// <summary>
	/// 事件类型
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 对应地图
	/// </summary>
	public int chapter { get; set;}
	/// <summary>
	/// 给予的资源
	/// </summary>
	public string give_res { get; set;}
	/// <summary>
	/// 获得属性增强值
	/// </summary>
	public string effect_value { get; set;}
	/// <summary>
	/// 对话框界面右上方Icon
	/// </summary>
	public string icon { get; set;}
	/// <summary>
	/// 左边怪物
	/// </summary>
	public string model_left { get; set;}
	/// <summary>
	/// 需求的模型
	/// </summary>
	public string model { get; set;}
	/// <summary>
	/// 事件描述
	/// </summary>
	public string event_des { get; set;}
	/// <summary>
	/// 怪物渲染战力
	/// </summary>
	public int cpi { get; set;}
	
	
}
