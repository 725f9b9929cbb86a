using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄专武加成
/// </summary>
public class hero_level_bonus
{
	/// <summary>
	/// 英雄专武等级加成ID
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 只能作用于X英雄等级
	/// </summary>
	public int level_req { get; set;}
	/// <summary>
	/// 同时拥有X个本武器类型
	/// </summary>
	public int num_req { get; set;}
	/// <summary>
	/// X对应的加成比例值
	/// </summary>
	public int bonus_rate { get; set;}
	
	
}
