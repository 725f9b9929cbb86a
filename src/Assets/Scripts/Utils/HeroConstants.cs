/*
 * Static helpers for heroes: config lookups by id or id list, quality-colored names and colors
 * (delegating to ItemConstants), localized quality, weapon type and sex text, image names built by
 * appending a number to a prefix, and parsing of attribute strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 英雄常量: 配置查询、名字颜色、品质/职业图片名与文字
/// </summary>
public class HeroConstants {

	private static string Lan(string key)
	{
		return UnitySingleton<GameManager>.Instance.Language.GetString(key);
	}

	/// <summary>
	/// 英雄配置 (hero_info 表)
	/// </summary>
	public static hero_info getHeroInfo(int id)
	{
		// Looks the hero up in CacheData's HeroList by id and casts the result to hero_info.
		return (hero_info)CacheData.Instance.HeroList[id];
	}

	/// <summary>
	/// 英雄 id 列表 ("1001,1002" 或 "1001;1002") 对应的配置
	/// </summary>
	public static hero_info[] getHeroArray(string ids)
	{
		List<hero_info> list = new List<hero_info>();
		if (string.IsNullOrEmpty(ids))
		{
			return list.ToArray();
		}
		// Splits on both ',' and ';' and skips empty pieces, so "1001,,1002;" gives two ids.
		// Convert.ToInt32 throws on a non-numeric piece, and ids whose lookup returns null are
		// skipped.
		foreach (string id in ids.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			hero_info info = getHeroInfo(Convert.ToInt32(id));
			if (info != null)
			{
				list.Add(info);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// 按品质着色的名字
	/// </summary>
	public static string getHeroName(string name, int quality)
	{
		return ItemConstants.getColorNameByQuality(name, quality);
	}

	public static string getHeroName(hero_info info)
	{
		return getHeroName(info.name, info.appraise);
	}

	public static string getHeroName(HeroInfo info)
	{
		// Falls back to the config name when the hero's own name is empty and a config is
		// attached.
		string name = string.IsNullOrEmpty(info.name) && info.baseInfo != null ? info.baseInfo.name : info.name;
		return getHeroName(name, info.quality);
	}

	/// <summary>
	/// 英雄颜色 (与名字颜色相同)
	/// </summary>
	public static Color getHeroColor(int quality)
	{
		Color color;
		// The hex color from ItemConstants needs a leading '#' for the HTML color parser.
		ColorUtility.TryParseHtmlString("#" + ItemConstants.getQualityColor(quality), out color);
		return color;
	}

	/// <summary>
	/// 品质文字 (稀有度)
	/// </summary>
	public static string getHeroRarityByQuality(int quality)
	{
		return Lan("Hero.Quality." + quality);
	}

	/// <summary>
	/// 职业(武器类型)文字
	/// </summary>
	public static string getTypeStr(int weaponType)
	{
		return Lan("Equip.type." + weaponType);
	}

	/// <summary>
	/// 性别文字 0女 1男
	/// </summary>
	public static string getSexStr(int sex)
	{
		return Lan("hero.sex." + sex);
	}

	/// <summary>
	/// 品阶图标
	/// </summary>
	public static string getClassStr(hero_info info)
	{
		// For example, appraise 3 gives "class3"; the helpers below follow the same
		// prefix-plus-number pattern.
		return "class" + info.appraise;
	}

	/// <summary>
	/// 职业(武器类型)图标
	/// </summary>
	public static string getMajor(hero_info info)
	{
		return getMajor(info.weapon_type);
	}

	public static string getMajor(int weaponType)
	{
		return "major" + weaponType;
	}

	public static string getQualityPan(int quality)
	{
		return "pan" + quality;
	}

	public static string getQualityRing(int quality)
	{
		return "ring" + quality;
	}

	public static string getQualityBG(int quality)
	{
		return "qualitybg" + quality;
	}

	/// <summary>
	/// 进化等级图标
	/// </summary>
	public static string getQualityGradeUp(int level)
	{
		return "jinhua" + level;
	}

	/// <summary>
	/// 品质框图片名
	/// </summary>
	public static string getBoxNameByQuality(int quality)
	{
		return ItemConstants.getBoxNameByQuality(quality);
	}

	/// <summary>
	/// 属性效果 "atk:100;hp:200" 拆成 属性名 -> 数值
	/// </summary>
	public static Dictionary<string, string> getFightEffect(string effect)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		// "atk:100;hp:200" maps the localized names of "atk" and "hp" to "100" and "200". Pieces
		// without a ':' are skipped, and two keys that localize to the same name keep the later
		// value. Null or empty input gives an empty dictionary.
		foreach (string one in StringUtil.Split(effect, ";"))
		{
			string[] prop = StringUtil.Split(one, ":");
			if (prop.Length < 2)
			{
				continue;
			}
			dict[Lan("Equip.prop." + prop[0])] = prop[1];
		}
		return dict;
	}
}
