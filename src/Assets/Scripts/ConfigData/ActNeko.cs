using UnityEngine;
using ConfigSystem;
/// <summary>
/// NEKO招宝，等级经验表
/// </summary>
public class act_neko
{
	/// <summary>
	/// 等级
	/// </summary>
	public int level { get; set;}
	/// <summary>
	/// 经验
	/// </summary>
	public int exp { get; set;}
	/// <summary>
	/// 获得代币
	/// </summary>
	public string coin { get; set;}
	/// <summary>
	/// 升级奖励
	/// </summary>
	public string level_up_reward { get; set;}
	
	
}
