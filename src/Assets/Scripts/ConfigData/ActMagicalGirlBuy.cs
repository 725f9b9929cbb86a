using UnityEngine;
using ConfigSystem;
/// <summary>
/// 魔法少女购买物品
/// </summary>
public class act_magical_girl_buy
{
	/// <summary>
	/// 物品
	/// </summary>
	public int num { get; set;}
	/// <summary>
	/// 首次购买价格
	/// </summary>
	public string req_1 { get; set;}
	/// <summary>
	/// 第二次购买价格
	/// </summary>
	public string req_2 { get; set;}
	/// <summary>
	/// 第三次购买价格
	/// </summary>
	public string req_3 { get; set;}
	
	
}
