using UnityEngine;
using ConfigSystem;
/// <summary>
/// 卡牌收藏-频道
/// </summary>
public class card_collect_channel
{
	/// <summary>
	/// 频道
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 频道标签
	/// </summary>
	public string channel { get; set;}
	/// <summary>
	/// 频道标签描述
	/// </summary>
	public string channel_desc { get; set;}
	/// <summary>
	/// 小图标
	/// </summary>
	public string icon { get; set;}
	/// <summary>
	/// 模型
	/// </summary>
	public string model { get; set;}
	/// <summary>
	/// 大图
	/// </summary>
	public string image { get; set;}
	/// <summary>
	/// 频道描述
	/// </summary>
	public string desc_2 { get; set;}
	
	
}
