using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄觉醒信息表
/// </summary>
public class hero_awake
{
	/// <summary>
	/// 觉醒编号
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 评价
	/// </summary>
	public int appraise { get; set;}
	/// <summary>
	/// 类型
	/// </summary>
	public int weapon_type { get; set;}
	/// <summary>
	/// 升星级数
	/// </summary>
	public int star_level { get; set;}
	/// <summary>
	/// 升阶次数
	/// </summary>
	public int star_step { get; set;}
	/// <summary>
	/// 觉醒开启一技能
	/// </summary>
	public int open_skill { get; set;}
	/// <summary>
	/// 是否需要升级
	/// </summary>
	public int is_level_up { get; set;}
	/// <summary>
	/// 升级需要多少次
	/// </summary>
	public int is_level_num { get; set;}
	/// <summary>
	/// 石头(BC)
	/// </summary>
	public string stone_1 { get; set;}
	/// <summary>
	/// 石头(AS)
	/// </summary>
	public string stone_2 { get; set;}
	/// <summary>
	/// 石头(SS)
	/// </summary>
	public string stone_3 { get; set;}
	/// <summary>
	/// 石头(SSS)
	/// </summary>
	public string stone_4 { get; set;}
	/// <summary>
	/// 石头(UR)
	/// </summary>
	public string stone_5 { get; set;}
	/// <summary>
	/// 下一技能id
	/// </summary>
	public int next_skill { get; set;}
	
	
}
