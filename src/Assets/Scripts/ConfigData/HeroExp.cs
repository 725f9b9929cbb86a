using UnityEngine;
using ConfigSystem;
/// <summary>
/// 英雄经验表
/// </summary>
public class hero_exp
{
	/// <summary>
	/// 等级
	/// </summary>
	public int level { get; set;}
	/// <summary>
	/// 该级经验
	/// </summary>
	public string exp { get; set;}

    public long getExp
    {
        get
        {
            return System.Convert.ToInt64(exp);
        }
    }
	
}
