using UnityEngine;
using ConfigSystem;
/// <summary>
/// 觉醒评价需求表
/// </summary>
public class hero_awake_appraise
{
	/// <summary>
	/// 当前英雄评价
	/// </summary>
	public int appraise { get; set;}
	/// <summary>
	/// 觉醒需求
	/// </summary>
	public string req { get; set;}
	
	
}
