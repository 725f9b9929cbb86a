using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄收藏，抽卡概率表
/// </summary>
public class hero_collect_count
{
	/// <summary>
	/// 抽卡次数
	/// </summary>
	public int req_num { get; set;}
	/// <summary>
	/// 白色稀有度
	/// </summary>
	public int rate_1 { get; set;}
	/// <summary>
	/// 绿色稀有度
	/// </summary>
	public int rate_2 { get; set;}
	/// <summary>
	/// 蓝色稀有度
	/// </summary>
	public int rate_3 { get; set;}
	/// <summary>
	/// 紫色稀有度
	/// </summary>
	public int rate_4 { get; set;}
	/// <summary>
	/// 橙色稀有度
	/// </summary>
	public int rate_5 { get; set;}
	/// <summary>
	/// 红色稀有度
	/// </summary>
	public int rate_6 { get; set;}
	/// <summary>
	/// 金色稀有度
	/// </summary>
	public int rate_7 { get; set;}
	/// <summary>
	/// 彩金稀有度
	/// </summary>
	public int rate_8 { get; set;}
	
	
}
