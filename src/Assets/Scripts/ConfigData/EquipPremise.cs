using UnityEngine;
using ConfigSystem;
/// <summary>
/// 装备合成所需条件表
/// </summary>
public class equip_premise
{
	/// <summary>
	/// id
	/// </summary>
	public int equip_level { get; set;}
	/// <summary>
	/// 五星装备部位
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 套装四条附加属性
	/// </summary>
	public string main_id { get; set;}
	/// <summary>
	/// 本套装合成一个自由选择副武器
	/// </summary>
	public string des { get; set;}
	
	
}
