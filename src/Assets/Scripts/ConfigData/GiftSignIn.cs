using UnityEngine;
using ConfigSystem;
/// <summary>
/// 签到奖励
/// </summary>
public class gift_sign_in
{
	/// <summary>
	/// 天数
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 签到次数
	/// </summary>
	public int count { get; set;}
	/// <summary>
	/// 轮次
	/// </summary>
	public int round { get; set;}
	/// <summary>
	/// 基础奖励
	/// </summary>
	public string base_res { get; set;}
	/// <summary>
	/// 额外奖励
	/// </summary>
	public string extra_res { get; set;}
	
	
}
