using UnityEngine;
using ConfigSystem;
/// <summary>
/// 玩法引导表-点位
/// </summary>
public class act_guide_key
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 点位
	/// </summary>
	public int position { get; set;}
	/// <summary>
	/// 点位名
	/// </summary>
	public string name { get; set;}
	
	
}
