using UnityEngine;
using ConfigSystem;
/// <summary>
/// 推进物品消耗表
/// </summary>
public class dungeon_play
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 消耗
	/// </summary>
	public string cost { get; set;}
	
	
}
