using UnityEngine;
using ConfigSystem;
/// <summary>
/// 月卡周卡奖励类
/// </summary>
public class act_week_card_bonus
{
	/// <summary>
	/// ID
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 类型
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 奖励
	/// </summary>
	public string reward { get; set;}
	/// <summary>
	/// 文本
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 跳转菜单
	/// </summary>
	public string guide_menu { get; set;}
	
	
}
