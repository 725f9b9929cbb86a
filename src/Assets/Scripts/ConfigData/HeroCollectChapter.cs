using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄收藏，章节表
/// </summary>
public class hero_collect_chapter
{
	/// <summary>
	/// 章节id
	/// </summary>
	public int chapter_id { get; set;}
	/// <summary>
	/// 章节名称
	/// </summary>
	public string chapter_name { get; set;}
	/// <summary>
	/// 本章节对应的col列表
	/// </summary>
	public string collection_id { get; set;}
	
	
}
