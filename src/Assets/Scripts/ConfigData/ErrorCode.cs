using UnityEngine;
using ConfigSystem;
/// <summary>
/// 对应服务器返回的错误码，客户端弹tips
/// </summary>
public class error_code
{
	/// <summary>
	/// 错误代码
	/// </summary>
	public string id { get; set;}
	/// <summary>
	/// tips内容
	/// </summary>
	public string desc { get; set;}
	
	
}
