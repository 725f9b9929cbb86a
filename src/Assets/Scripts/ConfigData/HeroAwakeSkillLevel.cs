using UnityEngine;
using ConfigSystem;

public class hero_awake_skill_level
{
	/// <summary>
	/// 觉醒等级
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 技能增加倍数
	/// </summary>
	public int multi { get; set;}
	
}
