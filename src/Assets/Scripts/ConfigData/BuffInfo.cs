using UnityEngine;
using ConfigSystem;
/// <summary>
/// buff表
/// </summary>
public class buff_info
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 名字
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 类型  0buff 1debuff
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 检查参数
	/// </summary>
	public string effect { get; set;}
	/// <summary>
	/// 增益或减益值
	/// </summary>
	public int value { get; set;}
	/// <summary>
	/// 持续回合数
	/// </summary>
	public int last_round { get; set;}
	/// <summary>
	/// 等级
	/// </summary>
	public int level { get; set;}
	/// <summary>
	/// buff描述
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 能叠加几回合
	/// </summary>
	public int overlay { get; set;}
	/// <summary>
	/// 特效
	/// </summary>
	public string movie { get; set;}
	/// <summary>
	/// 效果类型
	/// </summary>
	public int buff { get; set;}
	
	
}
