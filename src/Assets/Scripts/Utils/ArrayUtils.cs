 using System;
using System.Collections.Generic;
using UnityEngine;

public class ArrayUtils {

	/// <summary>
	/// 数组拼接合并
	/// </summary>
	/// <returns>The array.</returns>
	/// <param name="First">First.</param>
	/// <param name="Second">Second.</param>
	public static string[] MergerArray(string[] First, string[] Second)
	{
		string[] result = new string[First.Length+Second.Length];
		First.CopyTo(result, 0);
		Second.CopyTo(result, First.Length);
		return result;
	}

	public static ClassType[] MergerArray<ClassType>(ClassType[] First, ClassType[] Second)
	{
		ClassType[] result = new ClassType[First.Length+Second.Length];
		First.CopyTo(result, 0);
		Second.CopyTo(result, First.Length);
		return result;
	}

	/// <summary>
	/// 数组拼接合并
	/// </summary>
	/// <returns>The array.</returns>
	/// <param name="Source">Source.</param>
	/// <param name="str">String.</param>
	public static string[] MergerArray(string[] Source, string str)
	{
		string[] result = new string[Source.Length+1];
		Source.CopyTo(result, 0);
		result[Source.Length] = str;
		return result;
	}

	/// <summary>
	/// 截取指定数组区域
	/// </summary>
	/// <returns>The array.</returns>
	/// <param name="Source">Source.</param>
	/// <param name="StartIndex">Start index.</param>
	/// <param name="EndIndex">End index.</param>
	public static string[] SplitArray(string[] Source, int StartIndex, int EndIndex)
	{
		try
		{
			string[] result= new string[EndIndex - StartIndex+1];
			for(int i=0;i<= EndIndex - StartIndex; i++)
			{
				result[i] = Source[i + StartIndex];
			}
			return result;
		}
		catch(IndexOutOfRangeException e)
		{
			throw new Exception(e.Message);
		}
	}

	/// <summary>
	/// 固定长度
	/// </summary>
	/// <returns>The array.</returns>
	/// <param name="First">First.</param>
	/// <param name="byteLen">Byte length.</param>
	public static string[] MergerArray(string[] First, int byteLen)
	{
		string[] result;
		if (First.Length > byteLen) {
			result = new string[byteLen];
			for (int i = 0; i < byteLen; i++) {
				result [i] = First [i + First.Length - byteLen];
			}
			return result;
		} else {
			result = new string[byteLen];
			for (int i = 0; i < byteLen; i++) {
				result [i] = " ";
			}
			First.CopyTo(result, byteLen-First.Length);

			return result;
		}
	}


	/// <summary>
	/// 拼接字典
	/// </summary>
	/// <returns>The dictionary.</returns>
	/// <param name="First">First.</param>
	/// <param name="Second">Second.</param>
	/// <typeparam name="TKey">The 1st type parameter.</typeparam>
	/// <typeparam name="TValue">The 2nd type parameter.</typeparam>
	public static Dictionary<TKey,TValue> MergerDictionary<TKey,TValue>(Dictionary<TKey,TValue> First, Dictionary<TKey,TValue> Second)
	{
		if (First == null || Second == null)
		{
			Debug.LogError("Pamas First or Second is null!");
			return null;
		}

		foreach(KeyValuePair<TKey,TValue> valuePair in Second)
		{
			First.Add(valuePair.Key, valuePair.Value);
		}
		return First;
	}
}
