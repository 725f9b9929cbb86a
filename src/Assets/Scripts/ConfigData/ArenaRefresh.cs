using UnityEngine;
using ConfigSystem;
/// <summary>
/// 竞技场刷新寻找对手
/// </summary>
public class arena_refresh
{
	/// <summary>
	/// 寻找对手区间起始
	/// </summary>
	public int start_rank { get; set;}
	/// <summary>
	/// 寻找对手区间结束
	/// </summary>
	public int end_rank { get; set;}
	/// <summary>
	/// 区间跨度
	/// </summary>
	public int pace { get; set;}
	
	
}
