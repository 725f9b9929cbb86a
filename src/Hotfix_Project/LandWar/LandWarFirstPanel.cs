/*
 * Drives the land war's pre-battle screen. On enable it registers socket callbacks and asks for
 * the war info. Each info reply refills Data.landWar and redraws the held lands, the top players,
 * the six enemy and friend relation slots, the agree button and the opening countdown. Awake names
 * each slot button after its index, and the click handlers read those names back to build the
 * position sent to the server or to the choice panel. A relation reply triggers a fresh info
 * request, and an enter reply hands control to the land list panel.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Text.RegularExpressions;
using Kernel;
using LitJson;

public class LandWarFirstPanel : BaseMonoBehaviour {
	public GameObject closeBtn;
	public GameObject shopBtn;
	public GameObject tipBtn;
	public GameObject tipBtnOK;
	public UIScrollView tipScollView;
	public UIButton goodBtn;
	public UIButton enterBtn;
	public GameObject unState;
	public GameObject startState;
	public GameObject zoneSp;
	//赞过特效
	private GameObject goodeffect;

	public List<UILabel> shortNameTxtList;
	public List<UILabel> nameTxtList;
	public List<GameObject> starsList;

	public List<BaseAvatar> rankAvatarList;
	public List<UILabel> heroNameTxtList;
	public List<GameObject> unAvatarList;
	public List<GameObject> starList;
	/// <summary>
	/// Filled in Awake with the child named stars1, stars2 and so on of each starList entry, in the
	/// same order. The children of each entry are then trimmed to that land's star count.
	/// </summary>
	private List<GameObject> starGetList;
	public List<GameObject> enemyList;
	public List<GameObject> firendList;
	/// <summary>
	/// Holds the remove buttons for all six relation slots. Indexes 0 to 2 pair with enemyList and
	/// 3 to 5 with firendList, and each button's name is its index.
	/// </summary>
	public List<GameObject> reduceList;

	/// <summary>
	/// Loaded from its prefab on first use, parented to this panel and reused afterwards; homePanel
	/// is handled the same way.
	/// </summary>
	private LandWarChoicePanel choicePanel;
	private KnightHomePanel homePanel;

	//备战等级提示
	public GameObject tipPanel;
	public UILabel tipTitleTxt;
	public UILabel tipTxt;

	public UILabel medalTxt;
	public UILabel endTimeTxt;
	public UILabel perTxt;
	public UILabel effectTxt;

	//--------------------------------------------------------------

	UILabel moduletitleTxt;
	UILabel UnabletipTxt;
	UILabel knightmedalTxt;
	UILabel cofcTxt;
	UILabel enterbattlefield;
	UILabel confirmTxt;
	UILabel stateTxt;
	UILabel describeTxt;
	UILabel heroNameTxt1;
	UILabel heroNameTxt2;
	UILabel heroNameTxt3;
	UILabel heroNameTxt4;
	UILabel waitTxt1;
	UILabel waitTxt2;
	UILabel waitTxt3;
	UILabel waitTxt4;
	UILabel waitTxt5;
	UILabel waitTxt6;
	UILabel waittipTxt1;
	UILabel waittipTxt2;
	/// <summary>
	/// Resolves each label by its path under this panel, so every path must exist in the prefab,
	/// then fills them all with localized text.
	/// </summary>
	void InitPanel()
	{
		
		moduletitleTxt = transform.FindChild("BG/moduletitleTxt").GetComponent<UILabel>();
		UnabletipTxt = transform.FindChild("BG/UnabletipTxt").GetComponent<UILabel>();
		knightmedalTxt = transform.FindChild("medalTxt/knightmedalTxt").GetComponent<UILabel>();
		cofcTxt = transform.FindChild("knightShopBtn/cofcTxt").GetComponent<UILabel>();
		enterbattlefield = transform.FindChild("upFormation/enterBtn/enterbattlefield").GetComponent<UILabel>();
		confirmTxt = transform.FindChild("TipPanel/bg/yesBtn/confirmTxt").GetComponent<UILabel>();
		stateTxt = transform.FindChild("downFormation/unStartState/stateTxt").GetComponent<UILabel>();
		describeTxt = transform.FindChild("downFormation/unStartState/describeTxt").GetComponent<UILabel>();
		heroNameTxt1 = transform.FindChild("downFormation/heroNameTxt/heroNameTxt1").GetComponent<UILabel>();
		heroNameTxt2 = transform.FindChild("downFormation/heroNameTxt/heroNameTxt2").GetComponent<UILabel>();
		heroNameTxt3 = transform.FindChild("downFormation/heroNameTxt/heroNameTxt3").GetComponent<UILabel>();
		heroNameTxt4 = transform.FindChild("downFormation/heroNameTxt/heroNameTxt4").GetComponent<UILabel>();
		waitTxt1 = transform.FindChild("downFormation/startState/Grid1/item1/waitBtn/Label").GetComponent<UILabel>();
		waitTxt2 = transform.FindChild("downFormation/startState/Grid1/item2/waitBtn/Label").GetComponent<UILabel>();
		waitTxt3 = transform.FindChild("downFormation/startState/Grid1/item3/waitBtn/Label").GetComponent<UILabel>();
		waitTxt4 = transform.FindChild("downFormation/startState/Grid2/item1/waitBtn/Label").GetComponent<UILabel>();
		waitTxt5 = transform.FindChild("downFormation/startState/Grid2/item2/waitBtn/Label").GetComponent<UILabel>();
		waitTxt6 = transform.FindChild("downFormation/startState/Grid2/item3/waitBtn/Label").GetComponent<UILabel>();
		waittipTxt1 = transform.FindChild("downFormation/startState/mbg3/Label").GetComponent<UILabel>();
		waittipTxt2 = transform.FindChild("downFormation/startState/mbg4/Label").GetComponent<UILabel>();
		
		InitDefaultUIlabel();
	}

	void InitDefaultUIlabel()
	{ 
		moduletitleTxt.text = Manager.Language.GetString("LandWarFirstPanel.moduletitleTxt");
		UnabletipTxt.text = Manager.Language.GetString("LandWarFirstPanel.UnabletipTxt");
		knightmedalTxt.text = Manager.Language.GetString("LandWarFirstPanel.knightmedalTxt");
		cofcTxt.text = Manager.Language.GetString("LandWarFirstPanel.cofcTxt");
		enterbattlefield.text = Manager.Language.GetString("LandWarFirstPanel.enterbattlefield");
		confirmTxt.text = Manager.Language.GetString("LandWarFirstPanel.confirmTxt");
		stateTxt.text = Manager.Language.GetString("LandWarFirstPanel.stateTxt");
		describeTxt.text = Manager.Language.GetString("LandWarFirstPanel.describeTxt");
		heroNameTxt1.text = Manager.Language.GetString("LandWarFirstPanel.heroNameTxt");
		heroNameTxt2.text = Manager.Language.GetString("LandWarFirstPanel.heroNameTxt");
		heroNameTxt3.text = Manager.Language.GetString("LandWarFirstPanel.heroNameTxt");
		heroNameTxt4.text = Manager.Language.GetString("LandWarFirstPanel.heroNameTxt");
		waitTxt1.text = Manager.Language.GetString("LandWarFirstPanel.waitTxt");
		// All six wait labels share the one localized string read for the first.
		waitTxt2.text = waitTxt1.text;
		waitTxt3.text = waitTxt1.text;
		waitTxt4.text = waitTxt1.text;
		waitTxt5.text = waitTxt1.text;
		waitTxt6.text = waitTxt1.text;
		waittipTxt1.text = Manager.Language.GetString("LandWarFirstPanel.waittipTxt1");
		waittipTxt2.text = Manager.Language.GetString("LandWarFirstPanel.waittipTxt2");
	}
	//--------------------------------------------------------------

	public void Awake()
	{
		InitPanel();
		// Every plain button shares onClick, which tells them apart by comparing the clicked
		// object.
		UIEventListener.Get(tipBtnOK).onClick = onClick;
		UIEventListener.Get(tipBtn).onClick = onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(shopBtn).onClick = onClick;
		UIEventListener.Get(goodBtn.gameObject).onClick = onClick;
		UIEventListener.Get(enterBtn.gameObject).onClick = onClick;
		// Enemy slots are named 0 to 2 and friend slots 3 to 5. The loop also reads firendList[i]
		// and reduceList[i + 3], so firendList needs at least enemyList.Count entries and
		// reduceList at least enemyList.Count + 3. Remove buttons start hidden until show finds a
		// relation in their slot.
		for (int i = 0; i < enemyList.Count; i++) {
			//敌方
			GameObject go = enemyList[i];
			go.name = i + "";
			UIEventListener.Get(go).onClick = onEnemyClick;
			//友方
			go = firendList[i];
			go.name = (i + 3) + "";
			UIEventListener.Get(go).onClick = onFirendClick;
			UIEventListener.Get(reduceList[i]).onClick = onReduceClick;
			reduceList[i].name = i + "";
			reduceList[i].SetActive(false);
			UIEventListener.Get(reduceList[i+3]).onClick = onReduceClick;
			reduceList[i+3].name = (i + 3) + "";
			reduceList[i + 3].SetActive(false);
		}
		starGetList = new List<GameObject>();
		for (int i = 0; i < starList.Count; i++) {
			string name = "stars" + (i + 1);
			GameObject star = starList[i].transform.FindChild(name).gameObject;
			starGetList.Add(star);
		}
		// Land records are read with keys i + 1, so the keys run from 1 to the count. For each
		// land, star icons beyond its star value are removed: 5 children and star 3 leave 3.
		// DestroyImmediate lowers childCount at once, whereas Destroy would defer removal and the
		// while loop would not end.
		CacheWrap<union_war_land> unionWarLandList = Cache.UnionWarLandList;
		for (int i = 0; i < unionWarLandList.Count; i++) {
			union_war_land uwl = (union_war_land)unionWarLandList[i + 1];
			UIGrid grid = starGetList[i].GetComponentInChildren<UIGrid>();
			while(starGetList[i].transform.childCount>uwl.star) {
				DestroyImmediate(starGetList[i].transform.GetChild(0).gameObject);
			}
			grid.Reposition();
		}
		goodeffect = goodBtn.transform.FindChild("goodeffect").gameObject;
		// Starts in the started layout; show switches it by Data.landWar.step once info arrives.
		unState.SetActive(false);
		startState.SetActive(true);
		showTip();
	}
	void showTip() {
		tipTitleTxt.text = Manager.Language.GetString("LandWarFirstPanel.tipTitleTxt");
		string str = Manager.Language.GetString("LandWarFirstPanel.str");
		// Regex.Unescape turns escape sequences such as \n in the localized text into real
		// characters, so the tip can span lines.
		str = Regex.Unescape(str);
		tipTxt.text = str;
	}

	void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (closeBtn == go) {
			main.hideLandWarFirstPanel();
			main.showIndexPanel();
		} else if (shopBtn == go) {
			// Created only on the first shop click; later clicks just reactivate the same
			// instance.
			if (homePanel == null) {
				homePanel = ToolKit.loadPrefab<KnightHomePanel>("panles/KnightHomePanel", transform, "KnightHomePanel");
			}
			homePanel.gameObject.SetActive(true);
		}else if (goodBtn.gameObject == go) {
			// The agree flag is cleared locally right after sending. The button therefore disables
			// and its effect hides at once, without waiting for the next info reply.
			Socket.Send(CMD.UnionWar_agree);
			Data.landWar.agree = 0;
			goodBtn.isEnabled = Data.landWar.agree == 1;
			goodeffect.SetActive(goodBtn.isEnabled);
		} else if (enterBtn.gameObject == go) {
			Socket.Send(CMD.UnionWar_enter);
		} else if (tipBtn == go) {
			tipPanel.SetActive(true);
			// ResetPosition scrolls the tip back to its start each time it opens.
			tipScollView.ResetPosition();
		} else if (tipBtnOK == go) {
			tipPanel.SetActive(false);
		}
	}

	void onReduceClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		JsonData data = new JsonData();
		// Button names 0 to 5 become positions 1 to 6, the numbering show uses for relationList.
		// The button hides at once, and the relation reply then triggers a fresh info request.
		int pos = Convert.ToInt32(go.name) + 1;
		data["pos"] = pos;
		data["unionid"] = string.Empty;
		Socket.Send(CMD.UnionWar_relation, data);
		go.SetActive(false);
	}

	void onEnemyClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Slots can be picked only while Data.landWar.open is 0; otherwise a tip shows for 20.
		// Type 1 marks an enemy slot, whose name is 0 to 2.
		if (Data.landWar.open == 0)
		{
			showChoicePanel(1, go.name);
		}
		else
		{
			Tip.show(Manager.Language.GetString("LandWarFirstPanel.Tip"),20);
		}
	}

	void onFirendClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (Data.landWar.open == 0)
		{
			// Type 2 marks a friend slot, whose name is 3 to 5.
			showChoicePanel(2, go.name);
		}
		else
		{
			Tip.show(Manager.Language.GetString("LandWarFirstPanel.Tip"),20);
		}
	}

	void showChoicePanel(int type, string btnStr) {
		if (choicePanel == null) {
			choicePanel = ToolKit.loadPrefab<LandWarChoicePanel>("panles/LandWarChoicePanel", transform, "LandWarChoicePanel");
		}
		// The position passed on is the 0-based button name, one less than the position used in
		// relation messages.
		int pos = Convert.ToInt32(btnStr);
		choicePanel.show(type, pos);
	}

	public void OnEnable() {
		// Callbacks are registered before the info request so its reply is handled; OnDisable
		// removes the same ones.
		if (Socket) {
			Socket.addCallBack(CMD.UnionWar_getinfo, onInfo);
			Socket.addCallBack(CMD.UnionWar_enter, onEnter);
			Socket.addCallBack(CMD.UnionWar_relation, onRelation);
			Data.role.bind("union_medal", UpdateUnionMedal, true);
			Socket.Send(CMD.UnionWar_getinfo);
		}
	}

	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.UnionWar_getinfo, onInfo);
			Socket.removeCallBack(CMD.UnionWar_enter, onEnter);
			Socket.removeCallBack(CMD.UnionWar_relation, onRelation);
			Data.role.unbind("union_medal", UpdateUnionMedal);
		}
		// Stops the repeating showOpenCD countdown started by show.
		CancelInvoke();
	}

	void onRelation(JsonData msg) {
		// After any relation change the whole info is fetched again, which redraws the slots.
		Socket.Send(CMD.UnionWar_getinfo);
	}
	/// <summary>
	/// 进入战场返回数据
	/// </summary>
	/// <param name="msg"></param>
	void onEnter(JsonData msg) {
		Data.landWar.initData(msg["data"]);
		// The end time is an absolute time on the role's clock: local_time 1000 and remain 3600
		// give 4600.
		Data.landWar.endTime = Data.role.local_time + Data.landWar.remain;
		Data.landWar.initOccupyList(msg["data"]["list"]);
		main.hideLandWarFirstPanel();
		main.showLandListPanel(false);
	}

	void UpdateUnionMedal(System.Object value) {
		// The bound value is ignored; the text is read again from Data.role.union_medal.
		medalTxt.text = StringUtil.formatCount(Data.role.union_medal);
	}

	void onInfo(JsonData msg) {
		Data.landWar.initData(msg["data"]);
		Data.landWar.init();
		show();
	}

	/// <summary>
	///备战界面展示
	/// </summary>
	public void show() {
		// Every slot is reset to its empty look first, because the relation loop below only marks
		// filled slots.
		for (int i = 0; i < reduceList.Count; i++) {
			reduceList[i].SetActive(false);
		}
		// The same index is used on enemyList, so it needs at least as many entries as firendList.
		for (int i = 0; i < firendList.Count; i++) {
			GameObject go = firendList[i].transform.FindChild("waitBtn").gameObject;
			go.SetActive(true);
			go = enemyList[i].transform.FindChild("waitBtn").gameObject;
			go.SetActive(true);
		}
		zoneSp.SetActive(Data.landWar.zone == 1);
		for (int i = 0; i < shortNameTxtList.Count; i++) {
			UILabel lab = shortNameTxtList[i];
			lab.text = Manager.Language.GetString("LandWarFirstPanel.shortTxt");
			lab.gameObject.SetActive(false);
			nameTxtList[i].text = string.Empty;
		}
		// Land ids are 1-based: id 1 fills the first name label. The short-name label shows only
		// when the short name is not empty.
		for (int i = 0; i < Data.landWar.heldList.Count; i++) {
			int index = Data.landWar.heldList[i].id - 1;
			shortNameTxtList[index].text = Data.landWar.heldList[i].uname_short;
			shortNameTxtList[index].gameObject.SetActive(!string.IsNullOrEmpty(Data.landWar.heldList[i].uname_short));
			nameTxtList[index].text = Data.landWar.heldList[i].uname;
		}
		// Only the first topList.Count avatar slots are filled, and the placeholder is hidden for
		// each of them.
		for (int i = 0; i < Data.landWar.topList.Count; i++) {
			LandWarData.TopPlayer info = Data.landWar.topList[i];
			rankAvatarList[i].show(info.mod);
			heroNameTxtList[i].text = HeroConstants.getHeroName(info.role_name, info.quality);
			unAvatarList[i].SetActive(false);
		}
		int enemyCount = 0;
		int firendCount = 0;
		Data.landWar.addCount = 0;
		for (int i = 0; i < Data.landWar.relationList.Count; i++) {
			LandWarData.relationInfo info = Data.landWar.relationList[i];
			GameObject go;
			// Positions 1 to 3 are enemy slots and 4 to 6 friend slots: pos 2 uses enemyList[1],
			// pos 5 uses firendList[1]. The remove button at pos - 1 is shown for each filled
			// slot.
			if (info.pos > 3) {
				go = firendList[info.pos - 4];
				firendCount++;
			} else {
				go = enemyList[info.pos - 1];
				enemyCount++;
			}
			UILabel nameLab = go.transform.FindChild("shortName").GetComponent<UILabel>();
			UISprite signSp = go.transform.FindChild("effectSign").GetComponent<UISprite>();
			nameLab.text = info.name;
			go.transform.FindChild("waitBtn").gameObject.SetActive(false);
			// alive 1 picks the take-effect sprite and is the only case counted in addCount.
			signSp.spriteName = info.alive == 1 ? "takeeffectword" : "untakeeffectword";
			if (info.alive == 1)
			{
				Data.landWar.addCount++;
			}
			signSp.MakePixelPerfect();
			reduceList[info.pos - 1].SetActive(true);
		}
		
		goodBtn.isEnabled = Data.landWar.agree == 1;
		goodeffect.SetActive(goodBtn.isEnabled);
		// Step 0 shows only the not-started layout, and step 1 or more shows only the started one.
		// A negative step hides both.
		unState.SetActive(Data.landWar.step == 0);
		startState.SetActive(Data.landWar.step >= 1);
		perTxt.text = string.Format(Manager.Language.GetString("LandWarFirstPanel.perTxt"), Data.landWar.step);

		// The bonus for each live relation comes from the union_war_relation_bonus setting: 2 live
		// relations and a value of 5 give addPer 10. The effect text shows the enemy and friend
		// counts together with Data.landWar.add.
		setting_info set = (setting_info)Cache.SettingInfo["union_war_relation_bonus"];
		int per = Convert.ToInt32(set.value);
		effectTxt.text = string.Format(Manager.Language.GetString("LandWarFirstPanel.effectTxt"), enemyCount, firendCount, Data.landWar.add);
		Data.landWar.addPer = Data.landWar.addCount * per;

		// Collects the weekdays listed in both week strings of act_bubble_up entries 5 and 7:
		// "1,3,5" and "3,5,7" share 3 and 5. If today is one of them, a fixed text replaces the
		// countdown.
		bool flag = true;
		act_bubble_up b5 = (act_bubble_up)Cache.ActBubbleUpList[5];
		string[] party = b5.week.Split(',');
		act_bubble_up b7 = (act_bubble_up)Cache.ActBubbleUpList[7];
		string[] arena = b7.week.Split(',');
		List<string> weekList = new List<string>();
		for (int i = 0; i < party.Length; i++) {
			for (int j = 0; j < arena.Length; j++) {
				if (party[i] == arena[j]) {
					weekList.Add(party[i]);
				}
			}
		}
		for (int i = 0; i < weekList.Count; i++) {
			if (Convert.ToInt32(weekList[i]) == StringUtil.TimeWeek(Data.role.local_time)) {
				flag = false;
				break;
			}
		}
		// The countdown is drawn immediately and then again every second.
		if (flag) {
			showOpenCD();
			InvokeRepeating("showOpenCD", 1f, 1f);
		} else {
			endTimeTxt.text = Manager.Language.GetString("LandWarFirstPanel.endTimeTxt.2");
		} 
	}

	void showOpenCD() {
		// Seconds left until open_time on the role's clock: open_time 5000 and local_time 4940
		// show 60 seconds. Once the value goes negative, the label hides and the repeat stops.
		int time = Data.landWar.open_time - Data.role.local_time;
		if (time >= 0) {
			endTimeTxt.text = string.Format(Manager.Language.GetString("LandWarFirstPanel.endTimeTxt"), StringUtil.timeFormat(time, true));
		} else {
			endTimeTxt.gameObject.SetActive(false);
			CancelInvoke("showOpenCD");
		}
	}
}
