using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄收藏，融合信息表
/// </summary>
public class hero_fuse_info
{
	/// <summary>
	/// 英雄id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 英雄名称
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 英雄归属章节
	/// </summary>
	public int chapter { get; set;}
	/// <summary>
	/// 英雄头像
	/// </summary>
	public string icon { get; set;}
	/// <summary>
	/// 可以融合的英雄id
	/// </summary>
	public string fuse_hero { get; set;}
	/// <summary>
	/// 本英雄可以作为哪些英雄的融合材料
	/// </summary>
	public string material_hero { get; set;}
	
	
}
