/*
 * Shows one rune's details for enchanting and recasting. show fills the name, icon, cpi, main
 * properties scaled by upgrade level, and one slot per enchantable sub-property. It uses the
 * quality's enchant table to choose enchant mode (button plus material cost) or recast mode once
 * fully enchanted. In recast mode, clicking a slot highlights it and stores it in proSlot; recast
 * is enabled only if that slot holds a property. The buttons send enchant or recast requests with
 * the rune id, recast adding the slot; clicking the row opens runeMsgPanel.
 */
using System.Collections;
using LitJson;
using UnityEngine;

public class RuneEcmItem : BaseMonoBehaviour
{
	public WorldWarRuneData.RuneInfo _info;

	public GameObject btnEcm;

	public GameObject btnRes;

	public UISprite runeBg;

	public UISprite runeIcon;

	public UILabel runeNameTxt;

	public UILabel runeHeroNameTxt;

	public UILabel runeFumoValue;

	public UILabel runeUpValue;

	public UILabel runeFightNum;

	public UILabel constTxt;

	public UILabel runeEcmValueTxt;

	private int optType;

	/// <summary>
	/// Chosen sub-property slot, 1-based; it is sent as pos with the recast request.
	/// </summary>
	private int proSlot;

	/// <summary>
	/// True only when the rune has reached its quality's enchant_num; slot clicks are ignored
	/// otherwise.
	/// </summary>
	private bool canRes;

	/// <summary>
	/// Quality of each slot's enchanted property, indexed by slot minus one. Empty slots hold 0.
	/// </summary>
	private int[] qualitys;

	/// <summary>
	/// Material quantity from the wow_recast_material setting, shown as the recast cost.
	/// </summary>
	private int recastCon;

	private int toggleGroup;

	public UILabel[] mainProList;

	public Transform secondProList;

	public RuneMsgPanel runeMsgPanel;

	/// <summary>
	/// Runs on every show. The handlers are assigned with =, so repeated calls replace them rather
	/// than stacking.
	/// </summary>
	private void Init()
	{
		UIEventListener.Get(base.gameObject).onClick = OnClicked;
		UIEventListener.Get(btnEcm).onClick = OnClicked;
		UIEventListener.Get(btnRes).onClick = OnClicked;
		btnEcm.transform.FindChild("Label").GetComponent<UILabel>().text = Manager.Language.GetString("RuneEcmItem.btnEcmTxt");
		btnRes.transform.FindChild("Label").GetComponent<UILabel>().text = Manager.Language.GetString("RuneEcmItem.btnResTxt");
		runeFightNum.transform.parent.GetComponent<UILabel>().text = Manager.Language.GetString("RunePanel.gradeTxt");
		setting_info setting_info = (setting_info)Cache.SettingInfo["wow_recast_material"];
		recastCon = (int)ResInfo.str2item(setting_info.value).num;
		for (int i = 0; i < secondProList.childCount; i++)
		{
			UIEventListener.Get(secondProList.GetChild(i).gameObject).onClick = OnProBtnClicked;
		}
	}

	private void OnClicked(GameObject go)
	{
		if (base.gameObject == go)
		{
			runeMsgPanel.show(_info);
			return;
		}
		if (btnEcm == go)
		{
			JsonData jsonData = new JsonData();
			jsonData["id"] = _info.id;
			Socket.Send(CMD.WorldWar_enchantRune, jsonData);
			return;
		}
		// Clicks on any other object are ignored.
		if (!(btnRes == go))
		{
			return;
		}
		JsonData jsonData2 = new JsonData();
		jsonData2["id"] = _info.id;
		jsonData2["pos"] = proSlot;
		Socket.Send(CMD.WorldWar_recastRune, jsonData2);
	}

	private void OnProBtnClicked(GameObject go)
	{
		if (!canRes)
		{
			return;
		}
		go.transform.FindChild("Border").gameObject.SetActive(true);
		hideBtn(go);
		// Reads the slot number from the child's name after its first four characters; a name
		// whose remainder is "3" gives proSlot 3.
		proSlot = int.Parse(go.name.Substring(4));
		// qualitys stays null until the first show has run.
		if (qualitys == null)
		{
			return;
		}
		btnEcm.SetActive(false);
		btnRes.SetActive(true);
		// Quality 0 means the slot has no enchanted property, so there is nothing to recast and
		// the cost is hidden.
		if (qualitys[proSlot - 1] == 0 || !canRes)
		{
			btnRes.GetComponent<UIButton>().isEnabled = false;
			constTxt.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			btnRes.GetComponent<UIButton>().isEnabled = true;
			constTxt.gameObject.transform.parent.gameObject.SetActive(true);
			constTxt.text = recastCon.ToString();
		}
	}

	/// <summary>
	/// pos is the 1-based slot preselected when the rune opens in recast mode.
	/// </summary>
	public void show(WorldWarRuneData.RuneInfo info, int pos = 1)
	{
		base.gameObject.SetActive(true);
		Init();
		_info = info;
		wow_rune_info wow_rune_info = (wow_rune_info)Cache.WowRuneInfoList[info.sysid];
		runeNameTxt.text = ItemConstants.getColorNameByQuality(wow_rune_info.name, wow_rune_info.quality) + "+" + info.upgrade;
		runeFightNum.text = wow_rune_info.cpi.ToString();
		runeBg.spriteName = wow_rune_info.icon_2.ToString();
		runeBg.MakePixelPerfect();
		runeIcon.spriteName = wow_rune_info.icon_1.ToString();
		runeIcon.MakePixelPerfect();
		runeIcon.transform.localPosition = Data.worldwarrune.GetIconLocalPos(wow_rune_info.shape);
		string[] array = new string[6]
		{
			wow_rune_info.main_property,
			wow_rune_info.affiliated_property_1,
			wow_rune_info.affiliated_property_2,
			wow_rune_info.affiliated_property_3,
			wow_rune_info.affiliated_property_4,
			wow_rune_info.affiliated_property_5
		};
		// Each property is multiplied by 1 + effect / 100 for the current upgrade level; effect
		// 100 gives 2, so a base of 15 shows +30%.
		wow_rune_evolution wow_rune_evolution = (wow_rune_evolution)Cache.WowRuneEvolutionList[info.upgrade];
		float num = 1f;
		if (wow_rune_evolution != null)
		{
			num += wow_rune_evolution.effect / 100;
		}
		for (int i = 0; i < mainProList.Length; i++)
		{
			// Splits on both '_' and ':'. Only three-part entries are shown, using part 0 as the
			// property key and part 2 as the percent.
			string[] array2 = array[i].Split('_', ':');
			if (array2.Length != 3)
			{
				mainProList[i].text = string.Empty;
			}
			else
			{
				mainProList[i].text = string.Format("{0}+{1}%", Manager.Language.GetString(string.Format("Equip.prop.{0}", array2[0])), Mathf.CeilToInt(int.Parse(array2[2]) * num));
			}
		}
		btnEcm.SetActive(true);
		btnRes.SetActive(false);
		// enchant_num 0 disables enchanting. A count above the rune's enchant total allows another
		// enchant. Otherwise the rune is full and switches to recast mode.
		wow_rune_enchant wow_rune_enchant = (wow_rune_enchant)Cache.WowRuneEnchantList[wow_rune_info.quality];
		if (wow_rune_enchant.enchant_num == 0)
		{
			canRes = false;
			btnEcm.GetComponent<UIButton>().isEnabled = false;
			constTxt.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else if (wow_rune_enchant.enchant_num > info.enchant)
		{
			canRes = false;
			btnEcm.GetComponent<UIButton>().isEnabled = true;
			optType = 1;
			constTxt.gameObject.transform.parent.gameObject.SetActive(true);
			string[] array3 = new string[6]
			{
				wow_rune_enchant.material_1,
				wow_rune_enchant.material_2,
				wow_rune_enchant.material_3,
				wow_rune_enchant.material_4,
				wow_rune_enchant.material_5,
				wow_rune_enchant.material_6
			};
			// The enchant count indexes the next material: with 2 enchants done, material_3 gives
			// the cost.
			ItemInfo itemInfo = ResInfo.str2item(array3[info.enchant]);
			constTxt.text = itemInfo.num.ToString();
		}
		else
		{
			canRes = true;
			btnEcm.GetComponent<UIButton>().isEnabled = false;
			optType = 2;
			constTxt.gameObject.transform.parent.gameObject.SetActive(false);
		}
		if (info.heroid != 0)
		{
			// Names the equipped hero by looking up heroid in the hero table.
			HeroInfo hero = (HeroInfo)Data.hero.heroHash[_info.heroid];
			runeHeroNameTxt.text = string.Format(Manager.Language.GetString("RuneListItem.isEquiping"), HeroConstants.getHeroName(hero));
		}
		runeHeroNameTxt.gameObject.transform.parent.gameObject.SetActive(info.heroid != 0);
		runeFumoValue.text = string.Format("{0}/{1}", info.enchant, wow_rune_enchant.enchant_num);
		runeEcmValueTxt.text = string.Format(Manager.Language.GetString("RunePanel.EcmTxt"), info.enchant, wow_rune_enchant.enchant_num);
		runeUpValue.text = "+" + info.upgrade;
		// Reset on every show so slot qualities from a previously shown rune do not carry over.
		qualitys = new int[6];
		if (info.pro_ex != null)
		{
			Hashtable runeProHash = Data.worldwarrune.GetRuneProHash(info.pro_ex);
			// Slot j shows property key j+1 if present. Slots past enchant_num are hidden and the
			// rest show the can-enchant prompt. With enchant_num 3 and only key 1 set, slot 1 is
			// filled, slots 2 and 3 prompt, and later slots hide.
			for (int j = 0; j < secondProList.childCount; j++)
			{
				UILabel component = secondProList.GetChild(j).FindChild("Key").GetComponent<UILabel>();
				UILabel component2 = secondProList.GetChild(j).FindChild("Value").GetComponent<UILabel>();
				UILabel component3 = secondProList.GetChild(j).FindChild("Ecm").GetComponent<UILabel>();
				if (runeProHash.Contains(j + 1))
				{
					secondProList.GetChild(j).gameObject.SetActive(true);
					WorldWarRuneData.RunePro runePro = (WorldWarRuneData.RunePro)runeProHash[j + 1];
					component.text = Manager.Language.GetString(string.Format("Equip.prop.{0}", runePro.prop));
					component2.text = ItemConstants.getColorNameByQuality("+" + runePro.value, runePro.quality);
					component3.text = string.Empty;
					qualitys[j] = runePro.quality;
				}
				else if (j + 1 > wow_rune_enchant.enchant_num)
				{
					secondProList.GetChild(j).gameObject.SetActive(false);
				}
				else
				{
					secondProList.GetChild(j).gameObject.SetActive(true);
					component.text = string.Empty;
					component2.text = string.Empty;
					component3.text = Manager.Language.GetString("RunePanel.canEcmTxt");
				}
			}
		}
		else
		{
			for (int k = 0; k < secondProList.childCount; k++)
			{
				UILabel component4 = secondProList.GetChild(k).FindChild("Key").GetComponent<UILabel>();
				UILabel component5 = secondProList.GetChild(k).FindChild("Value").GetComponent<UILabel>();
				UILabel component6 = secondProList.GetChild(k).FindChild("Ecm").GetComponent<UILabel>();
				if (k + 1 > wow_rune_enchant.enchant_num)
				{
					secondProList.GetChild(k).gameObject.SetActive(false);
				}
				else
				{
					secondProList.GetChild(k).gameObject.SetActive(true);
					component4.text = string.Empty;
					component5.text = string.Empty;
					component6.text = Manager.Language.GetString("RunePanel.canEcmTxt");
				}
			}
		}
		// Clears every border first. Recast mode then preselects slot pos, which must be between 1
		// and the child count.
		hideBtn();
		if (canRes)
		{
			OnProBtnClicked(secondProList.GetChild(pos - 1).gameObject);
		}
	}

	/// <summary>
	/// Turns on the border of go only; passing null clears every border.
	/// </summary>
	private void hideBtn(GameObject go = null)
	{
		for (int i = 0; i < secondProList.childCount; i++)
		{
			if (go != null && secondProList.GetChild(i).gameObject == go)
			{
				secondProList.GetChild(i).FindChild("Border").gameObject.SetActive(true);
			}
			else
			{
				secondProList.GetChild(i).FindChild("Border").gameObject.SetActive(false);
			}
		}
	}
}
