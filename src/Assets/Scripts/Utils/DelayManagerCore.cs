/*
 * Schedules delayed calls by adding a DelayCaller component to one persistent root object per
 * call. Each caller is tracked in a list, so stopDelayCallByID can destroy every caller with a
 * given ID. A caller that finishes removes and destroys itself through onCallerFinish.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 延时调用管理: 每个延时挂一个 DelayCaller, 可按 ID 取消
/// </summary>
public class DelayManager {

	public delegate void DelayedFn();
	public delegate void CallerFinishCallBack(DelayCaller caller);

	private static GameObject root;
	private static readonly List<DelayCaller> callers = new List<DelayCaller>();

	/// <summary>
	/// t 秒后调用 fn
	/// </summary>
	public static DelayCaller delayCall(float t, DelayedFn fn, string id)
	{
		// The root object is created on first use and survives scene loads.
		if (root == null)
		{
			root = new GameObject("DelayManager");
			Object.DontDestroyOnLoad(root);
		}
		DelayCaller caller = root.AddComponent<DelayCaller>();
		caller.ID = id;
		caller.onFinishCallBack = onCallerFinish;
		callers.Add(caller);
		caller.addDelay(t, fn);
		return caller;
	}

	/// <summary>
	/// 取消该 ID 的全部延时调用
	/// </summary>
	public static void stopDelayCallByID(string id)
	{
		// Walks backward so RemoveAt does not skip entries; destroying the component cancels its
		// pending call.
		for (int i = callers.Count - 1; i >= 0; i--)
		{
			if (callers[i].ID == id)
			{
				Object.Destroy(callers[i]);
				callers.RemoveAt(i);
			}
		}
	}

	private static void onCallerFinish(DelayCaller caller)
	{
		callers.Remove(caller);
		Object.Destroy(caller);
	}
}
