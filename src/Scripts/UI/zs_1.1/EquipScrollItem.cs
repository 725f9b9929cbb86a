/*
 * Draws one row of the equipment picker: a bag item's frame, coloured name, icon, level and combat
 * power compared with the item worn in the same slot for the chosen type, plus up to eight merged
 * stat lines. show sets which buttons appear from Data.equip.isEquip. The equip and unequip
 * buttons send RoleTeam_takeon2 or RoleTeam_takeoff2 and update Data.equip at once, and tapping
 * the frame opens the item info panel. The row at index 0 binds its equip button to guide step
 * 24006 and unbinds it when destroyed.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class EquipScrollItem : BaseMonoBehaviour
{

	public GameObject equipSign;

	public GameObject downBtn;
	public GameObject equipBtn;

	public UISprite box;
	public UISprite icon;
	public UISprite star;

	public UILabel starTxt;
	public UILabel itemName;
	public UILabel scoreTxt;
	public UILabel itemCount;
	public UILabel suitTxt;//套装
	public UILabel propTxt1;
	public UILabel propTxt2;
	public UILabel propTxt3;
	public UILabel propTxt4;
	public UILabel propTxt5;
	public UILabel propTxt6;
	public UILabel propTxt7;
	public UILabel propTxt8;

	private ArrayList propList;

	/// <summary>
	/// Set by show and read by onClick, so show must run before any button is pressed.
	/// </summary>
	private ItemInfo itemInfo;

	private int _nowMajor;
	private int _index;

	private UILabel equipBtnTxt;
	private UILabel downBtnTxt;

	public void Awake()
	{
		equipBtnTxt = equipBtn.transform.FindChild("txt").GetComponent<UILabel>();
		downBtnTxt = downBtn.transform.FindChild("txt").GetComponent<UILabel>();
		equipBtnTxt.text = Manager.Language.GetString("BtnEquip");
		downBtnTxt.text = Manager.Language.GetString("BtnDown");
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
		UIEventListener.Get(downBtn).onClick = t => { onClick(t); };
		UIEventListener.Get(equipBtn).onClick = t => { onClick(t); };
		UIEventListener.Get(box.gameObject).onClick = t => { onClick(t); };
	}

	public void OnDestroy()
	{
		if(_index == 0)
		{
			main.gameGuide.unbind(equipBtn.gameObject, 24006);
		}
	}
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.clickStone);
		if (go == downBtn)
		{
			// Sends type and slot; the reply is handled by EquipPanel.callBackEquip, which reloads
			// and redraws.
			JsonData data = new JsonData();
			data["type"] = _nowMajor;
			data["pos"] = itemInfo.baseInfo.equip_type; //装备类型
			Socket.Send(CMD.RoleTeam_takeoff2, data);
			// Local data is changed before the reply arrives, so the screen reflects the change
			// right away.
			Data.equip.setEquipOn(itemInfo.baseInfo.equip_type, _nowMajor, null);
		}
		else if (go == equipBtn)
		{
			JsonData data = new JsonData();
			data["type"] = _nowMajor;
			data["pos"] = itemInfo.baseInfo.equip_type; //装备类型
			data["itemid"] = itemInfo.id; //装备ID
			Socket.Send(CMD.RoleTeam_takeon2, data);
			Data.equip.setEquipOn(itemInfo.baseInfo.equip_type, _nowMajor, itemInfo);
		}
		else if (box.gameObject)
		{
			BaseMonoBehaviour.main.showEquipInfoPanel(itemInfo);
		}
	}

	public void show(ItemInfo info, int nowMajor, int index)
	{
		_nowMajor = nowMajor;
		itemInfo = info;
		// A value of 0 shows only the equip button, any value above 0 shows the equipped sign, and
		// 2 also shows the unequip button; with 1 neither button appears.
		int isEquip = Data.equip.isEquip(info.id, nowMajor);
		equipSign.SetActive(isEquip > 0);
		equipBtn.SetActive(isEquip == 0);
		downBtn.SetActive(isEquip == 2);

		box.spriteName = ItemConstants.getBoxNameByQuality(info.quality);
		itemName.text = ItemConstants.getColorNameByQuality(info.baseInfo.name, Convert.ToInt32(info.baseInfo.effect_base) + 1) + " + " + info.level;

		ItemInfo onInfo = Data.equip.getEquipOn(info.baseInfo.equip_type, nowMajor);
		Res.showItemIcon(icon, info);
		starTxt.text = "+" + info.level;
		_index = index;
		if (_index == 0)
		{
			main.gameGuide.bind(equipBtn.gameObject, 24006);
		}

		int scoreCount = 0;
		if (onInfo != null)
		{
			// Compares only when something is worn in this slot for this type; otherwise the
			// difference stays 0 and the plain text is used.
			scoreCount = info.cpi - onInfo.cpi;
		}

		// 1200 against a worn 1000 gives +200 with a green prefix; 900 gives -100 in red, where
		// the minus comes from the number itself.
		if (scoreCount > 0)
		{
			scoreTxt.text = string.Format(Manager.Language.GetString("EquipScrollItem.scoreTxt.state1"), info.cpi,
				"[00FF00]+", scoreCount);
		}
		else if (scoreCount < 0)
		{
			scoreTxt.text = string.Format(Manager.Language.GetString("EquipScrollItem.scoreTxt.state1"), info.cpi,
				"[FF0000]", scoreCount);
		}
		else
		{
			scoreTxt.text = string.Format(Manager.Language.GetString("EquipScrollItem.scoreTxt.state2"), info.cpi);
		}


		// Clears all lines so a reused row shows no stats of an earlier item.
		foreach (UILabel label in propList)
		{
			label.text = "";
		}

		Hashtable majorProps = info.getMajorProps();
		Hashtable minorProps = info.getMinorProps();
		// Merges major values into the minor table by key; majors 50 atk with minors 10 atk give
		// 60.
		foreach (DictionaryEntry major in majorProps)
		{
			int num = minorProps.ContainsKey(major.Key) ? (int)minorProps[major.Key] : 0;
			num = (int)major.Value + num;
			minorProps[major.Key] = num;
		}

		int idx = 0;
		string[] arrString = new string[minorProps.Count];
		int[] arrInt = new int[minorProps.Count];
		minorProps.Keys.CopyTo(arrString, 0);
		minorProps.Values.CopyTo(arrInt, 0);
		// Ascending sort with names carried along, then both reversed, lists the largest stat
		// first.
		Array.Sort(arrInt, arrString);
		Array.Reverse(arrInt);
		Array.Reverse(arrString);
		for (int i = 0; i < arrString.Length; i++)
		{
			UILabel label = (UILabel)propList[idx];
			label.gameObject.SetActive(true);
			label.text = Manager.Language.GetString("Equip.prop." + arrString[i]) + "+" + arrInt[i];
			idx++;
		}
	}
}
