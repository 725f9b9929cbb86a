/*
 * Drives the union main screen. OnEnable registers socket handlers and sends Union_getinfo; the
 * reply fills Data.knight, and show writes it into labels, the exp bar, tip signs and city slots.
 * The member list arrives as its own reply. onMemberListInfo rebuilds the rows, ranks them by time
 * and by total, and stores both ranks in each row's name; the total and time buttons later invert
 * those ranks before Reposition. Position and kick replies only request the list again. OnDisable
 * removes every handler and cancels the repeating expiry refresh.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class KnightPanel : BaseMonoBehaviour
{
	public GameObject knightRankBtn;
	public GameObject tipBtn;
	public GameObject closeBtn;
	public GameObject autoInviteBtn;
	public GameObject examineBtn;
	public GameObject exitKnightBtn;
	public GameObject editBtn;
	public GameObject menberBtn;
	public GameObject tabBtn3;
	public GameObject totalBtn;
	public GameObject timeBtn;
	public GameObject zone;

	public UIButton bigBtn1;
	public GameObject bigBtn1limitSign;
	public UILabel limitLevelTxt;
	public UIButton bigBtn2;
	public UIButton bigBtn3;

	public UISprite expSp;
	public KnightMemberScrollView memberScrollView;
	/// <summary>
	/// Rows built by the last member-list reply; null until the first one arrives.
	/// </summary>
	private List<KnightMemberItem> memberList;

	public TipSign notifyTipNum;
	public TipSign homeTipNum;
	public TipSign duelTipNum;

	/// <summary>
	/// City slots filled by showCity, indexed from 0 in the same order as the entries of the
	/// union_occupy_level setting.
	/// </summary>
	public List<KnightCityAwardItem> cityList;

	private KnightEditPanel editPanel;
	private KnightRankPanel rankPanel;
	private KnightAddPanel addPanel;
	private KnightHomePanel homePanel;

	public  UILabel shortNameTxt;
	public  UILabel knightLevelTxt;
	public  UILabel knightNameTxt;
	public  UILabel memberNumTxt;
	public  UILabel LeaderNameTxt;
	public  UILabel expTxt;
	public  UILabel examineTxt;
	public  UILabel noticeTxt;
	public  UILabel expireTimeTxt;

	private UILabel modulartitleTxt;
	private UILabel occupationTxt;
	private UILabel hoccupationTxt;
	private UILabel occupationTxt2;
	private UILabel hoccupationTxt2;
	private UILabel occupationTxt3;
	private UILabel hoccupationTxt3;
	private UILabel rankingTxt;
	private UILabel xnoticeTxt;
	private UILabel notice;
	private UILabel editTxt;
	private UILabel receiveTxt1;
	private UILabel receiveTxt2;
	private UILabel receiveTxt3;
	private UILabel receiveTxt4;
	private UILabel timeTxt;
	private UILabel levelTxt;
	private UILabel InterTxt;
	private UILabel keyinvitationTxt;
	private UILabel toexamineTxt;
	private UILabel memberTxt;
	private UILabel contributionTxt;
	private UILabel onlineTxt;
	private UILabel operationTxt;
	private UILabel exit;
	/// <summary>
	/// Caches the static labels by hierarchy path and localizes them. If a path no longer matches,
	/// FindChild returns null and the chained GetComponent throws a NullReferenceException.
	/// </summary>
	private void InitPanel()
	{
		modulartitleTxt = transform.FindChild ("bg/modulartitleTxt").GetComponent<UILabel> ();
		occupationTxt = transform.FindChild ("btnGrid/tabBtn1/Animation/gray/occupationTxt").GetComponent<UILabel> ();
		hoccupationTxt = transform.FindChild ("btnGrid/tabBtn1/Animation/highLight/occupationTxt").GetComponent<UILabel> ();
		occupationTxt2 = transform.FindChild ("btnGrid/tabBtn2/Animation/gray/occupationTxt").GetComponent<UILabel> ();
		hoccupationTxt2 = transform.FindChild ("btnGrid/tabBtn2/Animation/highLight/occupationTxt").GetComponent<UILabel> ();
		occupationTxt3 = transform.FindChild ("btnGrid/tabBtn3/Animation/gray/occupationTxt").GetComponent<UILabel> ();
		hoccupationTxt3 = transform.FindChild ("btnGrid/tabBtn3/Animation/highLight/occupationTxt").GetComponent<UILabel> ();
		rankingTxt = transform.FindChild ("knightRankBtn/rankingTxt").GetComponent<UILabel> ();
		xnoticeTxt = transform.FindChild ("formation/mbg1/descTxt/xnoticeTxt").GetComponent<UILabel> ();
		notice = transform.FindChild ("formation/mbg1/notice").GetComponent<UILabel> ();
		editTxt = transform.FindChild ("formation/mbg1/editBtn/editTxt").GetComponent<UILabel> ();
		receiveTxt1 = transform.FindChild ("formation/mbg2/Grid/castleItemon/getBtn/receiveTxt").GetComponent<UILabel> ();
		receiveTxt2 = transform.FindChild ("formation/mbg2/Grid/castleItemtw/getBtn/receiveTxt").GetComponent<UILabel> ();
		receiveTxt3 = transform.FindChild ("formation/mbg2/Grid/castleItemth/getBtn/receiveTxt").GetComponent<UILabel> ();
		receiveTxt4 = transform.FindChild ("formation/mbg2/Grid/castleItemfo/getBtn/receiveTxt").GetComponent<UILabel> ();
		timeTxt = transform.FindChild ("formation/mbg3/Grid/knightItem1/timeTxt").GetComponent<UILabel> ();
		levelTxt = transform.FindChild ("formation/mbg3/Grid/knightItem1/limitSign/levelTxt").GetComponent<UILabel> (); 
		InterTxt = transform.FindChild ("formation/mbg3/Grid/knightItem1/InterTxt").GetComponent<UILabel> ();
		keyinvitationTxt = transform.FindChild ("formation/autoInviteBtn/keyinvitationTxt").GetComponent<UILabel> ();
		toexamineTxt = transform.FindChild ("formation/examineBtn/toexamineTxt").GetComponent<UILabel> ();
		memberTxt = transform.FindChild ("knightMemberPanel/upBg/memberTxt").GetComponent<UILabel> ();
		contributionTxt = transform.FindChild ("knightMemberPanel/upBg/contributionTxt").GetComponent<UILabel> ();
		onlineTxt = transform.FindChild ("knightMemberPanel/upBg/onlineTxt").GetComponent<UILabel> ();
		operationTxt = transform.FindChild ("knightMemberPanel/Scroll View/memberItem/opreateBtn/operationTxt").GetComponent<UILabel> ();
		exit = transform.FindChild ("formation/exitKnightBtn/Label").GetComponent<UILabel> ();
		InitDefaultUIlabel ();
	}
	private void InitDefaultUIlabel()
	{
		modulartitleTxt.text=Manager.Language.GetString("KnightPanel.modulartitleTxt");
		occupationTxt.text=Manager.Language.GetString("KnightPanel.occupationTxt");
		hoccupationTxt.text=Manager.Language.GetString("KnightPanel.occupationTxt");
		occupationTxt2.text=Manager.Language.GetString("KnightPanel.occupationTxt2");
		hoccupationTxt2.text=Manager.Language.GetString("KnightPanel.occupationTxt2");
		occupationTxt3.text=Manager.Language.GetString("KnightPanel.occupationTxt3");
		hoccupationTxt3.text=Manager.Language.GetString("KnightPanel.occupationTxt3");
		rankingTxt.text=Manager.Language.GetString("KnightPanel.rankingTxt");
		xnoticeTxt.text=Manager.Language.GetString("KnightPanel.notice")+":";
		notice.text=Manager.Language.GetString("KnightPanel.notice");
		editTxt.text=Manager.Language.GetString("KnightPanel.editTxt");
		receiveTxt1.text=Manager.Language.GetString("BtnGet");
		receiveTxt2.text=Manager.Language.GetString("BtnGet");
		receiveTxt3.text=Manager.Language.GetString("BtnGet");
		receiveTxt4.text=Manager.Language.GetString("BtnGet");
		timeTxt.text=Manager.Language.GetString("KnightPanel.timeTxt");
		levelTxt.text=Manager.Language.GetString("KnightPanel.levelTxt"); 
		InterTxt.text=Manager.Language.GetString("KnightPanel.InterTxt");
		keyinvitationTxt.text=Manager.Language.GetString("KnightPanel.keyinvitationTxt");
		toexamineTxt.text=Manager.Language.GetString("KnightPanel.toexamineTxt");
		memberTxt.text=Manager.Language.GetString("KnightPanel.memberTxt");
		contributionTxt.text=Manager.Language.GetString("KnightPanel.contributionTxt");
		onlineTxt.text=Manager.Language.GetString("KnightPanel.onlineTxt");
		operationTxt.text=Manager.Language.GetString("KnightPanel.operationTxt");
		exit.text=Manager.Language.GetString("KnightPanel.exit");
	}
	#region override

	public void Awake ()
	{
		// Labels are localized before any handler can fire. The tip button uses onPress instead of
		// onClick, so its tooltip stays up only while the button is held.
		InitPanel ();
		UIEventListener.Get (knightRankBtn).onClick = onClick;
		UIEventListener.Get (tipBtn).onPress = onPress;
		UIEventListener.Get (closeBtn).onClick = onClick;
		UIEventListener.Get (autoInviteBtn).onClick = onClick;
		UIEventListener.Get (examineBtn).onClick = onClick;
		UIEventListener.Get (exitKnightBtn).onClick = onClick;
		UIEventListener.Get (editBtn).onClick = onClick;
		UIEventListener.Get (menberBtn).onClick = onClick;

		UIEventListener.Get (bigBtn1.gameObject).onClick = onClick;
		UIEventListener.Get (bigBtn2.gameObject).onClick = onClick;
		UIEventListener.Get (bigBtn3.gameObject).onClick = onClick;

		UIEventListener.Get (totalBtn).onClick = onClick;
		UIEventListener.Get (timeBtn).onClick = onClick;
	}

	void onPress (GameObject go, bool state)
	{
		if (state) { 
			string str = Manager.Language.GetString("KnightPanel.str");
			UITooltip.Show (str);
		} else { 
			UITooltip.Hide ();
		}
	}

	private void onClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// Sub-panels are loaded under this transform on first use and only reactivated afterwards,
		// so their state carries over between openings.
		if (knightRankBtn == go) {
			if (rankPanel == null) {
				rankPanel = ToolKit.loadPrefab<KnightRankPanel> ("panles/KnightRankPanel", transform, "KnightRankPanel") as KnightRankPanel;
			}
			rankPanel.gameObject.SetActive (true);
		} else if (closeBtn == go) {
			main.hideKnightPanel ();
			main.showIndexPanel ();
		} else if (autoInviteBtn == go) {
			Socket.Send (CMD.Union_invite);
		} else if (examineBtn == go) {
			// Opening the review panel clears the pending-application flag and hides its sign;
			// onNotifyInfo sets the flag again when a new application arrives.
			Data.role.union_apply = 0;
			notifyTipNum.hide ();
			if (addPanel == null) {
				addPanel = ToolKit.loadPrefab<KnightAddPanel> ("panles/KnightAddPanel", transform, "KnightAddPanel") as KnightAddPanel;
			}
			addPanel.gameObject.SetActive (true);
		} else if (exitKnightBtn == go) {
			// The union_exit_cd setting value is shown in the confirmation text. Union_quit is
			// sent only on confirmation, and onQuitInfo handles the reply.
			setting_info info = Cache.SettingInfo ["union_exit_cd"] as setting_info;
			Dialog.show(Manager.Language.GetString("DialogDefaultTitle"),string.Format(Manager.Language.GetString("KnightPanel.Dialog"),info.value),delegate(bool yes) {
				if (yes) {
					Socket.Send (CMD.Union_quit);
				}
			});
		} else if (editBtn == go) {
			if (editPanel == null) {
				editPanel = ToolKit.loadPrefab<KnightEditPanel> ("panles/KnightEditPanel", transform, "KnightEditPanel") as KnightEditPanel;
			}
			editPanel.gameObject.SetActive (true);
		} else if (menberBtn == go) {
			Socket.Send (CMD.Union_getMemberList);
		} else if (bigBtn1.gameObject == go) {
			main.hideKnightPanel ();
			main.showLandWarFirstPanel();
		} else if (bigBtn2.gameObject == go) {
			duelTipNum.hide ();
			main.hideKnightPanel ();
            main.showKnightDuelPanel();
		} else if (bigBtn3.gameObject == go) {
            // Resets the home count that show passes to homeTipNum, then hides the sign before
            // opening the home panel.
            Data.role.union_home = 0;
			homeTipNum.hide ();
			if (homePanel == null) {
				homePanel = ToolKit.loadPrefab<KnightHomePanel> ("panles/KnightHomePanel", transform, "KnightHomePanel") as KnightHomePanel;
			}
			homePanel.gameObject.SetActive (true);
		} else if (go == totalBtn) {
			// The y scale flips the button graphic to mark sort direction; only exact values of 1
			// and -1 are toggled.
			if (totalBtn.transform.localScale.y == 1.0f) {
				totalBtn.transform.localScale = new Vector3 (1f, -1f, 1f);
			} else if (totalBtn.transform.localScale.y == -1.0f) {
				totalBtn.transform.localScale = new Vector3 (1f, 1f, 1f);
			}
			for (int i = 0; i < memberList.Count; i++) {
				// 2000 - totalIndex mirrors the ranks: 1001 becomes 999 and 1003 becomes 997, so
				// the former top row now holds the largest value, and a second click restores the
				// originals. The name puts totalIndex first, making total the primary key and time
				// the tie-breaker; totalIndex 999 with timeIndex 1002 gives "9991002".
				memberList [i].totalIndex = 1000 - memberList [i].totalIndex + 1000;
				memberList [i].name = string.Format ("{0}{1}", memberList [i].totalIndex, memberList [i].timeIndex);
			}
			memberScrollView.Reposition ();
		} else if (go == timeBtn) {
			if (timeBtn.transform.localScale.y == 1.0f) {
				timeBtn.transform.localScale = new Vector3 (1f, -1f, 1f);
			} else if (timeBtn.transform.localScale.y == -1.0f) {
				timeBtn.transform.localScale = new Vector3 (1f, 1f, 1f);
			}
			for (int i = 0; i < memberList.Count; i++) {
				memberList [i].timeIndex = 1000 - memberList [i].timeIndex + 1000;
				// Same mirroring as for totals, but timeIndex now leads the name, so time becomes
				// the primary key and total the tie-breaker.
				memberList [i].name = string.Format ("{0}{1}", memberList [i].timeIndex, memberList [i].totalIndex);
			}
			memberScrollView.Reposition ();
		}
	}

	public void OnEnable ()
	{
		if (Socket) {
			Socket.addCallBack (CMD.Union_getinfo, onInfo);
			Socket.addCallBack (CMD.Union_invite, onInvoteInfo);
			Socket.addCallBack (CMD.Union_getMemberList, onMemberListInfo);
			Socket.addCallBack (CMD.Union_quit, onQuitInfo);
			// Position changes and kicks share one handler, because both only need a fresh member
			// list.
			Socket.addCallBack (CMD.Union_position, onPositionInfo);
			Socket.addCallBack (CMD.Union_kick, onPositionInfo);
			Socket.addCallBack (CMD.Union_notify, onNotifyInfo);

			Socket.Send (CMD.Union_getinfo);

			// The third tab is shown only once the role reaches the level configured for the
			// knightMarriagePanel menu.
			menus m = (menus)Cache.MenusList [IndexPanel.Menu.knightMarriagePanel.ToString ()];
			tabBtn3.gameObject.SetActive (Data.role.level >= m.level);
		}
	}

	public void OnDisable ()
	{
		if (Socket) {
			Socket.removeCallBack (CMD.Union_getinfo, onInfo);
			Socket.removeCallBack (CMD.Union_invite, onInvoteInfo);
			Socket.removeCallBack (CMD.Union_getMemberList, onMemberListInfo);
			Socket.removeCallBack (CMD.Union_quit, onQuitInfo);
			Socket.removeCallBack (CMD.Union_position, onPositionInfo);
			Socket.removeCallBack (CMD.Union_kick, onPositionInfo);
			Socket.removeCallBack (CMD.Union_notify, onNotifyInfo);
		}
		// Stops the InvokeRepeating started in show. It sits outside the Socket check, so the
		// timer stops even without a socket.
		CancelInvoke ();
	}

	private void onPositionInfo(JsonData msg){
		Socket.Send (CMD.Union_getMemberList);
	}

	private void onQuitInfo(JsonData msg){
		// After the quit reply the panel closes, the index panel opens and union_id is emptied, so
		// the role no longer has a union locally.
		Tip.show(Manager.Language.GetString("KnightPanel.Tip"),20);
		main.hideKnightPanel ();
		main.showIndexPanel ();
		Data.role.union_id = string.Empty;
	}

	private void onInvoteInfo(JsonData msg){
		// The reply carries the new invite expiry, which showExpireTime checks against local_time
		// right away.
		Data.knight.invite_expire = (int)msg ["data"] ["invite_expire"];
		showExpireTime ();
	}

	private void showExpireTime(){
		// Remaining time is the expiry minus local_time: an expiry of 1300 and a local time of
		// 1000 pass 300 to timeFormatOnlyMin. A negative result hides the label, while exactly 0
		// still shows it.
		int diff = Data.knight.invite_expire - Data.role.local_time;
		if (diff >= 0) {
			expireTimeTxt.gameObject.SetActive(true);
			expireTimeTxt.text = string.Format (Manager.Language.GetString("KnightPanel.expireTimeTxt"), StringUtil.timeFormatOnlyMin (diff));
		} else {
			expireTimeTxt.gameObject.SetActive(false);
		}
	}

	private void onInfo (JsonData msg)
	{
		// show reads Data.knight, so both init calls have to run before it.
		Data.knight.initData (msg ["data"]);
		Data.knight.initKnitData ();
		show ();
	}

	private void onMemberListInfo(JsonData msg){
		Data.knight.initMemberInfo (msg ["data"] ["list"]);
		// The sort arrows reset to their default, because both ranks are recomputed below in
		// descending order.
		totalBtn.transform.localScale = new Vector3 (1f, 1f, 1f);
		timeBtn.transform.localScale = new Vector3 (1f, 1f, 1f);
		memberList = new List<KnightMemberItem> ();
		// Old rows are removed and the list is recreated, so rows from an earlier reply are never
		// ranked again.
		memberScrollView.removeItems ();
		for (int i = 0; i < Data.knight.memberList.Count; i++) {
			KnightData.MemberInfo info = (KnightData.MemberInfo)Data.knight.memberList [i];
			GameObject lsObj = memberScrollView.addItem (info);
            KnightMemberItem item = lsObj.GetComponent<KnightMemberItem>();
            memberList.Add(item);
		}
		// Rows sorted newest first get timeIndex 1001, 1002 and so on. A row whose time equals the
		// previous row's copies that index, so times 50, 50, 40 give 1001, 1001, 1003.
		memberList.Sort (new MemberTimeCompare ());
		for (int i = 0; i < memberList.Count; i++) {
			memberList [i].timeIndex = i + 1001;
			if(i != 0 && memberList [i]._info.time == memberList [i - 1]._info.time){
				memberList [i].timeIndex = memberList [i - 1].timeIndex;
			}
		}

		// Same tie-sharing ranking for total. Indices start at 1001 so small ranks still have four
		// digits and the joined name compares correctly as a string. totalIndex leads, so the
		// first display is ordered by total with time breaking ties.
		memberList.Sort (new MemberTotalCompare ());
		for (int i = 0; i < memberList.Count; i++) {
			memberList [i].totalIndex = i + 1001;
			if(i != 0 && memberList [i]._info.total == memberList [i - 1]._info.total){
				memberList [i].totalIndex = memberList [i - 1].totalIndex;
			}
			memberList [i].name = string.Format ("{0}{1}", memberList [i].totalIndex, memberList [i].timeIndex);
		}
		memberScrollView.Reposition ();
	}

	private void onNotifyInfo(JsonData msg){
		Data.role.union_apply = 1;
		// The second argument tells the sign whether the review button is currently active and
		// enabled.
		notifyTipNum.show (Data.role.union_apply, examineBtn.activeSelf && examineBtn.GetComponent<UIButton> ().isEnabled);
	}
#endregion

	public void show ()
	{
		shortNameTxt.text = Data.knight.short_name;
		knightLevelTxt.text = Data.knight.level.ToString ();
		knightNameTxt.text = string.Format (Manager.Language.GetString("KnightPanel.knightNameTxt"), Data.knight.name);
		memberNumTxt.text = "(" + Data.knight.num + "/" + Data.knight.max + ")";
		LeaderNameTxt.text = string.Format (Manager.Language.GetString("KnightPanel.LeaderNameTxt"), Data.knight.owner_name);

		// A next_exp of 0 shows a full bar and fixed text in place of the ratio, which also avoids
		// dividing by zero. Otherwise an exp of 30 out of 120 fills a quarter of the bar.
		if (Data.knight.next_exp != 0) {
			expTxt.text = Data.knight.exp + "/" + Data.knight.next_exp;
			expSp.fillAmount = (float)Data.knight.exp / (float)Data.knight.next_exp;
		} else {
			expSp.fillAmount = 1.0f;
			expTxt.text = Manager.Language.GetString("KnightPanel.expTxt");
		}

		examineTxt.text = string.Format (Manager.Language.GetString("KnightPanel.examineTxt"), CheckToString (Data.knight.check));

		noticeTxt.text = Data.knight.notice;

		// Only the union owner sees the edit button.
		editBtn.gameObject.SetActive (Data.knight.owner == Data.role.uid);

		// Refreshes the expiry text every 60 seconds after a 60-second delay; the direct call
		// below covers the time before the first tick.
		InvokeRepeating ("showExpireTime", 60, 60);

		showExpireTime ();


		// The first big button unlocks at the LandWarFirstPanel menu level; below that level it is
		// disabled and the limit sign is shown.
		int limitLv = ((menus)Cache.MenusList["LandWarFirstPanel"]).level;
		
		limitLevelTxt.text = string.Format (Manager.Language.GetString("KnightPanel.limitLevelTxt"), limitLv);
		
		if (Data.role.level < limitLv) {
			bigBtn1.isEnabled = false;
			bigBtn1limitSign.SetActive (true);

		} else {
			bigBtn1.isEnabled = true;
			bigBtn1limitSign.SetActive (false);
		}


		// Each tip sign receives its count and whether its button is currently active and enabled.
		notifyTipNum.show (Data.role.union_apply, examineBtn.activeSelf && examineBtn.GetComponent<UIButton> ().isEnabled);
		homeTipNum.show (Data.role.union_home, bigBtn3.isEnabled && bigBtn3.gameObject.activeSelf);
		duelTipNum.show (Data.role.union_race, bigBtn2.isEnabled && bigBtn2.gameObject.activeSelf);

		zone.SetActive (Data.knight.zone == 1);

		showCity ();
	}

	private void showCity(){
		// land_max for the union level gives the number of open city slots. With land_max 2, slots
		// 0 and 1 open and the rest show their entry from the comma-separated union_occupy_level
		// setting, so that setting needs an entry for each locked slot.
		union_level level = (union_level)Cache.UnionLevelList [Data.knight.level];
		setting_info lvInfo = (setting_info)Cache.SettingInfo ["union_occupy_level"];
		string[] lvStr = StringUtil.Split (lvInfo.value, ",");
		for (int i = 0; i < cityList.Count; i++) {
			KnightCityAwardItem cityItem = cityList [i];
			if (level.land_max >= i + 1) {
				cityItem.showOpen();
			} else {
				cityItem.showLimit(lvStr[i]);
			}
		}

		// Owned lands then fill slots from index 0 in the dictionary's enumeration order, so
		// landsDic can hold no more entries than cityList.
		int k = 0;
		foreach (KeyValuePair<int, int> kv in Data.knight.landsDic) {
			cityList[k].show(kv.Key,kv.Value);
			k++;
		}
	}

	/// <summary>
	/// Maps check values 1 to 3 to their own texts; any other value, including 0, gets the Setup4
	/// text.
	/// </summary>
	private string CheckToString(int check){
		string str=string.Empty;
		switch (check) {
		case 1:
			str=Manager.Language.GetString("KnightPanel.str.Setup1");
			break;
		case 2:
			str=Manager.Language.GetString("KnightPanel.str.Setup2");
			break;
		case 3:
			str=Manager.Language.GetString("KnightPanel.str.Setup3");
			break;
		default:
			str=Manager.Language.GetString("KnightPanel.str.Setup4");
			break;
		}
		return str;
	}

	/// <summary>
	/// Sorts in descending order: times 500 and 300 give 300 - 500 = -200, which puts the later
	/// time first.
	/// </summary>
	internal class MemberTimeCompare : IComparer<KnightMemberItem>{
		public int Compare(KnightMemberItem x, KnightMemberItem y){
			return y._info.time - x._info.time;
		}
	}

	/// <summary>
	/// Descending by total like the time comparer, so the largest total gets rank 1001.
	/// </summary>
	internal class MemberTotalCompare : IComparer<KnightMemberItem>{
		public int Compare(KnightMemberItem x, KnightMemberItem y){
			return y._info.total - x._info.total;
		}
	}
}
