using UnityEngine;
using ConfigSystem;
/// <summary>
/// 友情点碎片兑换
/// </summary>
public class friendship_exchange
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 碎片
	/// </summary>
	public string target { get; set;}
	/// <summary>
	/// 交换所需要的数量
	/// </summary>
	public string source { get; set;}
	
	
}
