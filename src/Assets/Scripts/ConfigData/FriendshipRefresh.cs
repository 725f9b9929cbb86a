using UnityEngine;
using ConfigSystem;
/// <summary>
/// 友情点伙伴更新
/// </summary>
public class friendship_refresh
{
	/// <summary>
	/// 更新次数
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 刷新价格
	/// </summary>
	public string cost { get; set;}
	
	
}
