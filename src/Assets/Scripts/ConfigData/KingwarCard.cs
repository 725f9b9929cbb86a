using UnityEngine;
using ConfigSystem;
/// <summary>
/// 王位之战事件
/// </summary>
public class kingwar_card
{
	/// <summary>
	/// 卡牌id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 卡牌名字
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 是否debuff 0是buff 1是debuff
	/// </summary>
	public int debuff { get; set;}
	/// <summary>
	/// 卡牌类型
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 类型参数
	/// </summary>
	public string effect_value { get; set;}
	/// <summary>
	/// 卡牌显示的文本提示
	/// </summary>
	public string tips_des { get; set;}
	/// <summary>
	/// 触发卡牌事件后展示在弹窗里面的文本
	/// </summary>
	public string event_des { get; set;}
	/// <summary>
	/// 卡牌介绍
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 卡牌的推荐分数
	/// </summary>
	public string point { get; set;}
	
	
}
