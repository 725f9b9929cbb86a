using UnityEngine;
using ConfigSystem;
/// <summary>
/// 合体技能表
/// </summary>
public class combine_skill_info
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 技能名称
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 评价
	/// </summary>
	public int appraise { get; set;}
	/// <summary>
	/// 技能对应的战力提升比例
	/// </summary>
	public string effect_rate { get; set;}
	/// <summary>
	/// 技能对应的英雄数值增加 hp|atk
	/// </summary>
	public string effect_value { get; set;}
	/// <summary>
	/// 技能对应的英雄列表
	/// </summary>
	public string hero_list { get; set;}
	/// <summary>
	/// 技能激活需求英雄数量
	/// </summary>
	public int req_num { get; set;}
	
	
}
