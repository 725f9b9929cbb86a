using UnityEngine;
using ConfigSystem;
/// <summary>
/// 增益或减益类型
/// </summary>
public class buff_type
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// name
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 生效目标
	/// </summary>
	public int target { get; set;}
	/// <summary>
	/// 描述
	/// </summary>
	public string desc { get; set;}
	
	
}
