/*
 * Shows a popup with one item's details: quality frame, coloured name with level, type, icon,
 * combat-power line, description and up to eight stat lines. Awake localizes the title, wires the
 * back button and gathers the eight stat labels into propList. show fills everything and activates
 * the panel, and the back button deactivates it again. Stat lines merge the item's major and minor
 * props by key and list them largest first.
 */
using System;
using System.Collections;
using UnityEngine;

public class EquipInfoPanel : BaseMonoBehaviour
{

	public UISprite box;
	public UISprite icon;
	public UILabel nameTxt;
	public UILabel typeTxt;
	public UILabel cpiTxt;

	public UIButton backBtn;
	public UILabel propTxt1;
	public UILabel propTxt2;
	public UILabel propTxt3;
	public UILabel propTxt4;
	public UILabel propTxt5;
	public UILabel propTxt6;
	public UILabel propTxt7;
	public UILabel propTxt8;
	public UILabel descTxt;
	/// <summary>
	/// The eight stat labels in fixed order; show writes the i-th largest merged stat into the i-th
	/// label.
	/// </summary>
	private ArrayList propList;


	private UILabel title;

	public void Awake()
	{
		title = transform.FindChild("bg/Sprite/Label").GetComponent<UILabel>();
		 title.text = Manager.Language.GetString("EquipInfoPanel.title");
		UIEventListener.Get(backBtn.gameObject).onClick = t => { onClick(t); };
		propList = new ArrayList
		{
			propTxt1,
			propTxt2,
			propTxt3,
			propTxt4,
			propTxt5,
			propTxt6,
			propTxt7,
			propTxt8
		};
	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == backBtn.gameObject)
		{
			gameObject.SetActive(false);
		}
	}

	public void show(ItemInfo info)
	{
		gameObject.SetActive(true);
		box.spriteName = ItemConstants.getBoxNameByQuality(info.quality);
		// The base effect value, converted and plus one, picks the name colour; an effect_base of
		// "2" gives colour level 3.
		nameTxt.text = ItemConstants.getColorNameByQuality(info.baseInfo.name, Convert.ToInt32(info.baseInfo.effect_base) + 1) + "+" + info.level;
		typeTxt.text = ItemConstants.getEquipTypeName(info);
		Res.showItemIcon(icon, info.baseInfo.icon + "");


		cpiTxt.text = string.Format(Manager.Language.GetString("EquipInfoPanel.cpiTxt"), info.cpi);
		descTxt.text = "" + info.baseInfo.desc;

		// Clears every line first so stats of a previously shown item don't remain when the new
		// one has fewer.
		foreach (UILabel label in propList)
		{
			label.text = "";
		}

		Hashtable majorProps = info.getMajorProps();
		Hashtable minorProps = info.getMinorProps();
		// Adds each major value onto the minor value of the same key, or onto 0 if the key is only
		// major; major atk 50 and minor atk 10 give atk 60.
		foreach (DictionaryEntry major in majorProps)
		{
			int num = minorProps.ContainsKey(major.Key) ? (int) minorProps[major.Key] : 0;
			num = (int) major.Value + num;
			minorProps[major.Key] = num;
		}

		int idx = 0;
		string[] arrString = new string[minorProps.Count];
		int[] arrInt = new int[minorProps.Count];
		minorProps.Keys.CopyTo(arrString, 0);
		minorProps.Values.CopyTo(arrInt, 0);
		// Sorts values ascending and carries the names along as items; reversing both gives
		// largest first, so {hp 30, atk 60} shows atk+60 then hp+30.
		Array.Sort(arrInt, arrString);
		Array.Reverse(arrInt);
		Array.Reverse(arrString);
		for (int i = 0; i < arrString.Length; i++)
		{
			UILabel label = (UILabel) propList[idx];
			label.gameObject.SetActive(true);
			label.text = Manager.Language.GetString("Equip.prop." + arrString[i]) + "+" + arrInt[i];
			idx++;
		}
	}
}
