using UnityEngine;

/// <summary>
/// 一条飘字提示, 记录显示的时间
/// </summary>
public class Tips : MonoBehaviour
{
    public float showTime;
}
