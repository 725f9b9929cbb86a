using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄基础信息表
/// </summary>
public class hero_info
{
	/// <summary>
	/// 模型id
	/// </summary>
	public int uid { get; set;}
	/// <summary>
	/// 英雄名称
	/// </summary>
	public string name { get; set;}
	/// <summary>
	/// 情感
	/// </summary>
	public string emotion { get; set;}
	/// <summary>
	/// 武器
	/// </summary>
	public string weapon { get; set;}
	/// <summary>
	/// 英雄技能特色
	/// </summary>
	public string sp_skill { get; set;}
	/// <summary>
	/// 出生地
	/// </summary>
	public string born { get; set;}
	/// <summary>
	/// 种族
	/// </summary>
	public string race { get; set;}
	/// <summary>
	/// 武器类型
	/// </summary>
	public int weapon_type { get; set;}
	/// <summary>
	/// Mode路径
	/// </summary>
	public string model { get; set;}
	/// <summary>
	/// 评级
	/// </summary>
	public int appraise { get; set;}
	/// <summary>
	/// 基础职业
	/// </summary>
	public int job { get; set;}
	/// <summary>
	/// 性别  0女 1男
	/// </summary>
	public int sex { get; set;}
	/// <summary>
	/// 职业
	/// </summary>
	public string occupation { get; set;}
	/// <summary>
	/// 初始Hp
	/// </summary>
	public int hp { get; set;}
	/// <summary>
	/// 初始atk
	/// </summary>
	public int atk { get; set;}
	/// <summary>
	/// 综合评价分数
	/// </summary>
	public int comprehensive { get; set;}
	/// <summary>
	/// 星辉结晶魂石品阶
	/// </summary>
	public string sp_item { get; set;}
	/// <summary>
	/// 英雄技能id1
	/// </summary>
	public int hero_skill_1 { get; set;}
	/// <summary>
	/// 英雄技能id2
	/// </summary>
	public int hero_skill_2 { get; set;}
	/// <summary>
	/// 英雄技能id3
	/// </summary>
	public int hero_skill_3 { get; set;}
	/// <summary>
	/// 英雄技能id4
	/// </summary>
	public int hero_skill_4 { get; set;}
	/// <summary>
	/// 英雄技能id5
	/// </summary>
	public int hero_skill_5 { get; set;}
	/// <summary>
	/// 英雄技能id6
	/// </summary>
	public int hero_skill_6 { get; set;}
	/// <summary>
	/// 英雄技能id7
	/// </summary>
	public int hero_skill_7 { get; set;}
	/// <summary>
	/// 英雄技能id8
	/// </summary>
	public int hero_skill_8 { get; set;}
	/// <summary>
	/// 合体技能1
	/// </summary>
	public int co_skill_1 { get; set;}
	/// <summary>
	/// 合体技能2
	/// </summary>
	public int co_skill_2 { get; set;}
	/// <summary>
	/// "全身像，用于签名，支持半张图"
	/// </summary>
	public string sign_res { get; set;}
	/// <summary>
	/// "Base图，支持一张2048*3400大图"
	/// </summary>
	public string hero_card { get; set;}
	/// <summary>
	/// 简介
	/// </summary>
	public string quote { get; set;}
	/// <summary>
	/// 装扮
	/// </summary>
	public string hero_desc { get; set;}
	/// <summary>
	/// 功勋功绩
	/// </summary>
	public string reward { get; set;}
	/// <summary>
	/// 解锁的国王等级
	/// </summary>
	public int king_limit { get; set;}
	/// <summary>
	/// 第几天开放兑换
	/// </summary>
	public int server_day { get; set;}
	/// <summary>
	/// 开始兑换第几天
	/// </summary>
	public int exchange_start { get; set;}
	/// <summary>
	/// 连续多少天兑换
	/// </summary>
	public int exchange_day { get; set;}
	/// <summary>
	/// 兑换碎片数量
	/// </summary>
	public int exchange_limit { get; set;}
	/// <summary>
	/// 限时兑换所需数量
	/// </summary>
	public string special_exchange_req { get; set;}
	/// <summary>
	/// 折扣
	/// </summary>
	public int discount { get; set;}
	/// <summary>
	/// 是否为最新英雄 1=是，0=不是
	/// </summary>
	public int is_new { get; set;}
	/// <summary>
	/// 在哪些频道-ID，\
	/// </summary>
	public int can_exchange { get; set;}
	/// <summary>
	/// 种类
	/// </summary>
	public int kind { get; set;}
	/// <summary>
	/// 是否为最佳推荐 1=是，0=不是
	/// </summary>
	public int is_better { get; set;}
	/// <summary>
	/// 合成重新排列的数值
	/// </summary>
	public int hero_compose_index { get; set;}
	/// <summary>
	/// 英雄专武种类
	/// </summary>
	public int sp_weapon_type { get; set;}
	/// <summary>
	/// 英雄专武图标
	/// </summary>
	public int sp_weapon_icon { get; set;}
	
}
