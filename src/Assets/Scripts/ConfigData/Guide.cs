using UnityEngine;
using ConfigSystem;
/// <summary>
/// 新手引导
/// </summary>
public class guide
{
	/// <summary>
	/// ID
	/// </summary>
	public int id { get; set;}
	/// <summary>
	/// 指代下一个引导
	/// </summary>
	public int next_id { get; set;}
	/// <summary>
	/// 框类型
	/// </summary>
	public int type { get; set;}
	/// <summary>
	/// 样式
	/// </summary>
	public int style { get; set;}
	/// <summary>
	/// 点击
	/// </summary>
	public int click { get; set;}
	/// <summary>
	/// 模型
	/// </summary>
	public string model { get; set;}
	/// <summary>
	/// 描述
	/// </summary>
	public string desc { get; set;}
	/// <summary>
	/// 视频
	/// </summary>
	public string movie { get; set;}
	/// <summary>
	/// 音频
	/// </summary>
	public string voice { get; set;}
	
	
}
