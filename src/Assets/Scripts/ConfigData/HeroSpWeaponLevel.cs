using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄专武升级表
/// </summary>
public class hero_sp_weapon_level
{
	/// <summary>
	/// 等级
	/// </summary>
	public int level { get; set;}
	/// <summary>
	/// 当前等级战力加成
	/// </summary>
	public int effect_rate { get; set;}
	/// <summary>
	/// 消耗魂玉觉醒等级
	/// </summary>
	public int awake_level { get; set;}
	/// <summary>
	/// 橙魂玉材料数
	/// </summary>
	public int num_5 { get; set;}
	/// <summary>
	/// 红魂玉材料数
	/// </summary>
	public int num_6 { get; set;}
	/// <summary>
	/// 金魂玉材料数
	/// </summary>
	public int num_7 { get; set;}
	/// <summary>
	/// 彩魂玉材料数
	/// </summary>
	public int num_8 { get; set;}
	/// <summary>
	/// 金币
	/// </summary>
	public int coin_num_5 { get; set;}
	/// <summary>
	/// 金币
	/// </summary>
	public int coin_num_6 { get; set;}
	/// <summary>
	/// 金币
	/// </summary>
	public int coin_num_7 { get; set;}
	/// <summary>
	/// 金币
	/// </summary>
	public int coin_num_8 { get; set;}
	
	
}
