using UnityEngine;
using ConfigSystem;
/// <summary>
/// 竞技场排名奖励数据
/// </summary>
public class arena_rank_reward
{
	/// <summary>
	/// 编号
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 竞技场排位
	/// </summary>
	public int arena_rank { get; set;}
	/// <summary>
	/// 排位区间起始值
	/// </summary>
	public int start_rank { get; set;}
	/// <summary>
	/// 排位区间结束
	/// </summary>
	public int end_rank { get; set;}
	/// <summary>
	/// 排位对应的奖励
	/// </summary>
	public string res { get; set;}
	
	
}
