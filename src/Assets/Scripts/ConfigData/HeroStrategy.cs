using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄攻略
/// </summary>
public class hero_strategy
{
	/// <summary>
	/// 攻略标题ID
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 攻略标题名
	/// </summary>
	public string title { get; set;}
	/// <summary>
	/// 关联问题ID
	/// </summary>
	public string question_id { get; set;}
	
	
}
