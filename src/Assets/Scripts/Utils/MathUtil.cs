public class MathUtil {

	/// <summary>
	/// 在 arr 中找 value 之后最近的一个(大于 value 的最小值); 都不大于 value 时取最小值(即下一轮的第一个)
	/// </summary>
	public static int nearest(int value, int[] arr)
	{
		int next = int.MaxValue;
		int min = int.MaxValue;
		for (int i = 0; i < arr.Length; i++)
		{
			if (arr[i] > value && arr[i] < next)
			{
				next = arr[i];
			}
			if (arr[i] < min)
			{
				min = arr[i];
			}
		}
		return next != int.MaxValue ? next : min;
	}
}
