using UnityEngine;
using ConfigSystem;
/// <summary>
/// VIP等极礼包
/// </summary>
public class act_vip_reward
{
	/// <summary>
	/// VIP等级
	/// </summary>
	public int vip_level { get; set;}
	/// <summary>
	/// 图标图片
	/// </summary>
	public string res { get; set;}
	
	
}
