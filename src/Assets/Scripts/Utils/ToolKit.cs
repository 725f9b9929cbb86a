using UnityEngine;

/// <summary>
/// 常用工具: 加载界面预设, 延时调用
/// </summary>
public class ToolKit {

	/// <summary>
	/// 从 Resources 加载预设, 实例化到 parent 下, 返回其上的组件 T
	/// </summary>
	public static T loadPrefab<T>(string path, Transform parent, string name = null) where T : Component
	{
		GameObject prefab = (GameObject)Resources.Load(path);
		GameObject go = NGUITools.AddChild(parent != null ? parent.gameObject : null, prefab);
		if (!string.IsNullOrEmpty(name))
		{
			go.name = name;
		}
		T component = go.GetComponent<T>();
		if (component == null)
		{
			component = go.AddComponent<T>();
		}
		return component;
	}

	/// <summary>
	/// t 秒后调用 fn, 可用 id 取消
	/// </summary>
	public static void delayCall(float t, DelayManager.DelayedFn fn, string id = "")
	{
		DelayManager.delayCall(t, fn, id);
	}

	public static void stopDelayCallByID(string id)
	{
		DelayManager.stopDelayCallByID(id);
	}
}
