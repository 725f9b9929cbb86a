using UnityEngine;
using ConfigSystem;
/// <summary>
/// 物品列表
/// </summary>
public class item_info
{
	/// <summary>
	/// 物品id
	/// </summary>
	public string id { get; set;}
	/// <summary>
	/// 物品类型
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 名称
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 图标
	/// </summary>
	public string icon { get; set;}
	/// <summary>
	/// 基础效果
	/// </summary>
	public int effect_base { get; set;}
	/// <summary>
	/// 额外效果
	/// </summary>
	public string effect_object { get; set;}
	/// <summary>
	/// 关联怪物
	/// </summary>
	public string loot_id { get; set;}
	/// <summary>
	/// 关联副本
	/// </summary>
	public string dungeon_id { get; set;}
	/// <summary>
	/// 描述
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 关联菜单
	/// </summary>
	public string menu { get; set;}
	/// <summary>
	/// 额外描述
	/// </summary>
	public string desc_extra { get; set;}
	/// <summary>
	/// 评价
	/// </summary>
	public int appraise { get; set;}
	/// <summary>
	/// 排序
	/// </summary>
	public int hero_compose_index { get; set;}
	/// <summary>
	/// 是否可使用
	/// </summary>
	public int can_use { get; set;}
	/// <summary>
	/// 是否可合成
	/// </summary>
	public int can_compose { get; set;}
	/// <summary>
	/// 是否可出售
	/// </summary>
	public int can_sell { get; set;}
	/// <summary>
	/// 出售获得的黄金
	/// </summary>
	public int sell_price { get; set;}
	/// <summary>
	/// 是否可叠加
	/// </summary>
	public int overlap { get; set;}
	/// <summary>
	/// 使用需求等级
	/// </summary>
	public int use_level { get; set;}
	/// <summary>
	/// 使用需求VIP等级
	/// </summary>
	public int use_vip_level { get; set;}
	/// <summary>
	/// 使用需求道具
	/// </summary>
	public string use_req { get; set;}
	/// <summary>
	/// "是否可装备 0不可装备 1可装备"
	/// </summary>
	public int can_equip { get; set;}
	/// <summary>
	/// "装备类型   weapon:武器   armor:防具  helmet:头盔  ring:戒指  boots:鞋子   neck:项链  idol:专属武器  cloak:披肩"
	/// </summary>
	public string equip_type { get; set;}
	/// <summary>
	/// 基础属性加成
	/// </summary>
	public string equip_effect_base { get; set;}
	/// <summary>
	/// 额外属性加成
	/// </summary>
	public string equip_sp_effect { get; set;}
	/// <summary>
	/// 额外需求
	/// </summary>
	public string equip_sp_req { get; set;}
	/// <summary>
	/// 物品子类型：0英雄卡 1 月心笔记 2 月心纪念册
	/// </summary>
	public int kind { get; set;}
	/// <summary>
	/// 兑换需求
	/// </summary>
	public string compose { get; set;}
	/// <summary>
	/// 属于魔灵宝箱哪一页
	/// </summary>
	public int wow_item_page { get; set;}
	
	
}
