using UnityEngine;
using ConfigSystem;
/// <summary>
/// 天梯各级结构数据表
/// </summary>
public class ladder
{
	/// <summary>
	/// 天梯大排名
	/// </summary>
	public int ladder_rank { get; set;}
	/// <summary>
	/// 阶位名称
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 每阶位总人数
	/// </summary>
	public int total_num { get; set;}
	/// <summary>
	/// 个人数
	/// </summary>
	public int player_num { get; set;}
	/// <summary>
	/// 团队数
	/// </summary>
	public int team_num { get; set;}
	/// <summary>
	/// 晋级人数
	/// </summary>
	public int up_num { get; set;}
	/// <summary>
	/// 淘汰人数
	/// </summary>
	public int down_num { get; set;}
	/// <summary>
	/// 下一阶数据id
	/// </summary>
	public int next_id { get; set;}
	/// <summary>
	/// 前一阶数据id
	/// </summary>
	public int prev_id { get; set;}
	/// <summary>
	/// 阶位简述
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 每阶位个人赛出现的怪物类型
	/// </summary>
	public int combat_type_monster { get; set;}
	/// <summary>
	/// 团队个人赛都出现玩家，再乱挑6个队伍成员组成团队
	/// </summary>
	public int combat_type_player { get; set;}
	
	
}
