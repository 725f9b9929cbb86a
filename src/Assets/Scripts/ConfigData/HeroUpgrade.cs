using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄晋升表
/// </summary>
public class hero_upgrade
{
	/// <summary>
	/// 觉醒编号
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 英雄评价
	/// </summary>
	public int hero_appraise { get; set;}
	/// <summary>
	/// 觉醒等级
	/// </summary>
	public int level { get; set;}
	/// <summary>
	/// 技能加成倍数
	/// </summary>
	public int skill_level { get; set;}
	/// <summary>
	/// 属性加成
	/// </summary>
	public string effect { get; set;}
	/// <summary>
	/// 通用卡片需求数量
	/// </summary>
	public int card_num { get; set;}
	/// <summary>
	/// 本英雄的卡片需求数量
	/// </summary>
	public int card_num_special { get; set;}
	/// <summary>
	/// 本武器类型的英雄等级上限提升
	/// </summary>
	public int level_cap { get; set;}
	/// <summary>
	/// 额外需求英雄等级|数量
	/// </summary>
	public string extra_req { get; set;}
	/// <summary>
	/// 星等加成
	/// </summary>
	public int effect_rate { get; set;}
	
	
}
