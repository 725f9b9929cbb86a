using UnityEngine;
using ConfigSystem;
/// <summary>
/// 签到礼包
/// </summary>
public class act_seven_day
{
	/// <summary>
	/// 天数
	/// </summary>
	public int day { get; set;}
	/// <summary>
	/// 1日签到资源
	/// </summary>
	public string res { get; set;}
	
	
}
