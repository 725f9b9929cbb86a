using UnityEngine;
using ConfigSystem;
/// <summary>
/// AI聊天配置
/// </summary>
public class chat_robot
{
	/// <summary>
	/// id
	/// </summary>
	public string id { get; set;}
	/// <summary>
	/// 聊天类型
	/// </summary>
	public int kind { get; set;}
	/// <summary>
	/// 运行版本
	/// </summary>
	public int server { get; set;}
	/// <summary>
	/// 版本天数
	/// </summary>
	public int server_day { get; set;}
	/// <summary>
	/// 时间点
	/// </summary>
	public int time { get; set;}
	/// <summary>
	/// 玩家名
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 玩家头像
	/// </summary>
	public string model { get; set;}
	/// <summary>
	/// 评价
	/// </summary>
	public int appraise { get; set;}
	/// <summary>
	/// 玩家排名
	/// </summary>
	public int position { get; set;}
	/// <summary>
	/// 国籍
	/// </summary>
	public int country_id { get; set;}
	/// <summary>
	/// 聊天内容
	/// </summary>
	public string message { get; set;}
	
	
}
