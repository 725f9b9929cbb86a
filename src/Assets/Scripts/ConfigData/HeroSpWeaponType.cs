using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄专武类型
/// </summary>
public class hero_sp_weapon_type
{
	/// <summary>
	/// 武器类型
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 武器名称
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// "属性种类-武器描述 (攻击类|生命值|命中)"
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 效果1
	/// </summary>
	public string effect_1 { get; set;}
	/// <summary>
	/// 效果2
	/// </summary>
	public string effect_2 { get; set;}
	/// <summary>
	/// 效果3
	/// </summary>
	public string effect_3 { get; set;}
	/// <summary>
	/// 效果4
	/// </summary>
	public string effect_4 { get; set;}
	/// <summary>
	/// 效果5
	/// </summary>
	public string effect_5 { get; set;}
	/// <summary>
	/// 效果6
	/// </summary>
	public string effect_6 { get; set;}
	/// <summary>
	/// 效果7
	/// </summary>
	public string effect_7 { get; set;}
	/// <summary>
	/// 效果8
	/// </summary>
	public string effect_8 { get; set;}
	/// <summary>
	/// 效果9
	/// </summary>
	public string effect_9 { get; set;}
	/// <summary>
	/// 效果10
	/// </summary>
	public string effect_10 { get; set;}
	/// <summary>
	/// 效果11
	/// </summary>
	public string effect_11 { get; set;}
	/// <summary>
	/// 效果12
	/// </summary>
	public string effect_12 { get; set;}
	/// <summary>
	/// 效果13
	/// </summary>
	public string effect_13 { get; set;}
	/// <summary>
	/// 效果14
	/// </summary>
	public string effect_14 { get; set;}
	/// <summary>
	/// 效果15
	/// </summary>
	public string effect_15 { get; set;}
	/// <summary>
	/// 需求格式1
	/// </summary>
	public string req_1 { get; set;}
	/// <summary>
	/// 需求格式2
	/// </summary>
	public string req_2 { get; set;}
	/// <summary>
	/// 需求格式3
	/// </summary>
	public string req_3 { get; set;}
	/// <summary>
	/// 需求格式4
	/// </summary>
	public string req_4 { get; set;}
	/// <summary>
	/// 需求格式5
	/// </summary>
	public string req_5 { get; set;}
	/// <summary>
	/// 需求格式6
	/// </summary>
	public string req_6 { get; set;}
	/// <summary>
	/// 需求格式7
	/// </summary>
	public string req_7 { get; set;}
	/// <summary>
	/// 需求格式8
	/// </summary>
	public string req_8 { get; set;}
	/// <summary>
	/// 需求格式9
	/// </summary>
	public string req_9 { get; set;}
	/// <summary>
	/// 需求格式10
	/// </summary>
	public string req_10 { get; set;}
	/// <summary>
	/// 需求格式11
	/// </summary>
	public string req_11 { get; set;}
	/// <summary>
	/// 需求格式12
	/// </summary>
	public string req_12 { get; set;}
	/// <summary>
	/// 需求格式13
	/// </summary>
	public string req_13 { get; set;}
	/// <summary>
	/// 需求格式14
	/// </summary>
	public string req_14 { get; set;}
	/// <summary>
	/// 需求格式15
	/// </summary>
	public string req_15 { get; set;}
	
	
}
