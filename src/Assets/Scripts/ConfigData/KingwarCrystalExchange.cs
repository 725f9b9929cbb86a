using UnityEngine;
using ConfigSystem;
/// <summary>
/// 王位之战水晶兑换表
/// </summary>
public class kingwar_crystal_exchange
{
	/// <summary>
	/// 对应兑换的id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 兑换的结果
	/// </summary>
	public string res { get; set;}
	/// <summary>
	/// 兑换的需求
	/// </summary>
	public string req { get; set;}
	
	
}
