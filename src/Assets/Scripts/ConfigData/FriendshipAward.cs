using UnityEngine;
using ConfigSystem;
/// <summary>
/// 友情点奖励
/// </summary>
public class friendship_award
{
	/// <summary>
	/// id
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 友情征战奖励取得次数
	/// </summary>
	public int win_num { get; set;}
	/// <summary>
	/// 奖励
	/// </summary>
	public string award { get; set;}
	/// <summary>
	/// 初见奖励
	/// </summary>
	public string award_first { get; set;}
	
	
}
