using UnityEngine;
using ConfigSystem;
/// <summary>
/// 探索消耗表
/// </summary>
public class fb_search
{
	/// <summary>
	/// 次数
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 消耗的魔晶
	/// </summary>
	public string gold { get; set;}
	
	
}
