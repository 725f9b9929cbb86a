/*
 * A side panel lists up to two world-war science researches that are still counting down. Each has
 * a live countdown and a button to pay to finish it early. Awake wires socket handlers and clicks,
 * and show rebuilds the list of in-progress entries from the shared scienceList and restarts the
 * one-second timers. onTechDone updates that shared data, unlocks newly satisfied entries,
 * refreshes open sibling panels and may request troop data, then calls show. The panel slides
 * between x -243 (shown) and 296 (hidden), and that exact position doubles as its open/closed
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Wow3ScienceMissionPanel : BaseMonoBehaviour {
	public GameObject item1;
	public GameObject item2;
	public UILabel cdTxt1;
	public UILabel cdTxt2;
	public GameObject accBtn1;
	public GameObject accBtn2;
	public GameObject showhideBtn;
	public TipSign tipNum;
	public UILabel noneTxt;

	public Wow3MainPanel mainPanel;

	/// <summary>
	/// Set by onTechDone just before it calls show, so show keeps an already shown panel open
	/// instead of snapping it hidden; show clears it again.
	/// </summary>
	private bool isTechDone;

	private setting_info wow_science_clearcd_cost;

	/// <summary>
	/// Entries with a nonzero expire, rebuilt on each show in dictionary enumeration order;
	/// item1/accBtn1 use index 0 and item2/accBtn2 use index 1.
	/// </summary>
	private List<WorldWarData.ScienceInfo> infoList;
	private List<int> expireList;

	/// <summary>
	/// Seconds left for each displayed item, refreshed every tick by showItem1/showItem2 and used
	/// to price acceleration.
	/// </summary>
	private int countTime2;
	private int countTime1;

	public void Awake() {
		// Handlers are removed in OnDestroy under the same check.
		if (Socket) {
			Socket.addCallBack (CMD.WorldWar_techdone, onTechDone);
			Socket.addCallBack (CMD.WorldWar_speedTech, onSpeedTech);
			Socket.addCallBack (CMD.WorldWar_troop, OnTroop);
		}

		accBtn1.transform.FindChild ("accelerateTxt1").GetComponent<UILabel> ().text = Manager.Language.GetString ("Wow3ScienceMissionPanel.accTxt");
		accBtn2.transform.FindChild ("accelerateTxt2").GetComponent<UILabel> ().text = Manager.Language.GetString ("Wow3ScienceMissionPanel.accTxt");

		noneTxt.text = Manager.Language.GetString ("Wow3ScienceMissionPanel.noneTxt");

		UIEventListener.Get (accBtn1).onClick = onClick;
		UIEventListener.Get (accBtn2).onClick = onClick;
		UIEventListener.Get (showhideBtn).onClick = onClick;

	}

	void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == accBtn1) {
			// The price is the remaining minutes, rounded up, times the configured item count: 125
			// seconds left gives Ceiling(125/60f) = 3, so 3 * item.num.
			wow_science_clearcd_cost = (setting_info)Cache.SettingInfo ["wow_science_clearcd_cost"];
			ItemInfo item = ResInfo.str2item (wow_science_clearcd_cost.value);

			DiamondsDialog.show (Manager.Language.GetString ("DialogDefaultTitle"), string.Format (Manager.Language.GetString ("Wow3ScienceMissionPanel.DiamondsDialog"), System.Math.Ceiling (countTime1 / 60f) * item.num), Data.checkDiamondsTip (DiamondsTip.Wow3ScienceMission), delegate(bool boo, bool check)
			{
				if (boo) {
					LitJson.JsonData data = new LitJson.JsonData ();
					// Reads infoList at confirm time, so a show that ran while the dialog was open
					// decides which entry is sent.
					data ["id"] = infoList[0].id;
					Socket.Send (CMD.WorldWar_speedTech, data);

					if (check) {
						Data.addDiamondsTip (DiamondsTip.Wow3ScienceMission);
					}
				}
			});
		} else if (go == accBtn2) {
			wow_science_clearcd_cost = (setting_info)Cache.SettingInfo ["wow_science_clearcd_cost"];
			ItemInfo item = ResInfo.str2item (wow_science_clearcd_cost.value);

			DiamondsDialog.show (Manager.Language.GetString ("DialogDefaultTitle"), string.Format (Manager.Language.GetString ("Wow3ScienceMissionPanel.DiamondsDialog"), System.Math.Ceiling (countTime2 / 60f) * item.num), Data.checkDiamondsTip (DiamondsTip.Wow3ScienceMission), delegate(bool boo, bool check)
			{
				if (boo) {
					LitJson.JsonData data = new LitJson.JsonData ();
					data ["id"] = infoList[1].id;
					Socket.Send (CMD.WorldWar_speedTech, data);

					if (check) {
						Data.addDiamondsTip (DiamondsTip.Wow3ScienceMission);
					}
				}
			});
		} else if (go == showhideBtn) {
			// Exact comparison with the shown position; both slides disable the button collider,
			// so a click only arrives once the panel is at rest.
			if (transform.localPosition == new Vector3(-243, -129)) {
				hideMovie();
			} else {
				showMovie();
			}
		}

	}

	public void OnDestroy() {
		if (Socket) {
			Socket.removeCallBack (CMD.WorldWar_techdone, onTechDone);
			Socket.removeCallBack (CMD.WorldWar_speedTech, onSpeedTech);
			Socket.removeCallBack (CMD.WorldWar_troop, OnTroop);
		}
	}

	/// <summary>
	/// Acts only while the army panel is visible: reloads the troop list, finds the troop that
	/// panel displays by id, copies it and the r* counters into con, and redraws; with no match
	/// nothing is redrawn.
	/// </summary>
	void OnTroop(LitJson.JsonData msg)
	{
		if (mainPanel != null && mainPanel.armyPanel != null && mainPanel.armyPanel.gameObject.activeSelf) {
			Data.worldWar.initNewTroopMain (msg ["data"]);
			for (int i = 0; i < Data.worldWar.troop.troopList.Count; i++) {
				WorldWarData.NewTroopInfo info = Data.worldWar.troop.troopList [i];
				if (info.id == mainPanel.armyPanel._info.id) {
					mainPanel.armyPanel._info = info;
					Data.worldWar.con.rnum = Data.worldWar.troop.rnum;
					Data.worldWar.con.rmax = Data.worldWar.troop.rmax;
					Data.worldWar.con.rexpire = Data.worldWar.troop.rexpire;
					mainPanel.armyPanel.show ();
					break;
				}
			}
		}
	}

	void onTechDone(LitJson.JsonData msg) {
		List<int> list = new List<int> ();

		// The finished entry gets its new level and expire 0, which drops it from infoList on the
		// next show.
		int id = (int)msg ["data"] ["id"];
		int level = (int)msg ["data"] ["level"];
		WorldWarData.ScienceInfo sinfo = (WorldWarData.ScienceInfo)Data.worldWar.scienceList [id];
		sinfo.level = level;
		sinfo.expire = 0;
		list.Add (id);

		wow_city_science info;
		// Walks config keys 1 through Count, looking for entries not yet in scienceList that have
		// an unlock condition.
		for (int i = 1; i <= Cache.WowCityScienceList.Count; i++) {
			info = (wow_city_science)Cache.WowCityScienceList [i];
			// The condition is "id:level" pairs separated by ';', and every pair must hold;
			// "3:2;5:1" needs entry 3 at level 2 or more and entry 5 at 1 or more. Entries already
			// present are skipped, so each unlocks once, starting at start_level with no
			// countdown.
			if (!string.IsNullOrEmpty(info.open_condition) && !Data.worldWar.scienceList.ContainsKey(i)) {
				string[] condition = info.open_condition.Split (';');
				int num = 0;
				for (int j = 0; j < condition.Length; j++) {
					string[] key = condition [j].Split (':');
					int key1 = System.Convert.ToInt32 (key [0]);
					int key2 = System.Convert.ToInt32 (key [1]);
					WorldWarData.ScienceInfo s = null;
					if (Data.worldWar.scienceList.ContainsKey (key1)) {
						s = (WorldWarData.ScienceInfo)Data.worldWar.scienceList [key1];
					}
					if (s != null && s.level >= key2) {
						num++;
					}
				}
				if (num == condition.Length) {
					var s = new WorldWarData.ScienceInfo ();
					s.id = info.id;
					s.level = info.start_level;
					s.expire = 0;
					Data.worldWar.scienceList.Add (s.id, s);

					// The list holds the finished id followed by each unlocked id, and
					// techDoneShow receives it.
					list.Add (s.id);
				}
			}
		}

		if (mainPanel.sciencePanel != null && mainPanel.sciencePanel.gameObject.activeSelf) {
			mainPanel.sciencePanel.techDoneShow (list);

			// The level config key is id*100 + level + 10000, so id 4 at level 3 reads 10403. One
			// troop request is sent for each listed type matched by any of the three type ids.
			int[] type = new int[] { 2, 3, 5, 6, 7, 8, 9, 10, 13, 14 };
			wow_city_science_level info1 = (wow_city_science_level)Cache.WowCityScienceLevelList [id * 100 + level + 10000];
			for (int i = 0; i < type.Length; i++) {
				if (info1.type_id_1 == type[i] || info1.type_id_2 == type[i] || info1.type_id_3 == type[i]) {
					Socket.Send (CMD.WorldWar_troop);
				}
			}

		}

		// Reopens each visible popup on the id it already shows, so it reflects the new level.
		if (mainPanel.popupPanel != null && mainPanel.popupPanel.gameObject.activeSelf) {
			mainPanel.popupPanel.show (mainPanel.popupPanel._id);
		}
		if (mainPanel.popupAllPanel != null && mainPanel.popupAllPanel.gameObject.activeSelf) {
			mainPanel.popupAllPanel.show (mainPanel.popupAllPanel._id);
		}

		// Runs independently of the science-panel check above, so with both panels visible the
		// troop request can be sent twice.
		if (mainPanel.armyPanel != null && mainPanel.armyPanel.gameObject.activeSelf) {
			int[] type3 = new int[] { 2, 3, 5, 6, 7, 8, 9, 10, 13, 14 };
			wow_city_science_level info3 = (wow_city_science_level)Cache.WowCityScienceLevelList [id * 100 + level + 10000];
			for (int i = 0; i < type3.Length; i++) {
				if (info3.type_id_1 == type3[i] || info3.type_id_2 == type3[i] || info3.type_id_3 == type3[i]) {
					Socket.Send (CMD.WorldWar_troop);
				}
			}
		}
		isTechDone = true;
		show ();
	}

	/// <summary>
	/// Only closes open popups; the list itself changes when techdone arrives.
	/// </summary>
	void onSpeedTech(LitJson.JsonData msg) {
		if (mainPanel.popupPanel && mainPanel.popupPanel.gameObject.activeSelf) {
			mainPanel.popupPanel.hideMovie ();
		}
		if (mainPanel.popupAllPanel && mainPanel.popupAllPanel.gameObject.activeSelf) {
			mainPanel.popupAllPanel.hideMovie ();
		}
	}

	public void show() {
		gameObject.SetActive (true);

		infoList = new List<WorldWarData.ScienceInfo>();
		System.Collections.IDictionaryEnumerator etor = Data.worldWar.scienceList.GetEnumerator(); 
		while(etor.MoveNext()) {
			int id = System.Convert.ToInt32(etor.Key.ToString());
			WorldWarData.ScienceInfo info = (WorldWarData.ScienceInfo)etor.Value;
			if (info.expire != 0) {
				infoList.Add(info);
			}
		}

		// Runs before the item timers and also refreshes the count label on the science panel.
		showCd4567Txt();

		// Stops earlier timers so repeated show calls don't stack InvokeRepeating calls.
		CancelInvoke("showItem1");
		CancelInvoke("showItem2");
		item1.gameObject.SetActive(infoList.Count >= 1);
		item2.gameObject.SetActive(infoList.Count >= 2);
		noneTxt.gameObject.SetActive(infoList.Count == 0);
		// After a finished tech with the panel shown it stays open and slides away only if nothing
		// remains; every other call snaps it to the hidden position with the arrow flipped.
		if (isTechDone && transform.localPosition == new Vector3(-243, -129)) {
			if (infoList.Count == 0) {
				hideMovie();
			}
			isTechDone = false;
		} else {
			transform.localPosition = new Vector3(296, -129);
			showhideBtn.transform.localScale = new Vector3(-1, 1, 1);
		}

		// The tip shows 1 whenever anything is in progress, not the count.
		if (infoList.Count != 0) {
			tipNum.show (1);
		} else {
			tipNum.show (0);
		}

		for (int i = 0; i < infoList.Count; i++) {
			if (i == 0) {
				// Drawn immediately, then every second after a one-second delay.
				showItem1 ();
				InvokeRepeating ("showItem1", 1, 1);
			} else if (i == 1) {
				showItem2 ();
				InvokeRepeating ("showItem2", 1, 1);
			}
		}
	}

	void showCd4567Txt() {
		CancelInvoke ("ReduceCd4567Txt");

		// Expiries of in-progress ids 4 to 7, sorted ascending so index 0 is the soonest; with
		// expiries 1500 and 1200, the label counts down to 1200.
		expireList = new List<int> ();

		mainPanel.sciencePanel.listTxt.text = string.Format (Manager.Language.GetString ("Wow3ScienceMissionPanel.listTxt"), infoList.Count);
		for (int i = 0; i < infoList.Count; i++) {
			WorldWarData.ScienceInfo info = infoList [i];
			if (4 <= info.id && info.id <= 7 && info.expire != 0) {
				expireList.Add (info.expire);
			}
		}
		if (expireList.Count != 0) {
			expireList.Sort ();
			mainPanel.sciencePanel.cd4567Txt.gameObject.SetActive (true);

			ReduceCd4567Txt ();
			InvokeRepeating ("ReduceCd4567Txt", 1, 1);
		} else {
			mainPanel.sciencePanel.cd4567Txt.gameObject.SetActive (false);
		}
	}
	void ReduceCd4567Txt() {
		int leftTime = expireList [0] - Data.role.local_time;
		// Once the soonest expiry has passed, it shows zeros and stops ticking until the next show
		// rebuilds the list.
		if (leftTime >= 0) {
			mainPanel.sciencePanel.cd4567Txt.text = StringUtil.timeFormat (leftTime); 
		} else {
			mainPanel.sciencePanel.cd4567Txt.text = "00:00:00";
			CancelInvoke ("ReduceCd4567Txt");
		}
	}

	void showItem1() {
		// The label shows level + 1 as the level being reached, the finish clock time as HH:mm,
		// and the remaining time.
		countTime1 = infoList [0].expire - Data.role.local_time;
		System.DateTime d1 = StringUtil.ConvertIntDateTime (infoList [0].expire);
		wow_city_science info1 = (wow_city_science)Cache.WowCityScienceList [infoList [0].id];
		// After expiry it shows zeros and stops ticking; the item stays listed until techdone
		// clears its expire.
		if (countTime1 >= 0) {
			cdTxt1.text = string.Format (Manager.Language.GetString ("Wow3ScienceMissionPanel.cdTxt"), info1.name, infoList [0].level + 1, d1.ToString ("HH:mm"), StringUtil.timeFormat (countTime1));
		} else {
			cdTxt1.text = string.Format (Manager.Language.GetString ("Wow3ScienceMissionPanel.cdTxt"), info1.name, infoList [0].level + 1, d1.ToString ("HH:mm"), "00:00:00");
			CancelInvoke ("showItem1");
		}
	}

	void showItem2() {
		countTime2 = infoList [1].expire - Data.role.local_time;
		System.DateTime d2 = StringUtil.ConvertIntDateTime (infoList [1].expire);
		wow_city_science info2 = (wow_city_science)Cache.WowCityScienceList [infoList [1].id];
		if (countTime2 >= 0) {
			cdTxt2.text = string.Format (Manager.Language.GetString ("Wow3ScienceMissionPanel.cdTxt"), info2.name, infoList [1].level + 1, d2.ToString ("HH:mm"), StringUtil.timeFormat (countTime2));
		} else {
			cdTxt2.text = string.Format (Manager.Language.GetString ("Wow3ScienceMissionPanel.cdTxt"), info2.name, infoList [1].level + 1, d2.ToString ("HH:mm"), "00:00:00");
			CancelInvoke ("showItem2");
		}
	}

	void showMovie() {
		showhideBtn.GetComponent<BoxCollider> ().enabled = false;
		// Overshoots to -258, then settles at -243 and pins the exact position that onClick and
		// show compare against.
		transform.DOLocalMoveX (-258, 0.1f).OnComplete (delegate() {
			transform.DOLocalMoveX (-243, 0.1f).OnComplete (delegate() {
				transform.localPosition = new Vector3 (-243, -129);
				
				item1.gameObject.SetActive (infoList.Count >= 1);
				item2.gameObject.SetActive (infoList.Count >= 2);

				// Deactivating and reactivating the buttons reruns their OnEnable handlers;
				// noneTxt is toggled only if it is already visible.
				accBtn1.SetActive (false);
				accBtn1.SetActive (true);
				accBtn2.SetActive (false);
				accBtn2.SetActive (true);

				if (noneTxt.gameObject.activeSelf) {
					noneTxt.gameObject.SetActive(false);
					noneTxt.gameObject.SetActive(true);
				}

				// Arrow scale 1 marks the shown state, and -1 marks the hidden state.
				showhideBtn.transform.localScale = Vector3.one;

				showhideBtn.GetComponent<BoxCollider> ().enabled = true;
			});
		});
	}
	void hideMovie() {
		showhideBtn.GetComponent<BoxCollider> ().enabled = false;
		// Nudges left to -258, then slides out to 296, flipping the arrow between the two moves.
		transform.DOLocalMoveX (-258, 0.1f).OnComplete (delegate() {
			showhideBtn.transform.localScale = new Vector3(-1, 1, 1);

			transform.DOLocalMoveX (296, 0.1f).OnComplete (delegate() {
				transform.localPosition = new Vector3 (296, -129);

				// Items are hidden only once the slide finishes; noneTxt keeps whatever state show
				// gave it.
				item1.SetActive (false);
				item2.SetActive (false);

				showhideBtn.GetComponent<BoxCollider> ().enabled = true;
			});

		});
	}
}
