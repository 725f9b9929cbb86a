/*
 * Lets the player choose material runes for upgrading one target rune. show lists unequipped runes
 * with the target's sysid, excluding the target itself, and reads the required material count from
 * the evolution table. Each RuneDevSelectItem toggles and reports through setRune, which keeps
 * selRuneId and the counter label in step. OK sends the target id and the chosen ids as the
 * upgrade-rune request. Disabling the panel clears every rune's devSelect flag.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class RuneDevSelPanel : BaseMonoBehaviour
{
	public class RuneDevSelectItemData : LoopItemData
	{
		public WorldWarRuneData.RuneInfo hInfo;

		public RuneDevSelectItemData(WorldWarRuneData.RuneInfo _hInfo)
		{
			hInfo = _hInfo;
		}
	}

	public LoopScrollView list;

	public GameObject btnClose;

	public GameObject btnOk;

	public UILabel selectTxt;

	/// <summary>
	/// Ids of the chosen material runes. It is recreated by every show, so setRune and OK depend on
	/// show having run first.
	/// </summary>
	private List<int> selRuneId;

	/// <summary>
	/// Number of material runes the next upgrade step requires; OK is enabled only when the
	/// selection equals it.
	/// </summary>
	private int needNum;

	/// <summary>
	/// Target rune being upgraded; its id is sent with the request.
	/// </summary>
	public WorldWarRuneData.RuneInfo _info;

	private UILabel titleTxt;

	private UILabel tipTxt;

	private UILabel okbtnTxt;

	private void Awake()
	{
		titleTxt = base.transform.FindChild("Title/Label").GetComponent<UILabel>();
		tipTxt = base.transform.FindChild("Tip").GetComponent<UILabel>();
		okbtnTxt = base.transform.FindChild("Down/Bg/BtnOk/Label").GetComponent<UILabel>();
		titleTxt.text = Manager.Language.GetString("RuneDevSelPanel.title");
		tipTxt.text = Manager.Language.GetString("RuneDevSelPanel.tipTxt");
		okbtnTxt.text = Manager.Language.GetString("BtnEnsure");
	}

	private void Start()
	{
		UIEventListener.Get(btnClose).onClick = OnClicked;
		UIEventListener.Get(btnOk).onClick = OnClicked;
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
		// Clears devSelect on every rune so rows drawn on the next opening match the selRuneId
		// list that show empties.
		for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
		{
			WorldWarRuneData.RuneInfo runeInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
			runeInfo.devSelect = false;
		}
	}

	private void OnClicked(GameObject go)
	{
		if (btnClose == go)
		{
			base.gameObject.SetActive(false);
			return;
		}
		if (btnOk == go)
		{
			// Joins the ids with commas, so [5, 9, 12] becomes "5,9,12".
			string text = string.Empty;
			for (int i = 0; i < selRuneId.Count; i++)
			{
				if (i == 0)
				{
					text += selRuneId[i];
				}
				else
				{
					text = text + "," + selRuneId[i];
				}
			}
			JsonData jsonData = new JsonData();
			jsonData["id"] = _info.id;
			jsonData["data"] = text;
			Socket.Send(CMD.WorldWar_upgradeRune, jsonData);
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Adding appends without a duplicate check, and removing happens only when the id is present.
	/// The new count then drives UpdateSelTxt.
	/// </summary>
	public void setRune(int id, bool add)
	{
		if (add)
		{
			selRuneId.Add(id);
		}
		else if (selRuneId.Contains(id))
		{
			selRuneId.Remove(id);
		}
		UpdateSelTxt();
	}

	public void show(WorldWarRuneData.RuneInfo info)
	{
		base.gameObject.SetActive(true);
		_info = info;
		selRuneId = new List<int>();
		this.list.removeItems();
		List<LoopItemData> list = new List<LoopItemData>();
		int count = Data.worldwarrune.runeList.Count;
		for (int i = 0; i < count; i++)
		{
			WorldWarRuneData.RuneInfo runeInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
			// Only unequipped runes of the same sysid, other than the target, are offered.
			if (runeInfo.heroid == 0 && runeInfo.sysid == info.sysid && runeInfo.id != info.id)
			{
				RuneDevSelectItemData item = new RuneDevSelectItemData(runeInfo);
				list.Add(item);
			}
		}
		this.list.Init(list, OnItemInit);
		this.list.Reposition();
		// upgrade 0 uses entry 1; the top level (upgrade equal to the table count) uses its own
		// entry; any other level uses the next entry. With 10 entries, upgrade 3 reads entry 4 and
		// upgrade 10 reads entry 10.
		int count2 = Cache.WowRuneEvolutionList.Count;
		if (info.upgrade == 0)
		{
			wow_rune_evolution wow_rune_evolution = (wow_rune_evolution)Cache.WowRuneEvolutionList[1];
			needNum = wow_rune_evolution.material_num;
		}
		else
		{
			wow_rune_evolution wow_rune_evolution2 = (wow_rune_evolution)Cache.WowRuneEvolutionList[info.upgrade];
			if (info.upgrade == count2)
			{
				needNum = wow_rune_evolution2.material_num;
			}
			else
			{
				wow_rune_evolution wow_rune_evolution3 = (wow_rune_evolution)Cache.WowRuneEvolutionList[info.upgrade + 1];
				needNum = wow_rune_evolution3.material_num;
			}
		}
		UpdateSelTxt();
	}

	private void UpdateSelTxt()
	{
		selectTxt.text = string.Format(Manager.Language.GetString("RuneDevSelPanel.hasChoose"), selRuneId.Count, needNum);
		// The button is enabled only at an exact match, so choosing more runes than needed
		// disables it again.
		btnOk.GetComponent<UIButton>().isEnabled = selRuneId.Count == needNum;
	}

	private void OnItemInit(LoopItemObject item, LoopItemData data, int index)
	{
		RuneDevSelectItemData runeDevSelectItemData = data as RuneDevSelectItemData;
		RuneDevSelectItem component = item.widget.GetComponent<RuneDevSelectItem>();
		if (runeDevSelectItemData != null)
		{
			component.show(runeDevSelectItemData.hInfo, this);
		}
	}
}
