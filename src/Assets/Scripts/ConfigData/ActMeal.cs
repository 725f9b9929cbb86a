using UnityEngine;
using ConfigSystem;
/// <summary>
/// 套餐
/// </summary>
public class act_meal
{
	/// <summary>
	/// ID
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 开始日期
	/// </summary>
	public int start_day { get; set;}
	/// <summary>
	/// 结束日期
	/// </summary>
	public int end_day { get; set;}
	/// <summary>
	/// 开启时间
	/// </summary>
	public string res { get; set;}
	/// <summary>
	/// 1为4选1 2为4选2 3为礼包
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 时间
	/// </summary>
	public string time { get; set;}
	
	
}
