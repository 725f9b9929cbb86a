using UnityEngine;
using ConfigSystem;
/// <summary>
/// 等级礼包
/// </summary>
public class act_level_gift
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 等级
	/// </summary>
	public int level { get; set;}
	/// <summary>
	/// 奖励
	/// </summary>
	public string reward { get; set;}
	/// <summary>
	/// 额外赠送
	/// </summary>
	public int gold_num { get; set;}
	/// <summary>
	/// 礼包名称
	/// </summary>
	public string name { get; set;}
	
	
}
