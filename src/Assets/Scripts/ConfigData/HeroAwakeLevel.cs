using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄升级表
/// </summary>
public class hero_awake_level
{
	/// <summary>
	/// Id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 等级
	/// </summary>
	public int appraise { get; set;}
	/// <summary>
	/// 武器类型
	/// </summary>
	public int weapon_type { get; set;}
	/// <summary>
	/// 每升一级增长次数
	/// </summary>
	public int level_up_num { get; set;}
	/// <summary>
	/// 强化石BC
	/// </summary>
	public string stone_1 { get; set;}
	/// <summary>
	/// 强化石AS
	/// </summary>
	public string stone_2 { get; set;}
	/// <summary>
	/// 强化石SS
	/// </summary>
	public string stone_3 { get; set;}
	/// <summary>
	/// 强化石SSS
	/// </summary>
	public string stone_4 { get; set;}
	/// <summary>
	/// 强化石UR
	/// </summary>
	public string stone_5 { get; set;}
	
	
}
