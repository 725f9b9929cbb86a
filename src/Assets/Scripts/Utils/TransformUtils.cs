using UnityEngine;

public class TransformUtils {

	/// <summary>
	/// 删除 go 的全部子物体; immediate 为 true 时立即删除
	/// </summary>
	public static void removeAllChilds(GameObject go, bool immediate = false)
	{
		Transform t = go.transform;
		for (int i = t.childCount - 1; i >= 0; i--)
		{
			GameObject child = t.GetChild(i).gameObject;
			if (immediate)
			{
				Object.DestroyImmediate(child);
			}
			else
			{
				Object.Destroy(child);
			}
		}
	}
}
