using UnityEngine;
using ConfigSystem;
/// <summary>
/// 月卡
/// </summary>
public class act_month_card
{
	/// <summary>
	/// 档次
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 价格
	/// </summary>
	public int price { get; set;}
	/// <summary>
	/// "立即获得奖励，json格式"
	/// </summary>
	public string res_now { get; set;}
	/// <summary>
	/// 每日奖励，json格式
	/// </summary>
	public string res_everyday { get; set;}
	/// <summary>
	/// 购买免费天数
	/// </summary>
	public int day { get; set;}
	
}
