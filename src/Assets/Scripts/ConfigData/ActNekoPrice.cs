using UnityEngine;
using ConfigSystem;
/// <summary>
/// NEKO商店表
/// </summary>
public class act_neko_price
{
	/// <summary>
	/// 等级
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 价格（10连抽打对折）
	/// </summary>
	public string price { get; set;}
	
	
}
