using UnityEngine;
using ConfigSystem;
/// <summary>
/// 卡牌收藏-收藏列表
/// </summary>
public class card_collect_list
{
	/// <summary>
	/// 收藏卡
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 卡牌名称
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 1-男神 2-女神
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 频道展示排序
	/// </summary>
	public int order { get; set;}
	/// <summary>
	/// 时间类型-0-民间节日 1-固定节日
	/// </summary>
	public int time_type { get; set;}
	/// <summary>
	/// 开始时间
	/// </summary>
	public string start_day { get; set;}
	/// <summary>
	/// 结束时间
	/// </summary>
	public string end_day { get; set;}
	/// <summary>
	/// 异画配置
	/// </summary>
	public string card { get; set;}
	/// <summary>
	/// 文字转换1
	/// </summary>
	public string desc_1 { get; set;}
	/// <summary>
	/// 文字转换2
	/// </summary>
	public string desc_2 { get; set;}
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
	/// 稀有度
	/// </summary>
	public int star { get; set;}
	/// <summary>
	/// 加成战力
	/// </summary>
	public int effect_rate { get; set;}
	/// <summary>
	/// 卡牌简介
	/// </summary>
	public string desc { get; set;}
	
	
}
