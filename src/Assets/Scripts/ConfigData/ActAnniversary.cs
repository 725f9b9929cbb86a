using UnityEngine;
using ConfigSystem;
/// <summary>
/// 周年基础配置表
/// </summary>
public class act_anniversary
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 开始时间
	/// </summary>
	public int open_time { get; set;}
	/// <summary>
	/// 结束时间
	/// </summary>
	public int over_time { get; set;}
	/// <summary>
	/// 彻底关闭时间
	/// </summary>
	public int close_time { get; set;}
	/// <summary>
	/// 描述
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 开始时间描述
	/// </summary>
	public string display_open_time { get; set;}
	/// <summary>
	/// 结束时间描述
	/// </summary>
	public string display_over_time { get; set;}
	/// <summary>
	/// 彻底关闭时间描述
	/// </summary>
	public string display_close_time { get; set;}
	
	
}
