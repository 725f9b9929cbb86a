using UnityEngine;
using ConfigSystem;

public class equip_exchange_refresh
{
	/// <summary>
	/// 刷新序号
	/// </summary>
	public int num { get; set;}
	/// <summary>
	/// 消耗黄金
	/// </summary>
	public string gold { get; set;}
	
	
}
