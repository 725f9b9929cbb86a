using UnityEngine;
using ConfigSystem;
/// <summary>
/// 地精商店-物品刷新价格
/// </summary>
public class act_goblin_shop_refresh
{
	/// <summary>
	/// 当前刷新次数
	/// </summary>
	public int num { get; set;}
	/// <summary>
	/// 所需黄金
	/// </summary>
	public string req { get; set;}
	
	
}
