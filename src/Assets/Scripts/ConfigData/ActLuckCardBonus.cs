using UnityEngine;
using ConfigSystem;
/// <summary>
/// 月卡周卡奖励-幸运奖励
/// </summary>
public class act_luck_card_bonus
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 需要充值数量
	/// </summary>
	public int num { get; set;}
	/// <summary>
	/// 奖励
	/// </summary>
	public string res { get; set;}
	
	
}
