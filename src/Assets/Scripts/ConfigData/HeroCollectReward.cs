using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄收藏，奖励表
/// </summary>
public class hero_collect_reward
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 章节id
	/// </summary>
	public int chapter { get; set;}
	/// <summary>
	/// 次数
	/// </summary>
	public int num { get; set;}
	/// <summary>
	/// 奖励
	/// </summary>
	public string res { get; set;}
	
	
}
