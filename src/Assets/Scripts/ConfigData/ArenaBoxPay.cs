using UnityEngine;
using ConfigSystem;
/// <summary>
/// 竞技场宝箱购买次数费用
/// </summary>
public class arena_box_pay
{
	/// <summary>
	/// 次数
	/// </summary>
	public int num { get; set;}
	/// <summary>
	/// 需求
	/// </summary>
	public string req { get; set;}
	
	
}
