using UnityEngine;
using ConfigSystem;
/// <summary>
/// 泡泡活动
/// </summary>
public class act_bubble_up
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 点击关联菜单
	/// </summary>
	public string guide_menu { get; set;}
	/// <summary>
	/// 运营活动时间
	/// </summary>
	public string time { get; set;}
	/// <summary>
	/// 图片渲染后面文字内容
	/// </summary>
	public string des { get; set;}
	/// <summary>
	/// 等级条件
	/// </summary>
	public int level { get; set;}
	/// <summary>
	/// 运营活动时间-中文文字
	/// </summary>
	public string week { get; set;}
	
	
}
