/*
 * Drives the bag screen. On enable it registers server callbacks for listing, using, selling,
 * merging and locking items, then requests the item list; each reply refreshes the shared bag data
 * and redraws the current tab. Tabs 1 to 5 map to item categories through showGroupItem, which
 * fills a LoopScrollView with BagItemData wrappers sorted by one of the comparers below. Row
 * clicks, and the first row of each fill, go through showDetail, which scales the chosen row and
 * hands its ItemInfo to the detail panel. The chosen row stays in lastSelect for the next
 * selection and the lock reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using LitJson;

/// <summary>
/// 背包界面
/// </summary>
public class Bag : BaseMonoBehaviour {
	/// <summary>
	/// 道具按钮
	/// </summary>
	public GameObject itemsBtn;

	/// <summary>
	/// 返回按钮
	/// </summary>
	public GameObject returnBtn;

	/// <summary>
	/// 出售按钮
	/// </summary>
	public GameObject autoBtn;

	/// <summary>
	/// 分类按钮
	/// </summary>
	public GameObject itemBtns;

	public UILabel bagText;

	public LoopScrollView scroll;

	public BagDetailItem detail;

	/// <summary>
	/// Row currently highlighted; null until the first showDetail call.
	/// </summary>
	private GameObject lastSelect;

	public SellPanel sellPanel;

	public TipSign pieceTip;

	public CollectBattleResultPanel collectBattleResultPanel;

	/// <summary>
	/// Current tab number as text, "1" to "5"; kept so redraws after server replies return to the
	/// same tab.
	/// </summary>
	private string itemType = "1";

	private UILabel title;
	
	private UILabel autoBtnTxt;
	
	private void InitPanel()
	{
		this.title  = transform.FindChild("bagTxt").GetComponent<UILabel>();
		this.autoBtnTxt = autoBtn.transform.FindChild("Label").GetComponent<UILabel>();
		this.InitDefaultUIlabel();
	}
	
	
	private void InitDefaultUIlabel()
	{
		this.title.text = Manager.Language.GetString("Bag.title", string.Empty);
		this.autoBtnTxt.text = Manager.Language.GetString("Bag.autoBtnTxt", string.Empty);
		for(int i=1 ; i<=5 ; i++){
			// Paths are built as "tabBtn" + i plus a child path, e.g. i = 3 gives
			// "tabBtn3/Animation/highLight/Label"; the gray label copies the same localized text
			// "Bag.itemBtnTxt.3".
			UILabel highLight = itemBtns.transform.FindChild(string.Format("{0}{1}","tabBtn" + i, "/Animation/highLight/Label")).GetComponent<UILabel>();
			UILabel gray = itemBtns.transform.FindChild(string.Format("{0}{1}", "tabBtn" + i, "/Animation/gray/Label")).GetComponent<UILabel>(); 
			highLight.text = Manager.Language.GetString(string.Format("Bag.itemBtnTxt.{0}",i), string.Empty);
			gray.text = highLight.text;
		}
	}
	
	

	void Awake() {
		// InitPanel runs before the handlers are attached, so labels are set before any click is
		// handled.
		InitPanel ();
		UIEventListener.Get (itemsBtn).onClick = ButtonClick;
		UIEventListener.Get (returnBtn).onClick = ButtonClick;
		UIEventListener.Get (autoBtn).onClick = AutoClick;
		for (int i = 1; i <= 5; i++) {
			// Each tab button's name carries its tab number, which GroupClick reads back.
			UIEventListener.Get(itemBtns.transform.FindChild("tabBtn"+i).gameObject).onClick = GroupClick;
		}
	}

	void GroupClick(GameObject button) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Strips the "tabBtn" prefix from the clicked object's name, so "tabBtn4" yields "4".
		showGroupItem (button.name.Substring ("tabBtn".Length));
	}

	void showGroupItem(string type) {
		this.itemType = type;
		// Tab "1" shows every non-equipment item; a value outside "1" to "5" is still stored in
		// itemType but redraws nothing.
		switch (type) {
			case "1":
				showItems();
				break;
			case "2":
				showItemByType(ItemInfo.TypeHero);
				break;
			case "3":
				showItemByType(ItemInfo.TypeStuff);
				break;
			case "4":
				// Opening the piece tab hides the piece badge and zeroes the shared counter, so
				// updateItems shows no badge until the bag data sets it again.
				pieceTip.hide();
				Data.bag.pieceTip = 0;
				showItemByType(ItemInfo.TypePiece);
				break;
			case "5":
				showItemByType(ItemInfo.TypeEquip);
				break;
		}
	}

	void ButtonClick(GameObject button) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (button == itemsBtn) {
			// The items button redraws whichever tab was last selected.
			showGroupItem(itemType);
		} else if (button == returnBtn) {
			main.showIndexPanel ();
		}
	}


	void AutoClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		int level = 0;
		// Takes the level of the first VIP entry the enumeration yields with bag_item_auto set to
		// 1; if none has it, level stays 0 and every role passes the check.
		foreach (DictionaryEntry entry in Cache.VipList) {
			vip temp = (vip)entry.Value;
			if (temp.bag_item_auto == 1) {
				level = temp.level;
				break;
			}
		}
		if (Data.role.vip < level) {
			main.showVipWarningPanel(level);
			return;
		}

		// Builds "data" as "id:count" pairs joined by ";", where count is how many merges the
		// stack allows, e.g. needNum 10 and num 25 give 25/10 = 2 by integer division, so "id:2".
		ArrayList list = Data.bag.getItemByType (ItemInfo.TypePiece);
		bool first = true;
		JsonData param = new JsonData ();
		foreach (ItemInfo temp in list) {
			if (!string.IsNullOrEmpty (temp.baseInfo.compose)) {
				// The first colon-separated part of compose is the number of pieces each merge
				// needs.
				int needNum = Convert.ToInt32 (StringUtil.Split (temp.baseInfo.compose, ":") [0]);
				if (temp.num >= needNum) {
					if (first) {
						param["data"] = temp.baseInfo.id + ":" + temp.num/needNum;
						first = false;
					} else {
						param["data"] = param["data"] + ";" + temp.baseInfo.id + ":" + temp.num/needNum;
					}
				}
			}
		}
		if (string.IsNullOrEmpty (param.ToJson ())) {
			Tip.show (Manager.Language.GetString("Bag.AutoClick.tip", string.Empty), 20);//当前没有可合成碎片
		} else {
			Socket.Send (CMD.RoleItem_mergex, param);
		}
	}

	void OnEnable() {
		// Use, sell, merge and batch merge share useCallBack because each reply only needs a
		// redraw plus the optional combo panel.
		if (Socket != null) {
			Socket.addCallBack (CMD.RoleItem_list, listCallBack);
			Socket.addCallBack (CMD.RoleItem_use, useCallBack);
			Socket.addCallBack (CMD.RoleItem_sell, useCallBack);
			Socket.addCallBack (CMD.RoleItem_merge, useCallBack);
			Socket.addCallBack (CMD.RoleItem_mergex, useCallBack);
			Socket.addCallBack (CMD.RoleItem_lock, lockCallBack);
			// The list request goes out after the callbacks are registered, so its reply reaches
			// listCallBack.
			Socket.Send (CMD.RoleItem_list);
			pieceTip.show(Data.bag.pieceTip, true);
		}
	}

	void useCallBack(JsonData msg) {
		this.updateItems ();
		// A reply whose data holds a non-empty "combo" opens the collection result panel after the
		// redraw.
		IDictionary data = msg ["data"];
		if (data.Contains ("combo") && msg ["data"] ["combo"].Count != 0) {
			collectBattleResultPanel.show(msg ["data"] ["combo"]);
		}
	}

	public void listCallBack(JsonData msg) {
		// Replaces the shared bag data with the server list before redrawing.
		Data.bag.initData (msg ["data"]);
		this.updateItems ();
	}

	public void lockCallBack(JsonData msg) {
		int itemid = (int)msg["data"]["itemid"];
		// Flips the lock flag on the row stored in lastSelect, then syncs that row's lock sign and
		// the detail panel's lock sprite.
		BagItem vo = this.lastSelect.GetComponent<BagItem>();
		vo.info.is_lock = vo.info.is_lock == 1 ? 0 : 1;
		vo.lockSign.SetActive (vo.info.is_lock == 1);
		detail.lockSp.SetActive (detail.info.is_lock == 1);
	}

	void updateItems(){
		bagText.text = Data.bag.itemList.Count.ToString ();
		pieceTip.show(Data.bag.pieceTip, true);
		showGroupItem (itemType);
		// The auto button is hidden below the level stored under "dungeon_auto_level", e.g. a
		// value of 20 hides it for a level 19 role.
		setting_info info = (setting_info)Cache.SettingInfo["dungeon_auto_level"];
		if(Data.role.level < System.Convert.ToInt32(info.value)){
			autoBtn.SetActive(false);
		}else{
			autoBtn.SetActive(true);
		}

	}

	void OnDisable() {
		if (Socket != null) {
			Socket.removeCallBack (CMD.RoleItem_list, listCallBack);
			Socket.removeCallBack (CMD.RoleItem_use, useCallBack);
			Socket.removeCallBack (CMD.RoleItem_sell, useCallBack);
			Socket.removeCallBack (CMD.RoleItem_merge, useCallBack);
			Socket.removeCallBack (CMD.RoleItem_mergex, useCallBack);
			Socket.removeCallBack (CMD.RoleItem_lock, lockCallBack);
		}
	}

	void showItemByType(int type,string filter="") {
		// Any non-empty filter swaps the type list for the usable-items list, while type still
		// picks the comparer.
		ArrayList list = filter == string.Empty?Data.bag.getItemByType(type):Data.bag.getUseItems();
		if (ItemInfo.TypePiece == type) {
			// The piece tab puts mergeable pieces first; other tabs order by category rank plus
			// quality.
			list.Sort(new ItemPieceCompare());
		} else {
			list.Sort(new ItemCompare());
		}
		// Old rows are cleared before the new data is handed to the scroll view.
		scroll.removeItems ();
		List<LoopItemData> items = new List<LoopItemData> ();
		foreach (ItemInfo temp in list) {
			LoopItemData itemData = new BagItemData(temp);
			items.Add(itemData);
		}
		scroll.Init (items, OnItemInit);
		scroll.Reposition ();
	}

	private void OnItemInit(LoopItemObject item, LoopItemData data, int index) {
		// Called for each row the scroll view builds; the selection marker is reset before the row
		// is filled.
		UIEventListener.Get(item.widget.gameObject).onClick = OnItemClick;
		BagItemData vo = data as BagItemData;
		BagItem itemScript = item.widget.GetComponent<BagItem>();
		itemScript.select.SetActive (false);
		if (vo != null) {
			itemScript.show(vo.info);
		}
		// The row built for index 0 becomes the selection, so each refill selects the first item
		// and updates the detail panel.
		if (index == 0) {
			showDetail(item.widget.gameObject);
		}
	}


	void OnUseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.clickStone);
		// Looks up the BagItem among the button's parents; only usable items send a single-use
		// request.
		BagItem item = go.GetComponentInParent<BagItem>();
		if (item.info.baseInfo.can_use == 1) {
			JsonData param = new JsonData();
			param["id"] = item.info.id;
			param["num"] = "1";
			Socket.Send (CMD.RoleItem_use, param);
		} else {
			MonoBehaviour.print ("显示球员经验面板");
		}
	}

	/// <summary>
	/// 道具点击
	/// </summary>
	/// <param name="go">Go.</param>
	void OnItemClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		showDetail (go);
	}


	/// <summary>
	/// 显示详细，动画效果必须写在这里
	/// </summary>
	/// <param name="go">Go.</param>
	void showDetail(GameObject go) {
		// Returns the previous row's marker and scale to 1 before the new row grows to 1.05.
		if (lastSelect != null) {
			BagItem last = this.lastSelect.GetComponent<BagItem> ();
			last.select.gameObject.SetActive (false);
			tweenScale (this.lastSelect, 1f);
		}
		this.lastSelect = go;
		tweenScale (this.lastSelect, 1.05f);
		BagItem item = go.GetComponent<BagItem> ();
		item.select.gameObject.SetActive (true);
		this.detail.show (item.info);
	}

	#region
	void tweenScale(GameObject go,float scale){
		// Starts from the current scale, so a new 0.1 second tween continues from wherever an
		// interrupted one stopped.
		TweenScale ts = MovieUtils.getComponent<TweenScale> (go);
		ts.duration = 0.1f;
		ts.from = ts.transform.localScale;
		ts.to = new Vector3 (scale, scale, scale);
		ts.ResetToBeginning ();
		ts.PlayForward();
	}
	#endregion

	/// <summary>
	/// Sort 1 orders by quality ascending, 2 descending, and any other value keeps the list order;
	/// the tab buttons are hidden.
	/// </summary>
	void showItemByEquipType(string type, int sort = 0) {
		if (type == string.Empty) {
			type = ItemInfo.EquipAll;
		}
		itemBtns.SetActive (false);
		ArrayList list = Data.bag.getEquipByType (type);
		if(sort == 1){
			list.Sort(new EquipCompare());
		}else if(sort == 2){
			list.Sort(new EquipCompare());
			list.Reverse();
		}
		scroll.removeItems ();
	}

	void showItems() {
		showItemByType (ItemInfo.TypeNotEquip);
	}

	void showItemsFilter(string filter) {
		showItemByType (ItemInfo.TypeNotEquip, filter);
	}

	void showSellPanel(ItemInfo info) {
		sellPanel.show (info);
	}

}

/// <summary>
/// Orders items by appraise ascending.
/// </summary>
internal class EquipCompare : IComparer {

	#region IComparer implementation
	
	public int Compare (object x, object y)
	{
		ItemInfo first = (ItemInfo)x;
		ItemInfo second = (ItemInfo)y;
		return first.baseInfo.appraise - second.baseInfo.appraise;
	}

	#endregion
}

/// <summary>
/// Returns secondValue - firstValue, so items with a higher getValue sort first.
/// </summary>
internal class ItemCompare : IComparer {
	#region IComparer implementation
	public int Compare (object x, object y)
	{
		ItemInfo first = (ItemInfo)x;
		ItemInfo second = (ItemInfo)y;
		int firstValue = getValue (first);
		int secondValue = getValue (second);
		return secondValue - firstValue;
	}

	/// <summary>
	/// Category ranks step by 10 and appraise is added, e.g. a hero card with appraise 3 scores 93
	/// and a piece with appraise 5 scores 85, so quality orders items within a category.
	/// </summary>
	public int getValue(ItemInfo info) {
		int value;
		if (info.baseInfo.type == ItemInfo.TypeGift) {
			value = 110;
		}else if (info.baseInfo.type == ItemInfo.TypeChest) {
			value = 100;
		}else if (info.baseInfo.type == ItemInfo.TypeHero) {
			value = 90;
		}else if (info.baseInfo.type == ItemInfo.TypePiece) {
			value = 80;
		}else if (info.baseInfo.type == ItemInfo.TypeStuff) {
			value = 70;
		}else if (info.baseInfo.type == ItemInfo.TypeEquip) {
			value = 60;
		}else {
			value = 50;
		}
		value += info.baseInfo.appraise;//根据品质调序
		return value;
	}

	#endregion
}

internal class ItemPieceCompare : IComparer {
	#region IComparer implementation
	public int Compare (object x, object y)
	{
		ItemInfo first = (ItemInfo)x;
		ItemInfo second = (ItemInfo)y;
		// A piece without compose needs int.MaxValue, so it never counts as mergeable; mergeable
		// items (1) sort before the rest (0), with no order among equals.
		int firstCount = string.IsNullOrEmpty (first.baseInfo.compose) ? int.MaxValue : Convert.ToInt32 (StringUtil.Split (first.baseInfo.compose, ":") [0]);
		int secondCount = string.IsNullOrEmpty (second.baseInfo.compose) ? int.MaxValue : Convert.ToInt32 (StringUtil.Split (second.baseInfo.compose, ":") [0]);
		int firstValue = first.num >= firstCount? 1 : 0;
		int secondValue = second.num >= secondCount? 1 : 0;
		return secondValue - firstValue;
	}
	#endregion
}

public class BagItemData : LoopItemData{
	
	public ItemInfo info;
	
	public string name="-1";
	
	public BagItemData(ItemInfo minfo) {
		info = minfo;
	}
}
