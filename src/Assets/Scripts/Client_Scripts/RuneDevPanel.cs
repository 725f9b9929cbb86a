/*
 * Lists the player's runes in a looping scroll view and hands each entry to a RuneDevItem row.
 * Runes are sorted with equipped runes first, then by higher canUpgrade, then by higher cpi. show
 * rebuilds the list from Data.worldwarrune.runeList and can move one rune id to the top. Once
 * SelectRuneList has stored a nonzero filter, show reapplies that filter instead. While enabled,
 * the panel listens for the upgrade-rune reply, refreshes the rune data and redraws with the
 * upgraded rune first; with no runes, a placeholder button switches to the workshop panel.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class RuneDevPanel : BaseMonoBehaviour
{
	public class RuneDevItemData : LoopItemData
	{
		public WorldWarRuneData.RuneInfo hInfo;

		public RuneDevItemData(WorldWarRuneData.RuneInfo _hInfo)
		{
			hInfo = _hInfo;
		}
	}

	/// <summary>
	/// Returns a positive value when y should come before x. For example, x unequipped and y
	/// equipped gives num 0 and num2 1, so the result is 1 and y sorts first.
	/// </summary>
	internal class RuneDevCompare : IComparer
	{
		public int Compare(object x, object y)
		{
			WorldWarRuneData.RuneInfo runeInfo = (WorldWarRuneData.RuneInfo)x;
			WorldWarRuneData.RuneInfo runeInfo2 = (WorldWarRuneData.RuneInfo)y;
			// Reduces heroid to 0 or 1, so every equipped rune ranks the same whichever hero holds
			// it.
			int num = (runeInfo.heroid != 0) ? 1 : 0;
			int num2 = (runeInfo2.heroid != 0) ? 1 : 0;
			if (num2 - num > 0)
			{
				return 1;
			}
			if (num2 - num < 0)
			{
				return -1;
			}
			if (runeInfo2.canUpgrade - runeInfo.canUpgrade > 0)
			{
				return 1;
			}
			if (runeInfo2.canUpgrade - runeInfo.canUpgrade < 0)
			{
				return -1;
			}
			// Final tie-break puts higher cpi first: x.cpi 50 and y.cpi 80 return 30, so y comes
			// before x.
			return runeInfo2.cpi - runeInfo.cpi;
		}
	}

	public LoopScrollView list;

	public UILabel topLeftTxt;

	public UIScrollBar scrollBar;

	public RuneOtherPanel otherPanel;

	public GameObject popupList;

	private GameObject emptyGo;

	private GameObject emptyBtn;

	private UILabel emptyTxt;

	private UILabel emptyBtnTxt;

	/// <summary>
	/// Scroll position captured by setScrollBar and put back at the end of an unfiltered show.
	/// </summary>
	private float currentvalue;

	/// <summary>
	/// True while any nonzero filter is active; it makes show go through SelectRuneList.
	/// </summary>
	private bool isSel;

	private int currentQuality;

	private int currentShape;

	private int currentSuit;

	private void Awake()
	{
		emptyGo = base.transform.FindChild("emptyGo").gameObject;
		emptyBtn = emptyGo.transform.FindChild("EmptyBtn").gameObject;
		emptyBtnTxt = emptyBtn.transform.FindChild("btnTxt").GetComponent<UILabel>();
		emptyTxt = emptyGo.transform.FindChild("emptyTxt").GetComponent<UILabel>();
		UIEventListener.Get(emptyBtn).onClick = onClick;
		emptyTxt.maxWidth = 200;
		emptyTxt.text = Manager.Language.GetString("RuneEcmPanel.emptyTxt");
		emptyBtnTxt.text = Manager.Language.GetString("RuneEcmPanel.emptyBtnTxt");
	}

	private void onClick(GameObject go)
	{
		main.hideRunePanel();
		main.showWorkShopPanel();
	}

	private void OnEnable()
	{
		otherPanel.Reset(2);
		// Each time the panel is enabled it starts unfiltered.
		isSel = false;
		if ((bool)Socket)
		{
			// The callback is registered only while enabled and removed in OnDisable, so upgrade
			// replies redraw the list only while it is showing.
			Socket.addCallBack(CMD.WorldWar_upgradeRune, OnRefreshRune);
		}
	}

	private void OnDisable()
	{
		if ((bool)Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_upgradeRune, OnRefreshRune);
		}
	}

	public void setScrollBar()
	{
		currentvalue = scrollBar.value;
	}

	/// <summary>
	/// Shows a success tip and updates the enchant stone count. It then merges the server's rune
	/// data and redraws with the upgraded rune (data.id) placed first.
	/// </summary>
	private void OnRefreshRune(JsonData msg)
	{
		Tip.show(Manager.Language.GetString("RuneEcmPanel.upSucc"), 20);
		topLeftTxt.text = Data.bag.getItemCount("enchant_stone").ToString();
		Data.worldwarrune.RefreshRuneList(msg["data"]);
		int id = (int)msg["data"]["id"];
		show(id);
	}

	public void show(int id = 0)
	{
		// Visibility follows the full rune list, not the filtered result, so a filter that matches
		// nothing shows an empty list without the placeholder.
		emptyGo.SetActive(Data.worldwarrune.runeList.Count == 0);
		if (isSel)
		{
			SelectRuneList(currentQuality, currentShape, currentSuit);
			return;
		}
		Data.worldwarrune.runeList.Sort(new RuneDevCompare());
		this.list.removeItems();
		topLeftTxt.text = Data.bag.getItemCount("enchant_stone").ToString();
		List<LoopItemData> list = new List<LoopItemData>();
		int count = Data.worldwarrune.runeList.Count;
		// The matching rune is inserted at index 0 and the others keep sorted order. Sorted [A, B,
		// C] with C's id gives [C, A, B]; if no rune matches, the order stays sorted.
		if (id != 0)
		{
			for (int i = 0; i < count; i++)
			{
				WorldWarRuneData.RuneInfo runeInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
				if (runeInfo.id == id)
				{
					list.Insert(0, new RuneDevItemData(runeInfo));
				}
				else
				{
					RuneDevItemData item = new RuneDevItemData(runeInfo);
					list.Add(item);
				}
			}
		}
		else
		{
			for (int j = 0; j < count; j++)
			{
				WorldWarRuneData.RuneInfo runeInfo2 = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[j];
				RuneDevItemData item2 = new RuneDevItemData(runeInfo2);
				list.Add(item2);
			}
		}
		this.list.Init(list, OnItemInit);
		this.list.Reposition();
		// Only this unfiltered path restores the saved scroll position.
		scrollBar.value = currentvalue;
	}

	/// <summary>
	/// A zero criterion means any value. A rune is listed only if its static info, looked up by
	/// sysid, matches every nonzero criterion. The criteria are stored so later show calls reuse
	/// them.
	/// </summary>
	public void SelectRuneList(int quality, int shape, int suit)
	{
		this.list.removeItems();
		List<LoopItemData> list = new List<LoopItemData>();
		Data.worldwarrune.runeList.Sort(new RuneDevCompare());
		bool flag = quality == 0;
		bool flag2 = shape == 0;
		bool flag3 = suit == 0;
		currentQuality = quality;
		currentShape = shape;
		currentSuit = suit;
		// All three zero clears isSel, so show returns to the unfiltered path.
		isSel = !(flag && flag2 && flag3);
		for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
		{
			WorldWarRuneData.RuneInfo runeInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
			wow_rune_info wow_rune_info = (wow_rune_info)Cache.WowRuneInfoList[runeInfo.sysid];
			bool flag4 = flag || wow_rune_info.quality == quality;
			bool flag5 = flag2 || wow_rune_info.shape == shape;
			bool flag6 = flag3 || wow_rune_info.suit_id == suit;
			if (flag4 && flag5 && flag6)
			{
				RuneDevItemData item = new RuneDevItemData(runeInfo);
				list.Add(item);
			}
		}
		this.list.Init(list, OnItemInit);
		this.list.Reposition();
	}

	/// <summary>
	/// Binds a recycled row to its rune and passes this panel along.
	/// </summary>
	private void OnItemInit(LoopItemObject item, LoopItemData data, int index)
	{
		RuneDevItemData runeDevItemData = data as RuneDevItemData;
		RuneDevItem component = item.widget.GetComponent<RuneDevItem>();
		if (runeDevItemData != null)
		{
			component.show(runeDevItemData.hInfo, this);
		}
	}
}
