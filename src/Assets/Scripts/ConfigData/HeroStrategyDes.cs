using UnityEngine;
using ConfigSystem;
/// <summary>
/// 攻略问题描述
/// </summary>
public class hero_strategy_des
{
	/// <summary>
	/// 问题ID
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 攻略问题
	/// </summary>
	public string question { get; set;}
	/// <summary>
	/// 问题描述
	/// </summary>
	public string answer { get; set;}
	
	
}
