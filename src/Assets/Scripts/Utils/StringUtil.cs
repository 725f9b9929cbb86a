using System;
using System.Globalization;

/// <summary>
/// 字符串工具: 数字、时间的显示格式, 时间戳换算
/// </summary>
public class StringUtil {

	private static readonly DateTime UnixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	private static string Lan(string key)
	{
		return UnitySingleton<GameManager>.Instance.Language.GetString(key);
	}

	/// <summary>
	/// 按分隔符拆分, 空串得到空数组
	/// </summary>
	public static string[] Split(string str, string separator)
	{
		if (string.IsNullOrEmpty(str))
		{
			return new string[0];
		}
		return str.Split(new string[] { separator }, StringSplitOptions.None);
	}

	/// <summary>
	/// 数量显示: 十万以上以"万"计, 一亿以上以"亿"计
	/// </summary>
	public static string formatCount(double count)
	{
		if (Math.Abs(count) >= 100000000)
		{
			return string.Format(Lan("StringUtil.formatCount.yi"), (count / 100000000).ToString("0.#", CultureInfo.InvariantCulture));
		}
		if (Math.Abs(count) >= 100000)
		{
			return string.Format(Lan("StringUtil.formatCount.wan"), Math.Truncate(count / 10000));
		}
		return count.ToString("0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// 数值显示: 千位分隔 1,234,567
	/// </summary>
	public static string format(double num)
	{
		return num.ToString("#,0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// 秒数显示为 mm:ss, 有小时(或 showHour)时为 HH:mm:ss, showDay 时整天数以"X天"显示在前
	/// </summary>
	public static string timeFormat(double second, bool showHour = false, bool showDay = false)
	{
		long total = second > 0 ? (long)second : 0;
		long day = showDay ? total / 86400 : 0;
		long rest = total - day * 86400;
		long hour = rest / 3600;
		long min = rest % 3600 / 60;
		long sec = rest % 60;
		string time = showHour || hour > 0
			? string.Format("{0:00}:{1:00}:{2:00}", hour, min, sec)
			: string.Format("{0:00}:{1:00}", min, sec);
		if (day > 0)
		{
			return string.Format(Lan("StringUtil.timeFormat.day"), day) + time;
		}
		return time;
	}

	/// <summary>
	/// 秒数只显示为分钟(不足一分钟按一分钟)
	/// </summary>
	public static string timeFormatOnlyMin(double second)
	{
		double min = second > 0 ? Math.Ceiling(second / 60) : 0;
		return string.Format(Lan("StringUtil.timeFormatOnlyMin"), min);
	}

	/// <summary>
	/// 时间戳(秒) 转 本地时间
	/// </summary>
	public static DateTime ConvertIntDateTime(double timeStamp)
	{
		return UnixStart.AddSeconds(timeStamp).ToLocalTime();
	}

	/// <summary>
	/// 当前时间戳(秒)
	/// </summary>
	public static long GetTimeStamp()
	{
		return (long)(DateTime.UtcNow - UnixStart).TotalSeconds;
	}

	/// <summary>
	/// 时间戳所在那天零点的时间戳
	/// </summary>
	public static int Zerotime(double timeStamp)
	{
		DateTime zero = ConvertIntDateTime(timeStamp).Date;
		return (int)(zero.ToUniversalTime() - UnixStart).TotalSeconds;
	}

	/// <summary>
	/// 时间戳的小时 "HH"
	/// </summary>
	public static string timehour(double timeStamp)
	{
		return ConvertIntDateTime(timeStamp).ToString("HH");
	}

	/// <summary>
	/// 时间戳是星期几: 周一为1 ... 周日为7
	/// </summary>
	public static int TimeWeek(double timeStamp)
	{
		DayOfWeek day = ConvertIntDateTime(timeStamp).DayOfWeek;
		return day == DayOfWeek.Sunday ? 7 : (int)day;
	}

	/// <summary>
	/// 两个时间之差, 显示为 "X天HH:mm:ss"
	/// </summary>
	public static string DateDiff(DateTime dateTime1, DateTime dateTime2)
	{
		return Data2Str(dateTime1 - dateTime2);
	}

	/// <summary>
	/// 时间段显示为 "X天HH:mm:ss"
	/// </summary>
	public static string Data2Str(TimeSpan span)
	{
		return timeFormat(span.Duration().TotalSeconds, true, true);
	}

	/// <summary>
	/// 以 date 为起点, 过了 hour 小时(按服务器时间)即过期
	/// </summary>
	public static bool IsExpriredByHour(DateTime date, int hour)
	{
		DateTime now = ConvertIntDateTime(UnitySingleton<DataManager>.Instance.role.local_time);
		return now >= date.AddHours(hour);
	}

	/// <summary>
	/// 名字两边加星号 ☆名字☆
	/// </summary>
	public static string getStarName(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return string.Empty;
		}
		return "☆" + name + "☆";
	}
}
