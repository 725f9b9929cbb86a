using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// 动画工具: 取(或加)动画组件, 延时, 动画结束回调, 抖动, 透明度
/// </summary>
public class MovieUtils {

	/// <summary>
	/// 取物体上的组件 T, 没有就加一个
	/// </summary>
	public static T getComponent<T>(GameObject go) where T : Component
	{
		T component = go.GetComponent<T>();
		if (component == null)
		{
			component = go.AddComponent<T>();
		}
		return component;
	}

	/// <summary>
	/// t 秒后调用 fn, 挂在 go 上: go 销毁或隐藏即不再调用
	/// </summary>
	public static void delayCall(GameObject go, float t, Action fn)
	{
		DelayCaller caller = go.AddComponent<DelayCaller>();
		caller.onFinishCallBack = delegate(DelayCaller c) {
			Object.Destroy(c);
		};
		caller.addDelay(t, new DelayManager.DelayedFn(fn));
	}

	/// <summary>
	/// 动画播完时调用一次 callback
	/// </summary>
	public static void addCallback(UITweener tweener, EventDelegate.Callback callback)
	{
		EventDelegate.Add(tweener.onFinished, callback, true);
	}

	/// <summary>
	/// 在 origin 附近抖动 times 次, 每次幅度不超过 range, 间隔 interval 秒; reset 则最后回到 origin
	/// </summary>
	public static void shake(GameObject go, int times, Vector2 origin, float range, float interval, bool reset)
	{
		float z = go.transform.localPosition.z;
		if (times <= 0)
		{
			if (reset)
			{
				go.transform.localPosition = new Vector3(origin.x, origin.y, z);
			}
			return;
		}
		go.transform.localPosition = new Vector3(origin.x + Random.Range(-range, range), origin.y + Random.Range(-range, range), z);
		delayCall(go, interval, delegate() {
			shake(go, times - 1, origin, range, interval, reset);
		});
	}

	/// <summary>
	/// 设置物体(控件或面板)的透明度
	/// </summary>
	public static void setGameObjectAlpha(GameObject go, float alpha)
	{
		UIWidget widget;
		UIPanel panel;
		if (go.TryGetComponent(out widget))
		{
			widget.alpha = alpha;
		}
		else if (go.TryGetComponent(out panel))
		{
			panel.alpha = alpha;
		}
	}
}
