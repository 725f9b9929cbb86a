using UnityEngine;
using ConfigSystem;
/// <summary>
/// 返利配置表
/// </summary>
public class close_beta_reward
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 充值上限
	/// </summary>
	public int price_max { get; set;}
	/// <summary>
	/// 返回比例（百分之）
	/// </summary>
	public int back_percent { get; set;}
	/// <summary>
	/// 返利上限
	/// </summary>
	public int reward_max { get; set;}
	
	
}
