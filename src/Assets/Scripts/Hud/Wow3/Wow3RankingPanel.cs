/*
 * Runs the ranking panel, which has one tab for player ranks and one for alliance ranks. show
 * picks the tab from whether the first tab's highlight is visible, sends that rank request and
 * activates the panel; its OnEnable registers the two response handlers, and OnDisable removes
 * them. Each handler fills the own player or own alliance summary row, rebuilds its scroll list
 * from the data stored in Data.worldWar, and switches the visible widgets to its tab. Tab clicks
 * either send a fresh request or, for the tab chosen in show, just swap the views back. The uid
 * and _id values set by the handlers are read later by the icon and alliance-name clicks.
 */
using System;
using UnityEngine;
using LitJson;
//军团战排名 面板
public class Wow3RankingPanel : BaseMonoBehaviour
{
	
	private UIGrid btnGrid;
	private UILabel titleTxt;
	private UILabel smalltitleTxt;
	private UILabel untitleTxt;
	private UILabel tabBtn1Txt1;
	private UILabel tabBtn1Txt2;
	private UILabel tabBtn2Txt1;
	private UILabel tabBtn2Txt2;
	private GameObject tabBtn1;
	private GameObject tabBtn2;
	private GameObject closeBtn;
	private GameObject btn1light;
	public Wow3RankScrollView list;
	public Wow3UnRankScrollView list1;
	public GameObject myWow3RankItem;
	private UILabel powerTxt;
	private UILabel levelTxt;
	private UILabel heroNameTxt;
	private UILabel zldTxt;
	private UILabel ysTxt;
	private UILabel ssTxt;
	private UILabel rankTxt;
	private UISprite icon;
	private GameObject yellowBox;
	public GameObject unmyWow3RankItem;
	private UILabel unpowerTxt;
	private UILabel unlevelTxt;
	private UILabel unheroNameTxt;
	private UILabel unmemberTxt;
	private UILabel untheTxt;
	private UILabel unrankTxt;
	private GameObject unyellowBox;
	public GameObject myWow3ApplyItem;
	public GameObject applyBtn;
	private UILabel unrankTxt1;
	private UILabel applyTxt;

	private int _rank;
	/// <summary>
	/// Alliance name from the last alliance response. Empty means the player has no alliance, and
	/// the second tab then shows the apply row instead of the alliance row.
	/// </summary>
	private string _name;
	/// <summary>
	/// Tab requested by show: 1 for players, 2 for alliances. Only show sets it; clicks never
	/// change it.
	/// </summary>
	private int btn;
	/// <summary>
	/// Uid opened by the icon click; OnPlayerRank sets it to the player's own uid.
	/// </summary>
	private string uid;
	/// <summary>
	/// Alliance id opened by the alliance-name click, set by OnAllianceRank only when the player
	/// has an alliance.
	/// </summary>
	private string _id;

	public Wow3RankingPanel ()
	{
		
	}
	
	void Awake ()
	{
		InitPanel ();
	}
	
	/// <summary>
	/// Every lookup depends on the prefab's child paths. A missing child makes FindChild return
	/// null, and the GetComponent or gameObject call on it then throws.
	/// </summary>
	void InitPanel ()
	{
		btnGrid = transform.FindChild ("btnGrid").GetComponent<UIGrid> ();
		titleTxt = transform.FindChild ("titleTxt").GetComponent<UILabel> ();
		closeBtn = transform.FindChild ("closeBtn").gameObject;
		
		smalltitleTxt = transform.FindChild ("backgrood/smalltitleTxt").GetComponent<UILabel> ();
		untitleTxt = transform.FindChild ("backgrood/untitleTxt").GetComponent<UILabel> ();
		
		tabBtn1 = transform.FindChild ("btnGrid/tabBtn1").gameObject;
		tabBtn2 = transform.FindChild ("btnGrid/tabBtn2").gameObject;
		btn1light = transform.FindChild ("btnGrid/tabBtn1/Animation/highLight").gameObject;
		tabBtn1Txt1 = transform.FindChild ("btnGrid/tabBtn1/Animation/gray/Label").GetComponent<UILabel> ();
		tabBtn1Txt2 = transform.FindChild ("btnGrid/tabBtn1/Animation/highLight/Label").GetComponent<UILabel> ();
		tabBtn2Txt1 = transform.FindChild ("btnGrid/tabBtn2/Animation/gray/Label").GetComponent<UILabel> ();
		tabBtn2Txt2 = transform.FindChild ("btnGrid/tabBtn2/Animation/highLight/Label").GetComponent<UILabel> ();
		
		powerTxt = transform.FindChild ("Scroll View/myWow3RankItem/powerTxt").GetComponent<UILabel> ();
		levelTxt = transform.FindChild ("Scroll View/myWow3RankItem/levelTxt").GetComponent<UILabel> ();
		heroNameTxt = transform.FindChild ("Scroll View/myWow3RankItem/heroNameTxt").GetComponent<UILabel> ();
		zldTxt = transform.FindChild ("Scroll View/myWow3RankItem/zldTxt").GetComponent<UILabel> ();
		ysTxt = transform.FindChild ("Scroll View/myWow3RankItem/ysTxt").GetComponent<UILabel> ();
		ssTxt = transform.FindChild ("Scroll View/myWow3RankItem/ssTxt").GetComponent<UILabel> ();
		
		rankTxt = transform.FindChild ("Scroll View/myWow3RankItem/rankTxt").GetComponent<UILabel> ();
		
		
		icon = transform.FindChild ("Scroll View/myWow3RankItem/icon").GetComponent<UISprite> ();
		yellowBox = transform.FindChild ("Scroll View/myWow3RankItem/yellowBox").gameObject;
		
		unpowerTxt = transform.FindChild ("Scroll View1/myWow3UnRankItem/powerTxt").GetComponent<UILabel> ();
		unlevelTxt = transform.FindChild ("Scroll View1/myWow3UnRankItem/levelTxt").GetComponent<UILabel> ();
		unheroNameTxt = transform.FindChild ("Scroll View1/myWow3UnRankItem/heroNameTxt").GetComponent<UILabel> ();
		unmemberTxt = transform.FindChild ("Scroll View1/myWow3UnRankItem/memberTxt").GetComponent<UILabel> ();
		untheTxt = transform.FindChild ("Scroll View1/myWow3UnRankItem/theTxt").GetComponent<UILabel> ();
		
		unrankTxt = transform.FindChild ("Scroll View1/myWow3UnRankItem/rankTxt").GetComponent<UILabel> ();
		
		unyellowBox = transform.FindChild ("Scroll View1/myWow3UnRankItem/yellowBox").gameObject;
		
		unrankTxt1 = transform.FindChild ("Scroll View1/myWow3ApplyItem/rankTxt").GetComponent<UILabel> ();
		
		applyTxt = transform.FindChild ("Scroll View1/myWow3ApplyItem/applyBtn/applyTxt").GetComponent<UILabel> ();
		
		// The gray and highlighted labels of each tab read the same Txt1 key, so each tab shows
		// the same text in either state.
		smalltitleTxt.text = Manager.Language.GetString ("Wow3RankingPanel.smalltitleTxt", string.Empty);
		untitleTxt.text = Manager.Language.GetString ("Wow3RankingPanel.untitleTxt", string.Empty);
		titleTxt.text = Manager.Language.GetString ("Wow3RankingPanel.titleTxt", string.Empty);
		tabBtn1Txt1.text = Manager.Language.GetString ("Wow3RankingPanel.tabBtn1Txt1", string.Empty);
		tabBtn1Txt2.text = Manager.Language.GetString ("Wow3RankingPanel.tabBtn1Txt1", string.Empty);
		tabBtn2Txt1.text = Manager.Language.GetString ("Wow3RankingPanel.tabBtn2Txt1", string.Empty);
		tabBtn2Txt2.text = Manager.Language.GetString ("Wow3RankingPanel.tabBtn2Txt1", string.Empty);
		unrankTxt1.text = Manager.Language.GetString ("Wow3RankingPanel.unrankTxt1", string.Empty);
		applyTxt.text = Manager.Language.GetString ("Wow3RankingPanel.applyTxt", string.Empty);
		
		// All six clickable widgets share onMouseClick, which tells them apart by comparing the
		// sender with each cached object.
		UIEventListener.Get (closeBtn).onClick = onMouseClick;
		UIEventListener.Get (tabBtn1).onClick = onMouseClick;
		UIEventListener.Get (tabBtn2).onClick = onMouseClick;
		UIEventListener.Get (applyBtn).onClick = onMouseClick;
		UIEventListener.Get (icon.gameObject).onClick = onMouseClick;
		UIEventListener.Get (unheroNameTxt.gameObject).onClick = onMouseClick;
		
	}
	
	void onMouseClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == closeBtn) {
			main.showWorldWarPanel ();
			gameObject.SetActive (false);
		} else if (go == tabBtn1) {
			// btn only changes in show, so the tab chosen there just toggles the views over data
			// already loaded. The other tab sends a new request on every click, and its response
			// handler does the view switch.
			if (btn != 1) {
				Socket.Send (CMD.WorldWar_playerRank);
			} else {
				smalltitleTxt.gameObject.SetActive (true);
				untitleTxt.gameObject.SetActive (false);
				list.gameObject.SetActive (true);
				list1.gameObject.SetActive (false);
				myWow3RankItem.gameObject.SetActive (true);
				unmyWow3RankItem.gameObject.SetActive (false);
				myWow3ApplyItem.gameObject.SetActive (false);
			}
		
		} else if (go == tabBtn2) {
			if (btn != 2) {
				Socket.Send (CMD.WorldWar_allianceRank);
			} else {
				smalltitleTxt.gameObject.SetActive (false);
				untitleTxt.gameObject.SetActive (true);
				list1.gameObject.SetActive (true);
				list.gameObject.SetActive (false);
				myWow3RankItem.gameObject.SetActive (false);
				// An empty alliance name shows the apply row in place of the own-alliance row.
				if (_name != string.Empty) {
					unmyWow3RankItem.gameObject.SetActive (true);
					myWow3ApplyItem.gameObject.SetActive (false);
				} else {
					myWow3ApplyItem.gameObject.SetActive (true);
					unmyWow3RankItem.gameObject.SetActive (false);
				}
			}
		} else if (go == applyBtn) {
            gameObject.SetActive(false);
            main.showWow3UnionApplyPanel();
        } else if (icon.gameObject == go) {
			main.showWow3InformationPanel (uid, 1);
		} else if (unheroNameTxt.gameObject == go) {
			main.showWow3UnionPanel (_id);
		}
	}
	
	public void OnEnable ()
	{
		// Socket is tested as a Unity object, so handlers are only added when it exists. OnDisable
		// removes the same pair, so a hidden panel gets no rank responses.
		if (Socket) {
			Socket.addCallBack (CMD.WorldWar_playerRank, OnPlayerRank);
			Socket.addCallBack (CMD.WorldWar_allianceRank, OnAllianceRank);
		}
	}
	
	public void OnDisable ()
	{
		if (Socket) {
			Socket.removeCallBack (CMD.WorldWar_playerRank, OnPlayerRank);
			Socket.removeCallBack (CMD.WorldWar_allianceRank, OnAllianceRank);
		}
	}
	
	void OnPlayerRank (JsonData msg)
	{
		// A rank of 0 shows the localized Wow3RankingPanel.rankTxt string instead of a number;
		// rank 12 shows "12".
		int rank = (int)	msg ["data"] ["rank"];
		
		_rank = rank;
		if (rank == 0) {
			rankTxt.text = Manager.Language.GetString ("Wow3RankingPanel.rankTxt", string.Empty);
		} else {
			rankTxt.text = Convert.ToString (rank);
		}

        // With its own uid stored, the summary row's icon opens the player's own information
        // panel.
        uid = Data.role.uid;

		myWow3RankItem.gameObject.SetActive (true);
		yellowBox.gameObject.SetActive (true);
		Res.showHeadIcon (icon, Data.role.mod, true);
		
		heroNameTxt.text = Data.role.role_name;

        levelTxt.text = Convert.ToString(Data.role.level);

		
		// The response's city number indexes the cached city map table, and the row shows that
		// map's name.
		wow_city_map map = (wow_city_map)Cache.WowCityMapList [(int)	msg ["data"] ["city"]];
		ssTxt.text = map.name;
		
		ysTxt.text = Convert.ToString ((int)	msg ["data"] ["fortress_num"]);
		zldTxt.text = Convert.ToString ((int)	msg ["data"] ["field_num"]);
		powerTxt.text = Convert.ToString ((int)	msg ["data"] ["power"]);
		myWow3ApplyItem.gameObject.SetActive (false);
		unmyWow3RankItem.gameObject.SetActive (false);
		
		smalltitleTxt.gameObject.SetActive (true);
		untitleTxt.gameObject.SetActive (false);
		list1.gameObject.SetActive (false);
		list.gameObject.SetActive (true);
		
		// The list is stored in Data.worldWar first. removeItems clears the old rows, the loop
		// adds one row per stored entry, and Reposition lays them out once all are added.
		Data.worldWar.initPlayerRankList (msg ["data"]);
		list.removeItems ();
		
		for (var i=0; i<Data.worldWar.playerRankList.Count; i++) {
			var info = Data.worldWar.playerRankList [i];
			list.addItem (info);
		}
		
		list.Reposition ();
	}
	
	void OnAllianceRank (JsonData msg)
	{
		int rank = (int)	msg ["data"] ["rank"];
		_name = (string)msg ["data"] ["name"];
		// A non-empty name fills the own-alliance row and stores the alliance id for the name
		// click. An empty name shows the apply row instead.
		if ((string)msg ["data"] ["name"] != string.Empty) {
			if (rank == 0) {
				unrankTxt.text = Manager.Language.GetString ("Wow3RankingPanel.unrankTxt", string.Empty);
			} else {
				unrankTxt.text = Convert.ToString (rank);
			}
			unmyWow3RankItem.gameObject.SetActive (true);
			unyellowBox.gameObject.SetActive (true);
			unmemberTxt.text = Convert.ToString ((int)	msg ["data"] ["num"]);
			unheroNameTxt.text = (string)msg ["data"] ["name"];
			unlevelTxt.text = Convert.ToString ((int)	msg ["data"] ["level"]);
			wow_city_map map = (wow_city_map)Cache.WowCityMapList [(int)	msg ["data"] ["city"]];
			untheTxt.text = map.name;
			unpowerTxt.text = Convert.ToString ((int)	msg ["data"] ["power"]);
			_id = (string)msg ["data"] ["id"];

			

		} else if ((string)msg ["data"] ["name"] == string.Empty)
        {
            myWow3ApplyItem.gameObject.SetActive(true);

        }

		// Whatever the name, the panel switches to the alliance tab's widgets.
		myWow3RankItem.gameObject.SetActive (false);
		smalltitleTxt.gameObject.SetActive (false);
		untitleTxt.gameObject.SetActive (true);
		list1.gameObject.SetActive (true);
		list.gameObject.SetActive (false);
		
		Data.worldWar.initAllianceRankList (msg ["data"]);
		list1.removeItems ();
		
		for (var i=0; i<Data.worldWar.allianceRankList.Count; i++) {
			var info = Data.worldWar.allianceRankList [i];
			// Each row is also handed the player's own alliance name from the response.
			list1.addItem (info, (string)msg ["data"] ["name"]);
		}
		
		list1.Reposition ();
		
	}
	
	public void show ()
	{
		// The highlighted first tab means player ranks, otherwise alliance ranks. btn records the
		// choice for later tab clicks.
		if (btn1light.activeSelf) {
			Socket.Send (CMD.WorldWar_playerRank);
			btn = 1;
		} else {
			Socket.Send (CMD.WorldWar_allianceRank);
			btn = 2;
		}
		// Activating the panel runs OnEnable, which adds the response handlers for the request
		// sent above.
		gameObject.SetActive (true);
		
	}
	
	
}
