using UnityEngine;
using ConfigSystem;

public class hero_awake_merge
{
	/// <summary>
	/// 武器的名字
	/// </summary>
	public string id { get; set;}
	/// <summary>
	/// 合并所需要金币数
	/// </summary>
	public string gold_req { get; set;}
	/// <summary>
	/// 合并所需要材料
	/// </summary>
	public string material_req { get; set;}
	
	
}
