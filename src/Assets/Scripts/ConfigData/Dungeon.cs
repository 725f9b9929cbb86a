using UnityEngine;
using ConfigSystem;
/// <summary>
/// 阵地表
/// </summary>
public class dungeon
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 阵地名称
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 无事件概率
	/// </summary>
	public int site_null { get; set;}
	/// <summary>
	/// 怪兽数量1
	/// </summary>
	public int stone_num_1 { get; set;}
	/// <summary>
	/// 怪兽数量2
	/// </summary>
	public int stone_num_2 { get; set;}
	/// <summary>
	/// 怪兽数量3
	/// </summary>
	public int stone_num_3 { get; set;}
	/// <summary>
	/// 奇遇概率
	/// </summary>
	public int site_event { get; set;}
	/// <summary>
	/// 怪兽品阶1
	/// </summary>
	public string stone_res_1 { get; set;}
	/// <summary>
	/// 怪兽品阶2
	/// </summary>
	public string stone_res_2 { get; set;}
	/// <summary>
	/// 怪兽品阶3
	/// </summary>
	public string stone_res_3 { get; set;}
	/// <summary>
	/// 精英或首领
	/// </summary>
	public int boss { get; set;}
	/// <summary>
	/// 阻碍事件池
	/// </summary>
	public string roadblock { get; set;}
	/// <summary>
	/// 事件池（地块上的事件）
	/// </summary>
	public string events { get; set;}
	/// <summary>
	/// 骰子类型
	/// </summary>
	public string dice { get; set;}
	/// <summary>
	/// 战斗背景
	/// </summary>
	public string battle_bg { get; set;}
	/// <summary>
	/// balance表中的dungeonBG
	/// </summary>
	public int background { get; set;}
	
	
}
