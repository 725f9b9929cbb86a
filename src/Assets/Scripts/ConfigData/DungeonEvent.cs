using UnityEngine;
using ConfigSystem;
/// <summary>
/// 地块事件
/// </summary>
public class dungeon_event
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 标题（事件名）
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 类型
	/// </summary>
	public int type { get; set;}
    /// <summary>
    /// 关联的buff
    /// </summary>
    public int buff { get; set; }
    /// <summary>
    /// 等级
    /// </summary>
    public string level { get; set;}
	/// <summary>
	/// 对应怪物表
	/// </summary>
	public int monster_team { get; set;}
	/// <summary>
	/// 头像
	/// </summary>
	public string model { get; set;}
	/// <summary>
	/// 是否点击触发
	/// </summary>
	public int trigger { get; set;}
	/// <summary>
	/// 选项条数
	/// </summary>
	public int choose { get; set;}
	/// <summary>
	/// 事件描述
	/// </summary>
	public string event_des { get; set;}
	/// <summary>
	/// 对应的物品
	/// </summary>
	public string item { get; set;}
	/// <summary>
	/// 完成描述
	/// </summary>
	public string done_des { get; set;}
	/// <summary>
	/// 完成奖励
	/// </summary>
	public string done_award { get; set;}
	/// <summary>
	/// 失败描述
	/// </summary>
	public string undone_des { get; set;}
	/// <summary>
	/// 失败奖励
	/// </summary>
	public string undone_award { get; set;}
	/// <summary>
	/// 文本展示
	/// </summary>
	public string click_loot { get; set;}
	/// <summary>
	/// 特效
	/// </summary>
	public string effect { get; set;}
	/// <summary>
	/// 图标
	/// </summary>
	public string icon { get; set;}
	/// <summary>
	/// 左边的怪物
	/// </summary>
	public string model_left { get; set;}
	/// <summary>
	/// 左边的怪物渲染战力
	/// </summary>
	public int cpi { get; set;}
	
	
}
