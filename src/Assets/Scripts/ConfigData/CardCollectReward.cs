using UnityEngine;
using ConfigSystem;
/// <summary>
/// 卡牌收藏-奖励
/// </summary>
public class card_collect_reward
{
	/// <summary>
	/// 任务id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 天
	/// </summary>
	public int day { get; set;}
	/// <summary>
	/// 类型 0 直接奖励物品 1 选择领取物品
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 奖励
	/// </summary>
	public string res { get; set;}
	/// <summary>
	/// 点击查看
	/// </summary>
	public string desc { get; set;}
	
	
}
