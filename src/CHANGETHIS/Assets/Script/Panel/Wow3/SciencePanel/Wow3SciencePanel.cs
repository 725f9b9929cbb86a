/*
 * Drives a Unity science and troop panel for a world-war mode by caching six grids of science
 * items and a row of troop slots, wiring their clicks, and keeping them in step with server
 * replies. While the panel is enabled it listens for six socket commands and asks for the tech
 * list. The reply goes to onTech, which stores the list and calls showScience. showScience
 * refreshes every item and requests troop data, whose reply reaches OnTroop and then showTroop.
 * Handlers read and write the shared Data.worldWar state, and popups are opened through mainPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Logic;
using System.Collections;

public class Wow3SciencePanel : BaseMonoBehaviour {
	public Transform Grid1;				//VIP
	public Transform Grid2;				//防御部队
	public Transform Grid3;				//资源地
	public Transform Grid4;				//警报系统
	public Transform Grid5;				//雷达
	public Transform Grid6;				//科研所

	public GameObject item4567;			//训练背景（步兵，骑兵，炮兵，坦克）

	public UIToggle tabBtn1;
	public UIToggle tabBtn2;
	public UIToggle tabBtn3;

	public UILabel listTxt;
	public UILabel cd4567Txt;
	public Transform downGrid;

	/// <summary>
	/// Troop slots in downGrid order, where index i shows troopList[i] or a locked slot.
	/// </summary>
	List<Wow3MainItem> mainList;
	/// <summary>
	/// Science items from Grid1 through Grid6 in that order. Several entries may share one id, so
	/// lookups scan the whole list.
	/// </summary>
	List<Wow3ScienceDetailItem> itemList;

	/// <summary>
	/// 0 selects the first tab and hides the highlight. -1 means nothing is pending. Any other
	/// value is a science id to highlight on the next showScience, which resets it to -1.
	/// </summary>
	public int skipId;
	/// <summary>
	/// Highlight frame that is moved under the targeted item and hidden whenever a popup opens.
	/// </summary>
	public GameObject kuang;

	public Wow3MainPanel mainPanel;

	UILabel tabBtn1GTxt;			//防具
	UILabel tabBtn1HTxt;

	UILabel tabBtn2GTxt;			//资源
	UILabel tabBtn2HTxt;

	UILabel tabBtn3GTxt;			//军警
	UILabel tabBtn3HTxt;

	UILabel defaultTxt1;
	UILabel armyTxt1;
	UILabel armyTxt2;
	UILabel resTxt1;
	UILabel resTxt2;
	UILabel baseTxt1;
	UILabel baseTxt2;
	UILabel name4567Txt;

	/// <summary>
	/// Caches labels and items and fills the localized text. Unity runs this before OnEnable, so
	/// itemList and mainList exist before any socket reply arrives.
	/// </summary>
	void Awake () {
		tabBtn1GTxt = transform.FindChild("tabBtn1/Animation/gray/Label").GetComponent<UILabel>();
		tabBtn2GTxt = transform.FindChild("tabBtn2/Animation/gray/Label").GetComponent<UILabel>();
		tabBtn3GTxt = transform.FindChild("tabBtn3/Animation/gray/Label").GetComponent<UILabel>();

		tabBtn1HTxt = transform.FindChild("tabBtn1/Animation/highLight/Label").GetComponent<UILabel>();
		tabBtn2HTxt = transform.FindChild("tabBtn2/Animation/highLight/Label").GetComponent<UILabel>();
		tabBtn3HTxt = transform.FindChild("tabBtn3/Animation/highLight/Label").GetComponent<UILabel>();

		defaultTxt1 = transform.FindChild("BG/Sprite1/Label").GetComponent<UILabel>();
		armyTxt1 = transform.FindChild("armyPanel/item1/title").GetComponent<UILabel>();
		armyTxt2 = transform.FindChild("armyPanel/item2/title").GetComponent<UILabel>();
		resTxt1 = transform.FindChild("resPanel/item1/title").GetComponent<UILabel>();
		resTxt2 = transform.FindChild("resPanel/item2/title").GetComponent<UILabel>();
		baseTxt1 = transform.FindChild("basePanel/item1/title").GetComponent<UILabel>();
		baseTxt2 = transform.FindChild("basePanel/item2/title").GetComponent<UILabel>();
		name4567Txt = item4567.transform.FindChild("nameTxt").GetComponent<UILabel>();

		tabBtn1GTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab1Txt");
		tabBtn2GTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab2Txt");
		tabBtn3GTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab3Txt");

		tabBtn1HTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab1Txt");
		tabBtn2HTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab2Txt");
		tabBtn3HTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab3Txt");

		defaultTxt1.text = Manager.Language.GetString("Wow3SciencePanel.defaultTxt1");
		armyTxt1.text = Manager.Language.GetString("Wow3SciencePanel.armyTxt1");
		armyTxt2.text = Manager.Language.GetString("Wow3SciencePanel.armyTxt2");
		resTxt1.text = Manager.Language.GetString("Wow3SciencePanel.resTxt1");
		resTxt2.text = Manager.Language.GetString("Wow3SciencePanel.resTxt2");
		baseTxt1.text = Manager.Language.GetString("Wow3SciencePanel.baseTxt1");
		baseTxt2.text = Manager.Language.GetString("Wow3SciencePanel.baseTxt2");
		name4567Txt.text = Manager.Language.GetString("Wow3SciencePanel.name4567Txt");


		itemList = new List<Wow3ScienceDetailItem>();
		for(int i = 0; i < Grid1.childCount; i++) {
			Wow3ScienceDetailItem item = Grid1.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for(int i = 0; i < Grid2.childCount; i++) {
			Wow3ScienceDetailItem item = Grid2.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for(int i = 0; i < Grid3.childCount; i++) {
			Wow3ScienceDetailItem item = Grid3.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for(int i = 0; i < Grid4.childCount; i++) {
			Wow3ScienceDetailItem item = Grid4.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for(int i = 0; i < Grid5.childCount; i++) {
			Wow3ScienceDetailItem item = Grid5.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for(int i = 0; i < Grid6.childCount; i++) {
			Wow3ScienceDetailItem item = Grid6.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for(int i = 0; i < itemList.Count; i++) {
			UIEventListener.Get(itemList[i].gameObject).onClick = onItemClick;
		}
		UIEventListener.Get(item4567).onClick = onClick;

		mainList = new List<Wow3MainItem>();
		// Slots are found by name, so the children must be named mainItem1 to mainItemN with no
		// gaps. A missing name makes Find return null and GetComponent throw.
		for(int i = 1; i <= downGrid.childCount; i ++) {
			Wow3MainItem item = downGrid.transform.Find(string.Format("mainItem{0}", i)).GetComponent<Wow3MainItem>();
			mainList.Add(item);
		}

		for(int i = 0; i < mainList.Count; i++) {
			// A click on a locked slot does nothing. An unlocked slot sends its troop id, and the
			// reply is handled by onConscriptInfo, which opens the army panel.
			UIEventListener.Get(mainList[i].gameObject).onClick = go => {
				Wow3MainItem item = go.GetComponent<Wow3MainItem>();
				if (!item.isLock) {
					JsonData jd = new JsonData();
					jd["troopid"] = item._info.id;
					Socket.Send(CMD.WorldWar_conscriptinfo, jd);
				}
			};
		}
	}

	/// <summary>
	/// Only item4567 is routed here. The click hides the highlight and opens the shared popup at
	/// the clicked position.
	/// </summary>
	void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == item4567) {
			kuang.gameObject.SetActive(false);
			mainPanel.showPopupPanel(go.transform.position);
		}
	}

	/// <summary>
	/// Opens the detail popup for the clicked item's science id, anchored at the item's position.
	/// </summary>
	void onItemClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		kuang.gameObject.SetActive(false);
		Wow3ScienceDetailItem item = go.GetComponent<Wow3ScienceDetailItem>();
		mainPanel.showPopupAllPanel(item.id, go.transform.position);
	}

	/// <summary>
	/// Callbacks are added only when a Socket object exists. The tech request starts the chain that
	/// ends with the troop slots being drawn.
	/// </summary>
	void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.WorldWar_tech, onTech);
			Socket.addCallBack(CMD.WorldWar_upgradeTech, onUpgradeTech);
			Socket.addCallBack(CMD.WorldWar_troop, OnTroop);
			Socket.addCallBack(CMD.WorldWar_conscriptinfo, onConscriptInfo);
			Socket.addCallBack(CMD.WorldWar_conscriptdone, onConscriptDone);
			Socket.addCallBack(CMD.WorldWar_finish, onFinish);
			
			Socket.Send(CMD.WorldWar_tech);
		}
	}

	/// <summary>
	/// Removes the same six handlers that OnEnable added, so replies that arrive while the panel is
	/// hidden do not touch its widgets.
	/// </summary>
	void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.WorldWar_tech, onTech);
			Socket.removeCallBack(CMD.WorldWar_upgradeTech, onUpgradeTech);
			Socket.removeCallBack(CMD.WorldWar_troop, OnTroop);
			Socket.removeCallBack(CMD.WorldWar_conscriptinfo, onConscriptInfo);
			Socket.removeCallBack(CMD.WorldWar_conscriptdone, onConscriptDone);
			Socket.removeCallBack(CMD.WorldWar_finish, onFinish);
		}
	}

	/// <summary>
	/// A missing troop key gives 0 and skips the update, and a missing state key gives -1. Server
	/// state 1 is stored as 2, 4 is stored as 0, and any other value is kept as it is. Troop ids
	/// are 1-based, so troop 3 with state 1 sets troopList[2].state to 2. showTroop runs in every
	/// case.
	/// </summary>
	void onFinish(JsonData msg) {
		IDictionary dataInfo = msg["data"];
		int id = dataInfo.Contains("troop") ? (int)msg["data"]["troop"]: 0;
		int stateid = dataInfo.Contains("state") ? (int)msg["data"]["state"]: -1;
		if (id != 0) {
			if (stateid == 1) {
				Data.worldWar.troop.troopList[id - 1].state = 2;
			} else if (stateid == 4) {
				Data.worldWar.troop.troopList[id - 1].state = 0;
			} else {
				Data.worldWar.troop.troopList[id - 1].state = stateid;
			}
		}
		showTroop();
	}

	/// <summary>
	/// Replaces the stored troop data, then redraws every slot.
	/// </summary>
	void OnTroop(JsonData msg) {
		Data.worldWar.initNewTroopMain(msg["data"]);
		showTroop();	
	}

	/// <summary>
	/// The list maps hero ids to new troop counts. For each hero the count is overwritten and the
	/// conscript and expire values are cleared, so checkConscriptState can then reset troops that
	/// have no heroes still conscripting.
	/// </summary>
	void onConscriptDone(JsonData msg) {
		IDictionary dataInfo = msg["data"]["list"];
		IDictionaryEnumerator iter = dataInfo.GetEnumerator();
		int num = 0;
		while(iter.MoveNext()){
			int id = System.Convert.ToInt32(iter.Key.ToString());
			int mainNum = System.Convert.ToInt32(iter.Value.ToString());
			WorldWarData.NewTroopHeroInfo conscriptionInfo = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[id];
			num = mainNum - conscriptionInfo.num;
			conscriptionInfo.num = mainNum;
			conscriptionInfo.conscript = 0;
			conscriptionInfo.expire = 0;
		}
		checkConscriptState();
		showTroop();
	}

	/// <summary>
	/// Stores the conscription details for the troop clicked in a slot, then shows the army panel.
	/// </summary>
	void onConscriptInfo(JsonData msg) {
		Data.worldWar.initConscriptInfo(msg["data"]);
		mainPanel.showArmyPanel();
	}

	/// <summary>
	/// Stores the full tech list before showScience, because each item's show reads from it.
	/// </summary>
	void onTech(JsonData msg) {
		Data.worldWar.initScienceList(msg["data"]);
		showScience();
		mainPanel.showMissonPanel();
	}

	/// <summary>
	/// Closes any open popup animation first. The reply is then parsed into one ScienceInfo that
	/// replaces the entry for its id, and only the items with that id are redrawn.
	/// </summary>
	void onUpgradeTech(JsonData msg) {
		if (mainPanel.popupAllPanel != null && mainPanel.popupAllPanel.gameObject.activeSelf) {
			mainPanel.popupAllPanel.hideMovie();
		}

		if (mainPanel.popupPanel != null && mainPanel.popupPanel.gameObject.activeSelf) {
			mainPanel.popupPanel.hideMovie();
		}

		WorldWarData.ScienceInfo info = LitJson.JsonMapper.ToObject<WorldWarData.ScienceInfo>(msg["data"].ToJson());
		Data.worldWar.scienceList[info.id] = info;
		for(int i = 0; i < itemList.Count; i++) {
			if (itemList[i].id == info.id) {
				itemList[i].show();
			}
		}
		mainPanel.showMissonPanel();
	}

	/// <summary>
	/// Redraws each item whose id appears in idList. The break only stops the inner scan once the
	/// current item has matched.
	/// </summary>
	public void techDoneShow(List<int> idList) {
		for(int i = 0; i < itemList.Count; i++) {
			for(int j = 0; j < idList.Count; j++) {
				if (itemList[i].id == idList[j]) {
					itemList[i].show();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Redraws only the first item with the given id.
	/// </summary>
	public void speedBackShow(int id) {
		for(int i = 0; i < itemList.Count; i++) {
			if (id == itemList[i].id) {
				itemList[i].show();
				break;
			}
		}
	}

	/// <summary>
	/// Activates the panel, applies any pending skipId, redraws every item and then requests troop
	/// data. go is set to 0 in that request.
	/// </summary>
	public void showScience() {
		gameObject.SetActive(true);

		if (skipId == 0) {
			tabBtn1.value = true;
			kuang.SetActive(false);
		} else if (skipId != -1) {
			kuang.SetActive(true);
			for(int i = 0; i < itemList.Count; i++) {
				Wow3ScienceDetailItem item = itemList[i];
				if (item.id == skipId) {
					kuang.transform.SetParent(item.transform);
					kuang.transform.localPosition = new Vector3(-2, -10);
				}
			}
			// Ids 4 to 7 share the single item4567 entry. For example, skipId 5 puts the frame on
			// item4567 even if an item with id 5 was matched above.
			if (skipId == 4 || skipId == 5 || skipId == 6 || skipId == 7) {
				kuang.transform.SetParent(item4567.transform);
				kuang.transform.localPosition = new Vector3(-2, -10);
			}
		}
		// Cleared here so that later refreshes do not move the frame again.
		skipId = -1;

		for(int i = 0; i < itemList.Count; i++) {
			itemList[i].show();
		}
		JsonData jd = new JsonData();
		jd["go"] = 0;
		Socket.Send(CMD.WorldWar_troop, jd);
	}

	/// <summary>
	/// With 2 troops and 4 slots, slots 0 and 1 show troops and slots 2 and 3 are locked. setTxt is
	/// visible only when a slot has info and its leader is 0.
	/// </summary>
	void showTroop () {
		for (int i = 0; i < mainList.Count; i ++) {
			if (i < Data.worldWar.troop.troopList.Count) {
				mainList[i].isLock = false;
				mainList[i].show(Data.worldWar.troop.troopList[i]);
			}else {
				mainList[i].showLock();
			}
			GameObject setTxt = mainList[i].transform.FindChild("setTxt").gameObject;
			setTxt.SetActive(mainList[i]._info != null && mainList[i]._info.leader == 0);
			setTxt.GetComponent<UILabel>().text = Manager.Language.GetString("Wow3SciencePanel.setTxt");
		}
	}

	/// <summary>
	/// Counts the heroes still conscripting for each troop id from 1 to 4, and ignores other troop
	/// ids. A troop at index k in state 1 is reset to 0 when no hero of troop id k+1 is
	/// conscripting. For example, if troopList[1].state is 1 and num2 is 0, it becomes 0.
	/// </summary>
	void checkConscriptState() {
		IDictionaryEnumerator iter = Data.worldWar.troop.heroList.GetEnumerator();
		int num1 = 0;
		int num2 = 0;
		int num3 = 0;
		int num4 = 0;
		while(iter.MoveNext()){
			int id = System.Convert.ToInt32(iter.Key.ToString());
			WorldWarData.NewTroopHeroInfo conscriptionInfo = (WorldWarData.NewTroopHeroInfo)iter.Value;
			if (conscriptionInfo.conscript != 0) {
				if (conscriptionInfo.troopid == 1) {
					num1++;
				} else if (conscriptionInfo.troopid == 2) {
					num2++;
				}else if (conscriptionInfo.troopid == 3) {
					num3++;
				}else if (conscriptionInfo.troopid == 4) {
					num4++;
				}
			}
		}
		// The Count guards keep a short troopList from being indexed past its end.
		if(Data.worldWar.troop.troopList.Count > 0 && Data.worldWar.troop.troopList[0].state == 1 && num1 == 0) {
			Data.worldWar.troop.troopList[0].state = 0;
		}
		if(Data.worldWar.troop.troopList.Count > 1 && Data.worldWar.troop.troopList[1].state == 1 && num2 == 0) {
			Data.worldWar.troop.troopList[1].state = 0;
		}
		if(Data.worldWar.troop.troopList.Count > 2 && Data.worldWar.troop.troopList[2].state == 1 && num3 == 0) {
			Data.worldWar.troop.troopList[2].state = 0;
		}
		if(Data.worldWar.troop.troopList.Count > 3 && Data.worldWar.troop.troopList[3].state == 1 && num4 == 0) {
			Data.worldWar.troop.troopList[3].state = 0;
		}
	}
}
