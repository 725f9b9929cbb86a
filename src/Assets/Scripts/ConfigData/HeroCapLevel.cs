using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄升级上限
/// </summary>
public class hero_cap_level
{
	/// <summary>
	/// 觉醒等级
	/// </summary>
	public int level { get; set;}
	/// <summary>
	/// 属性提升倍数
	/// </summary>
	public string cap_rate { get; set;}

    public float rate
    {
        get
        {
            return System.Convert.ToSingle(cap_rate) / 100;
        }
    }
	
}
