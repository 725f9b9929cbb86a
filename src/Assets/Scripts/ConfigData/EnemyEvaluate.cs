using UnityEngine;
using ConfigSystem;
/// <summary>
/// 对战评价
/// </summary>
public class enemy_evaluate
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 描述
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 对战ipcCP/自身CP--min
	/// </summary>
	public int cpi_rate_min { get; set;}
	/// <summary>
	/// 对战ipcCP/自身CP--max
	/// </summary>
	public int cpi_rate_max { get; set;}
	
	
}
