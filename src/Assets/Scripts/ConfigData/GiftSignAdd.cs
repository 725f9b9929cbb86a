using UnityEngine;
using ConfigSystem;
/// <summary>
/// 补签价格表
/// </summary>
public class gift_sign_add
{
	/// <summary>
	/// 次数
	/// </summary>
	public int num { get; set;}
	/// <summary>
	/// 价格
	/// </summary>
	public string req { get; set;}
	
	
}
