using UnityEngine;
using ConfigSystem;
/// <summary>
/// 竞技场基础数据
/// </summary>
public class arena_info
{
	/// <summary>
	/// ID
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 竞技场名称
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 战力区间上限
	/// </summary>
	public int cpi_limit { get; set;}
	/// <summary>
	/// 竞技次数上限
	/// </summary>
	public int num_limit { get; set;}
	/// <summary>
	/// 宝箱奖励
	/// </summary>
	public string box_reward { get; set;}
	/// <summary>
	/// 战斗胜利奖励
	/// </summary>
	public string win_reward { get; set;}
	/// <summary>
	/// 战斗失败奖励
	/// </summary>
	public string lose_reward { get; set;}
	
	
}
