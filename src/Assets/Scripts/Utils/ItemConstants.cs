using UnityEngine;

/// <summary>
/// 道具常量: 品质颜色、品质框、装备类型名
/// </summary>
public class ItemConstants {

	/// <summary>
	/// 品质 1~7 的颜色: 白 绿 蓝 紫 橙 红 金
	/// </summary>
	private static readonly string[] QualityColors = { "FFFFFF", "00FF00", "00C0FF", "E040FF", "FF9900", "FF3333", "FFE400" };

	/// <summary>
	/// 品质颜色 (NGUI 色码, 不带括号)
	/// </summary>
	public static string getQualityColor(int quality)
	{
		return QualityColors[Mathf.Clamp(quality, 1, QualityColors.Length) - 1];
	}

	/// <summary>
	/// 按品质着色的名字 [色码]名字[-]
	/// </summary>
	public static string getColorNameByQuality(string name, int quality)
	{
		return "[" + getQualityColor(quality) + "]" + name + "[-]";
	}

	public static string getColorNameByQuality(item_info info)
	{
		if (info == null)
		{
			return string.Empty;
		}
		return getColorNameByQuality(info.name, info.appraise);
	}

	public static string getColorNameByQuality(ItemInfo info)
	{
		if (info == null)
		{
			return string.Empty;
		}
		return getColorNameByQuality(info.baseInfo);
	}

	/// <summary>
	/// 品质框图片名
	/// </summary>
	public static string getBoxNameByQuality(int quality)
	{
		return "iconColor" + quality;
	}

	/// <summary>
	/// 装备类型名
	/// </summary>
	public static string getEquipTypeName(ItemInfo info)
	{
		return UnitySingleton<GameManager>.Instance.Language.GetString("Equip.type." + info.baseInfo.equip_type);
	}
}
