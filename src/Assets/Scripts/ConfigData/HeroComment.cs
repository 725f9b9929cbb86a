using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄评论表
/// </summary>
public class hero_comment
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
	/// 评论1
	/// </summary>
	public string comment_1 { get; set;}
	/// <summary>
	/// 评论模型1
	/// </summary>
	public string modle_1 { get; set;}
	/// <summary>
	/// 评论标题1
	/// </summary>
	public string name_1 { get; set;}
	/// <summary>
	/// 评论2
	/// </summary>
	public string comment_2 { get; set;}
	/// <summary>
	/// 评论模型2
	/// </summary>
	public string modle_2 { get; set;}
	/// <summary>
	/// 评论标题2
	/// </summary>
	public string name_2 { get; set;}
	/// <summary>
	/// 评论3
	/// </summary>
	public string comment_3 { get; set;}
	/// <summary>
	/// 评论模型3
	/// </summary>
	public string modle_3 { get; set;}
	/// <summary>
	/// 评论标题3
	/// </summary>
	public string name_3 { get; set;}
	/// <summary>
	/// 英雄评分1
	/// </summary>
	public int quality_1 { get; set;}
	/// <summary>
	/// 英雄评分2
	/// </summary>
	public int quality_2 { get; set;}
	/// <summary>
	/// 英雄评分3
	/// </summary>
	public int quality_3 { get; set;}
	/// <summary>
	/// 点赞数
	/// </summary>
	public int count { get; set;}
	
	
}
