using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄上限
/// </summary>
public class hero_num
{
	/// <summary>
	/// 玩家等级
	/// </summary>
	public int level { get; set;}
	/// <summary>
	/// 英雄上限
	/// </summary>
	public int num { get; set;}
	
	
}
