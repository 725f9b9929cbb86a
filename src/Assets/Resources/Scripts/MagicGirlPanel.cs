/*
 * Runs a timed activity panel where the player spends counts on three levels, gathers four counted
 * items and exchanges a full set for a reward. Awake finds the child widgets and builds the label
 * and slot lists. OnEnable registers server callbacks and asks for info, and every info reply
 * stores the activity data and redraws everything through show. Fire and pillage replies keep the
 * result in fightBackInfo and set needShowAward, then ask for info again, so the award panel opens
 * after the next redraw. Buy replies can chain into a fire or pillage request described by a
 * "from" field, and a one-second reduceTime loop updates the countdown.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class MagicGirlPanel: BaseMonoBehaviour {

	public UITexture girl;
	public Transform word;
	public Transform res;
	public Transform exchangReq;
	public Transform have;

	public GameObject addNumBtn1;
	public GameObject addNumBtn2;
	public GameObject addNumBtn3;
	public GameObject exchangeBtn;
	public GameObject closeBtn;

	public ItemBox exchangeRes;

	public MagicGirlItem magicGirlItem1;
	public MagicGirlItem magicGirlItem2;
	public MagicGirlItem magicGirlItem3;

	public GameObject endSign;
	public GameObject roundLight;

	public MagicGirlBuyPanel buyPanel;
	public MagicGirlAwardPanel awardPanel;

	/// <summary>
	/// resList1 holds resItem1 to resItem3, resList2 holds resItem4 and resItem5, and resList3
	/// holds resItem6 and resItem7. show fills slot i from entry i of res_1, res_2 or res_3, so
	/// each parsed list needs at least as many entries as its row has slots.
	/// </summary>
	private List<ItemBox> resList1;
	private List<ItemBox> resList2;
	private List<ItemBox> resList3;

	/// <summary>
	/// Each of these lists holds four labels, and index i stands for item key i+1. checkWord reads
	/// the haveList and reqList text back as numbers, so the format of that text matters.
	/// </summary>
	private List<UILabel> reqList;
	private List<UILabel> haveList;
	private List<UILabel> wordList;

	/// <summary>
	/// onFire and onPillage fill fightBackInfo, and show reads it when needShowAward is set. One
	/// instance is created on first use and reused for every later result.
	/// </summary>
	private FightBackInfo fightBackInfo;
	private bool needShowAward;

	public UILabel endTimeTxt;

	public UILabel bottomTxt1;
	public UILabel bottomTxt2;
	public UILabel bottomTxt3;

	public UILabel titleTxt;

	public UILabel tiptxt;

	public UILabel girlTxt1;
	public UILabel girlTxt2;
	public UILabel girlTxt3;

	private UILabel introduceTxt;
	private UILabel consumptionTxt1;
	private UILabel consumptionTxt2;
	private UILabel consumptionTxt3;
	private UILabel ruleTxt;

	private UILabel combatTxt1;
	private UILabel combatTxt2;
	private UILabel combatTxt3;
	private UILabel challengeTxt1;
	private UILabel challengeTxt2;
	private UILabel challengeTxt3;

	private UILabel pillageTxt1;
	private UILabel pillageTxt2;
	private UILabel pillageTxt3;

	private UILabel pillagesTxt1;
	private UILabel pillagesTxt2;
	private UILabel pillagesTxt3;

	private UILabel exchangeTxt;
	private UILabel endTxt;

	private void InitPanel(){

		// The FindChild paths must match the prefab hierarchy exactly; FindChild returns null for
		// a missing child, and the GetComponent call on it then throws.
		introduceTxt = transform.FindChild("bg/BG/introduceTxt").GetComponent<UILabel>();
		consumptionTxt1 = transform.FindChild("bg/BG/consumptionTxt1").GetComponent<UILabel>();
		consumptionTxt2 = transform.FindChild("bg/BG/consumptionTxt2").GetComponent<UILabel>();
		consumptionTxt3 = transform.FindChild("bg/BG/consumptionTxt3").GetComponent<UILabel>();
		ruleTxt = transform.FindChild("bg/BG/ruleTxt").GetComponent<UILabel>();

		combatTxt1 = transform.FindChild("bg/magicGirlItem1/combatTxt1").GetComponent<UILabel>();
		combatTxt2 = transform.FindChild("bg/magicGirlItem2/combatTxt2").GetComponent<UILabel>();
		combatTxt3 = transform.FindChild("bg/magicGirlItem3/combatTxt3").GetComponent<UILabel>();
		challengeTxt1 = transform.FindChild("bg/magicGirlItem1/challengeBtn1/challengeTxt1").GetComponent<UILabel>();
		challengeTxt2 = transform.FindChild("bg/magicGirlItem2/challengeBtn1/challengeTxt2").GetComponent<UILabel>();
		challengeTxt3 = transform.FindChild("bg/magicGirlItem3/challengeBtn1/challengeTxt3").GetComponent<UILabel>();

		pillageTxt1 = transform.FindChild("bg/magicGirlItem1/pillageBtn1/pillageTxt1").GetComponent<UILabel>();
		pillageTxt2 = transform.FindChild("bg/magicGirlItem2/pillageBtn1/pillageTxt2").GetComponent<UILabel>();
		pillageTxt3 = transform.FindChild("bg/magicGirlItem3/pillageBtn1/pillageTxt3").GetComponent<UILabel>();

		pillagesTxt1 = transform.FindChild("bg/magicGirlItem1/pillageBtn2/pillagesTxt1").GetComponent<UILabel>();
		pillagesTxt2 = transform.FindChild("bg/magicGirlItem2/pillageBtn2/pillagesTxt2").GetComponent<UILabel>();
		pillagesTxt3 = transform.FindChild("bg/magicGirlItem3/pillageBtn2/pillagesTxt3").GetComponent<UILabel>();

		exchangeTxt = transform.FindChild("bg/exchangeBtn/exchangeTxt").GetComponent<UILabel>();

		endTxt = transform.FindChild("bg/endSign/endTxt").GetComponent<UILabel>();

		// The localized default texts are set once here, because InitPanel is only called from
		// Awake.
		InitDefaultUIlabel();




	}

	private void InitDefaultUIlabel(){
		introduceTxt.text = Manager.Language.GetString("MagicGirlPanel.introduce",string.Empty);
		consumptionTxt1.text = Manager.Language.GetString("MagicGirlPanel.consumptionTxt1",string.Empty);
		consumptionTxt2.text = Manager.Language.GetString("MagicGirlPanel.consumptionTxt2",string.Empty);
		consumptionTxt3.text = Manager.Language.GetString("MagicGirlPanel.consumptionTxt2",string.Empty);
		ruleTxt.text = Manager.Language.GetString("MagicGirlPanel.ruleTxt",string.Empty);

		combatTxt1.text = Manager.Language.GetString("MagicGirlPanel.combatTxt1",string.Empty);
		combatTxt2.text = Manager.Language.GetString("MagicGirlPanel.combatTxt1",string.Empty);
		combatTxt3.text = Manager.Language.GetString("MagicGirlPanel.combatTxt1",string.Empty);
		challengeTxt1.text = Manager.Language.GetString("MagicGirlPanel.challengeTxt1",string.Empty);
		challengeTxt2.text = Manager.Language.GetString("MagicGirlPanel.challengeTxt1",string.Empty);
		challengeTxt3.text = Manager.Language.GetString("MagicGirlPanel.challengeTxt1",string.Empty);

		pillageTxt1.text = Manager.Language.GetString("MagicGirlPanel.pillageTxt1",string.Empty);
		pillageTxt2.text = Manager.Language.GetString("MagicGirlPanel.pillageTxt1",string.Empty);
		pillageTxt3.text = Manager.Language.GetString("MagicGirlPanel.pillageTxt1",string.Empty);

		pillagesTxt1.text = Manager.Language.GetString("MagicGirlAwardPanel.tenTxt",string.Empty);
		pillagesTxt2.text = Manager.Language.GetString("MagicGirlAwardPanel.tenTxt",string.Empty);
		pillagesTxt3.text = Manager.Language.GetString("MagicGirlAwardPanel.tenTxt",string.Empty);

		exchangeTxt.text = Manager.Language.GetString("MagicGirlPanel.exchangeTxt",string.Empty);

		endTxt.text = Manager.Language.GetString("MagicGirlPanel.endTxt",string.Empty);
	}

	public void Awake() {

		InitPanel();

		// All five buttons share onClick, which tells them apart by comparing the GameObject
		// reference.
		UIEventListener.Get(addNumBtn1).onClick = onClick;
		UIEventListener.Get(addNumBtn2).onClick = onClick;
		UIEventListener.Get(addNumBtn3).onClick = onClick;
		UIEventListener.Get(exchangeBtn).onClick = onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;

		resList1 = new List<ItemBox>();
		resList2 = new List<ItemBox>();
		resList3 = new List<ItemBox>();
		reqList = new List<UILabel>();
		wordList = new List<UILabel>();
		haveList = new List<UILabel>();

		// The resItem children must be named resItem1 to resItem7 under res, split into rows of
		// three, two and two.
		for (int i = 1; i <= 3; i++) {
			ItemBox item = res.Find("resItem" + i).GetComponent<ItemBox>();
			resList1.Add(item);
		}
		for (int i = 4; i <= 5; i++) {
			ItemBox item = res.Find("resItem" + i).GetComponent<ItemBox>();
			resList2.Add(item);
		}
		for (int i = 6; i <= 7; i++) {
			ItemBox item = res.Find("resItem" + i).GetComponent<ItemBox>();
			resList3.Add(item);
		}

		for (int i = 1; i <= 4; i++) {
			UILabel item = exchangReq.Find("reqTxt" + i).GetComponent<UILabel>();
			reqList.Add(item);
		}

		for (int i = 1; i <= 4; i++) {
			UILabel item = have.Find("haveTxt" + i).GetComponent<UILabel>();
			haveList.Add(item);
		}

		for (int i = 1; i <= 4; i++) {
			UILabel item = word.Find("wordTxt" + i).GetComponent<UILabel>();
			wordList.Add(item);
		}


	}

	/// <summary>
	/// Each add button passes its level number and that level's current buyList count (keys "1" to
	/// "3") to buyPanel. The exchange button sends an empty request whose reply is handled in
	/// onExchange.
	/// </summary>
	public void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		if (go == addNumBtn1) {
			// Going through ToString before Convert.ToInt32 accepts the buyList value whether it
			// is stored as a number or as text.
			int buy = Convert.ToInt32 (Data.activity.actMagicGirl.buyList ["1"].ToString ());
			buyPanel.show (buy, 1);
		} else if (go == addNumBtn2) {
			int buy = Convert.ToInt32 (Data.activity.actMagicGirl.buyList ["2"].ToString ());
			buyPanel.show (buy, 2);
		}
		else if (go == addNumBtn3) {
			int buy = Convert.ToInt32 (Data.activity.actMagicGirl.buyList ["3"].ToString ());
			buyPanel.show (buy, 3);
		} else if (go == exchangeBtn) {
			Socket.Send(CMD.ActMagicalGirl_exchange,null,null);
		}
		else if(go == closeBtn){
			main.hideMagicGirlPanel();
			main.showIndexPanel();
		}
	}

	/// <summary>
	/// Callbacks are registered before getinfo is sent so the reply is not missed. OnDisable
	/// removes the same delegates.
	/// </summary>
	public void OnEnable() {
		if (Socket){
			Socket.addCallBack(CMD.ActMagicalGirl_getinfo, onInfo);
			Socket.addCallBack(CMD.ActMagicalGirl_fire, onFire);
			Socket.addCallBack(CMD.ActMagicalGirl_pillage, onPillage);
			Socket.addCallBack(CMD.ActMagicalGirl_exchange, onExchange);
			Socket.addCallBack(CMD.ActMagicalGirl_buy, onBuy);
			Socket.Send(CMD.ActMagicalGirl_getinfo, null, null);
		}
	}

	public void OnDisable() {
		if (Socket){
			Socket.removeCallBack(CMD.ActMagicalGirl_getinfo, onInfo);
			Socket.removeCallBack(CMD.ActMagicalGirl_fire, onFire);
			Socket.removeCallBack(CMD.ActMagicalGirl_pillage, onPillage);
			Socket.removeCallBack(CMD.ActMagicalGirl_exchange, onExchange);
			Socket.removeCallBack(CMD.ActMagicalGirl_buy, onBuy);
		}
		// Stops the countdown while the panel is hidden; show starts it again.
		CancelInvoke("reduceTime");
	}

	/// <summary>
	/// Every info reply rebuilds the stored activity data and redraws the whole panel.
	/// </summary>
	private void onInfo(JsonData msg) {
		Data.activity.initActMagicGirl(msg ["data"]);
		show ();
	}
	private void onFire(JsonData msg) {
		// Only succ == 1 records a result and asks for a refresh; any other value leaves the panel
		// unchanged. batch is forced to 0 for a single fight.
		int succ = (int)msg ["data"] ["succ"];
		if (succ == 1) {
			initFightBackInfo (msg ["data"]);
			fightBackInfo.batch = 0;
			needShowAward = true;
			// The award panel opens inside show when this refresh reply arrives, so it appears
			// over up-to-date panel data.
			Socket.Send (CMD.ActMagicalGirl_getinfo, null, null);
		}

	}
	private void onPillage(JsonData msg) {
		initFightBackInfo (msg ["data"]);
		// Unlike onFire, batch is taken from the reply, and there is no success check.
		fightBackInfo.batch = (int)msg ["data"] ["batch"];
		needShowAward = true;
		Socket.Send (CMD.ActMagicalGirl_getinfo, null, null);
	}

	private void onExchange(JsonData msg) {
		// The items object is copied into a new Hashtable that replaces itemsList. Keys "1" to "4"
		// map to haveList slots, and a missing key shows "0".
		Hashtable itemsList = new Hashtable ();
		foreach(DictionaryEntry entryDesc in (IDictionary)msg["data"]["items"]){
			itemsList.Add(entryDesc.Key,entryDesc.Value);
		}
		;
		Data.activity.actMagicGirl.itemsList = itemsList;

		for (int i = 0; i < haveList.Count; i++) {
			if (Data.activity.actMagicGirl.itemsList.ContainsKey ((i + 1).ToString ())) {
				haveList [i].text =Data.activity.actMagicGirl.itemsList[(i+1).ToString()].ToString ();
			} else {
				haveList [i].text ="0";
			}
		}
		// checkWord adds colour tags to the haveList text, so it must run right after the plain
		// numbers are written. Convert.ToInt32 throws FormatException on text that already has a
		// tag, such as "[00FF00]3".
		checkWord ();
	}

	private void onBuy(JsonData msg) {
		// num is only updated from level 1 replies; other levels only update their own buyList
		// entry.
		if ((int)msg ["data"] ["level"] == 1) {
			Data.activity.actMagicGirl.num = (int)msg ["data"] ["num"];
		}

		// The level becomes a string key, so level 2 writes buyList["2"]. showBottom then redraws
		// the counters and may disable add buttons.
		Data.activity.actMagicGirl.buyList [msg ["data"] ["level"].ToString ()] = (int)msg ["data"] ["buy"];
		showBottom ();

		// from has the form "kind:level". For example, "1:2" sends a fire request for level 2,
		// "2:3" sends a pillage request for level 3 with batch 0, and "3:3" sends one with batch
		// 1; any other kind sends nothing.
		string from = msg ["data"] ["from"].ToString ();
		if (from != null && !string.IsNullOrEmpty (from)) {


			string[] temp = from.Split (':');
			if (temp [0] == "1") {
				JsonData req = new JsonData ();
				req ["level"] = Convert.ToInt32 (temp [1]);
				Socket.Send (CMD.ActMagicalGirl_fire, req, null);
			} else if (temp [0] == "2") {
				JsonData req = new JsonData ();
				req ["level"] = Convert.ToInt32 (temp [1]);
				req ["batch"] = 0;
				Socket.Send (CMD.ActMagicalGirl_pillage, req, null);
			} else if (temp [0] == "3") {
				JsonData req = new JsonData ();
				req ["level"] = Convert.ToInt32 (temp [1]);
				req ["batch"] = 1;
				Socket.Send (CMD.ActMagicalGirl_pillage, req, null);
			}
		}
	}

	private void show(){

		// Types 1 to 5 each pick a title key; any other type keeps the previous title text.
		switch (Data.activity.actMagicGirl.type) {
		case 1:
			titleTxt.text = Manager.Language.GetString ("MagicGirlPanel.titleTxt1", string.Empty);
			break;
		case 2:
			titleTxt.text = Manager.Language.GetString ("MagicGirlPanel.titleTxt2", string.Empty);
			break;
		case 3:
			titleTxt.text = Manager.Language.GetString ("MagicGirlPanel.titleTxt3", string.Empty);
			break;
		case 4:
			titleTxt.text = Manager.Language.GetString ("MagicGirlPanel.titleTxt4", string.Empty);
			break;
		case 5:
			titleTxt.text = Manager.Language.GetString ("MagicGirlPanel.titleTxt5", string.Empty);
			break;
		default:
			break;
		}

		// The setting value fills placeholder {0} of the localized tip text.
		setting_info act_mgirl_add_num = (setting_info)Cache.SettingInfo ["act_mgirl_add_num"];
		tiptxt.text = string.Format (Manager.Language.GetString("MagicGirlPanel.tiptxt",string.Empty),act_mgirl_add_num.value);


		// exchange_req is a list of "key:count" entries separated by ';', and only the count is
		// used, shown as "/count" in reqList slot i. For example, "1:5;2:3;3:2;4:1" gives "/5",
		// "/3", "/2" and "/1". It must hold at most four entries, one per slot.
		if (!string.IsNullOrEmpty (Data.activity.actMagicGirl.exchange_req)) {
			string[] list = Data.activity.actMagicGirl.exchange_req.Split (';');
			for (int i = 0; i < list.Length; i++) {
				string[] item = list [i].Split (':');
				reqList [i].text = "/"+item [1];
			}
		}
		// charsList must contain keys "1" to "4". The wordList text set here is read back below to
		// build the girl texts.
		for (int i = 0; i < haveList.Count; i++) {

			if (Data.activity.actMagicGirl.itemsList.ContainsKey ((i + 1).ToString ())) {
				haveList [i].text =Data.activity.actMagicGirl.itemsList[(i+1).ToString()].ToString ();
			} else {
				haveList [i].text ="0";
			}
			wordList [i].text = Data.activity.actMagicGirl.charsList [(i + 1).ToString ()].ToString ();
		}

		// Girl 1's line joins words 1 and 2 with "/", while girls 2 and 3 show one word each. Each
		// line sits between the cd1 and cd2 strings.
		girlTxt1.text =string.Format("{0}{1}{2}{3}{4}",Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd1",string.Empty),wordList[0].text ,"/",wordList[1].text,Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd2",string.Empty));
		girlTxt2.text =string.Format("{0}{1}{2}",Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd1",string.Empty),wordList[2].text,Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd2",string.Empty));
		girlTxt3.text =string.Format("{0}{1}{2}",Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd1",string.Empty),wordList[3].text,Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd2",string.Empty));


		// This runs only after both haveList and reqList have been freshly written, which
		// checkWord needs.
		checkWord ();

		exchangeRes.show (ResInfo.str2item (Data.activity.actMagicGirl.exchange_res),true);

		List<ItemInfo> list1 = ResInfo.str2itemList(Data.activity.actMagicGirl.res_1);
		List<ItemInfo> list2 = ResInfo.str2itemList(Data.activity.actMagicGirl.res_2);
		List<ItemInfo> list3 = ResInfo.str2itemList(Data.activity.actMagicGirl.res_3);


		for(int i=0;i<resList1.Count;i++){
			resList1[i].show(list1[i], true);
		}

		for(int i=0;i<resList2.Count;i++){
			resList2[i].show(list2[i], true);
		}
		for(int i=0;i<resList3.Count;i++){
			resList3[i].show(list3[i], true);
		}

		// The third argument is true when the level appears in girlsList.
		magicGirlItem1.show (1, Data.activity.actMagicGirl.cpi_1,checkPillage(1));
		magicGirlItem2.show (2, Data.activity.actMagicGirl.cpi_2,checkPillage(2));
		magicGirlItem3.show (3, Data.activity.actMagicGirl.cpi_3,checkPillage(3));

		showBottom ();

		// Cancelling first stops repeated info replies from stacking timers. Calling reduceTime at
		// once makes the text correct before the first one-second tick.
		CancelInvoke ("reduceTime");
		reduceTime ();
		InvokeRepeating("reduceTime", 1f, 1f);


		// The fire and pillage handlers set this flag and it is cleared here, so each result opens
		// the award panel once.
		if (needShowAward) {
			awardPanel.show (fightBackInfo);
			needShowAward = false;
		}
	}

	/// <summary>
	/// The {0} placeholders get num and the bag counts of two item ids. A buyList value of exactly
	/// 100 disables that add button, and nothing here enables it again.
	/// </summary>
	private void showBottom(){
		bottomTxt1.text = string.Format(Manager.Language.GetString("MagicGirlPanel.bottomTxt1",string.Empty),Data.activity.actMagicGirl.num);
		bottomTxt2.text = string.Format(Manager.Language.GetString("MagicGirlPanel.bottomTxt2",string.Empty),Data.bag.getItemCount("magical_girl_book_2"));
		bottomTxt3.text =string.Format(Manager.Language.GetString("MagicGirlPanel.bottomTxt3",string.Empty),Data.bag.getItemCount("magical_girl_book_3"));

		if (Convert.ToInt32 (Data.activity.actMagicGirl.buyList ["1"].ToString ()) == 100) {
			addNumBtn1.GetComponent<UIButton>().isEnabled = false;
		}
		if (Convert.ToInt32 (Data.activity.actMagicGirl.buyList ["2"].ToString ()) == 100) {
			addNumBtn2.GetComponent<UIButton>().isEnabled = false;
		}
		if (Convert.ToInt32 (Data.activity.actMagicGirl.buyList ["3"].ToString ()) == 100) {
			addNumBtn3.GetComponent<UIButton>().isEnabled = false;
		}
	}

	/// <summary>
	/// Scans girlsList in order and returns true as soon as it finds level.
	/// </summary>
	private bool checkPillage(int level){
		foreach(int i in Data.activity.actMagicGirl.girlsList){
			if (level == i)
				return true;
		}
		return false;
	}


	/// <summary>
	/// Compares each haveList number with the reqList text after its leading "/". For example, have
	/// "3" against "/5" is tagged red, while "5" against "/5" is tagged green and counted. The
	/// exchange button and roundLight are on only when all four slots pass, and both lists must
	/// hold four entries.
	/// </summary>
	private void checkWord(){
		int count = 0;
		for (int i = 0; i < 4; i++) {
			if (Convert.ToInt32 (haveList [i].text) >= Convert.ToInt32 (reqList [i].text.Substring (1))) {
				haveList [i].text = "[00FF00]"+haveList [i].text;
				count++;
			} else {
				haveList [i].text = "[FF0000]"+haveList [i].text;
			}
		}
		if (count == 4) {
			exchangeBtn.GetComponent<UIButton>().isEnabled = true;
			roundLight.SetActive(true);
		}
		else 
		{
			exchangeBtn.GetComponent<UIButton>().isEnabled = false;
			roundLight.SetActive(false);
		}
	}

	/// <summary>
	/// There are three phases by local_time. From start_time to end_time it shows time to end and
	/// to close, using endTimeTxt when 86400 seconds or fewer remain (for example 3600) and
	/// endTimeTxt2 otherwise. From end_time to close_time it shows only the close countdown and the
	/// end sign. Before start_time or after close_time it shows the final text, clears mgirl_type,
	/// hides the index gift button and stops the timer.
	/// </summary>
	private void reduceTime(){

		if (Data.activity.actMagicGirl.start_time<=Data.role.local_time&&Data.role.local_time<=Data.activity.actMagicGirl.end_time) {
			int endTime = Data.activity.actMagicGirl.end_time - Data.role.local_time;
			int closeTime = Data.activity.actMagicGirl.close_time - Data.role.local_time;

			if (endTime <= 86400) {
				endTimeTxt.text = string.Format(Manager.Language.GetString("MagicGirlPanel.endTimeTxt",string.Empty),
				                                StringUtil.timeFormat(endTime,true,true),StringUtil.timeFormat(closeTime,true,true));

			}else{
				endTimeTxt.text = string.Format(Manager.Language.GetString("MagicGirlPanel.endTimeTxt2",string.Empty),
				                                StringUtil.timeFormat(endTime,true,true),StringUtil.timeFormat(closeTime,true,true));
			}

		}else if (Data.activity.actMagicGirl.end_time<=Data.role.local_time&&Data.role.local_time<=Data.activity.actMagicGirl.close_time) {
			int closeTime = Data.activity.actMagicGirl.close_time - Data.role.local_time;
			endTimeTxt.text =string.Format( Manager.Language.GetString("MagicGirlPanel.endTimeTxt3",string.Empty),
			                               StringUtil.timeFormat(closeTime,true,true));
			endSign.SetActive(true);
		}else{
			endTimeTxt.text =Manager.Language.GetString("MagicGirlPanel.endTimeTxt4",string.Empty);
			endSign.SetActive(true);
			Data.role.mgirl_type = 0;
			main.indexPanel.giftBtn11.SetActive(false);
			main.indexPanel.giftGrid.Reposition();
			CancelInvoke("reduceTime");
		}
	}

	/// <summary>
	/// resList is rebuilt from the res array as strings, and itemList is copied from the item
	/// object. batch is left alone; the callers set it afterwards.
	/// </summary>
	private void initFightBackInfo(JsonData msg){
		if (fightBackInfo == null) {
			fightBackInfo = new FightBackInfo ();
		}

		fightBackInfo.level = (int)msg ["level"];
		fightBackInfo.num = (int)msg ["num"];
		fightBackInfo.res = msg ["res"];
		fightBackInfo.resList = new List<string>();
		for (int i = 0; i < fightBackInfo.res.Count; i++) {
			fightBackInfo.resList.Add(fightBackInfo.res[i].ToString());
		}

		fightBackInfo.item = msg ["item"];
		fightBackInfo.itemList = new Hashtable ();
		foreach (DictionaryEntry item in (IDictionary)fightBackInfo.item) {
			fightBackInfo.itemList.Add(item.Key,item.Value);
		}

	}

	/// <summary>
	/// Holds the last fight or pillage result for awardPanel, keeping the raw JsonData next to the
	/// converted list and table.
	/// </summary>
	public class FightBackInfo{
		public List<string> resList;
		public Hashtable itemList;
		public int level{ get; set;}
		public int batch{ get; set;}
		public int num{ get; set;}
		public JsonData res{ get; set;}
		public JsonData item{ get; set;}
	}


}
