using UnityEngine;
using ConfigSystem;

public class equip_index
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 武器类型id
	/// </summary>
	public int weapon_type { get; set;}
	/// <summary>
	/// 穿戴位置
	/// </summary>
	public string equip_type { get; set;}
	
}
