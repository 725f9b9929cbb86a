using UnityEngine;
using ConfigSystem;
/// <summary>
/// 触发表
/// </summary>
public class guide_trigger
{
	/// <summary>
	/// 关键字
	/// </summary>
	public string key { get; set;}
	/// <summary>
	/// 引导id
	/// </summary>
	public int guide_id { get; set;}
	
	
}
