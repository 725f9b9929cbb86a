/*
 * Runs the festival prayer panel: two wish buttons send a pray request of type 1 or 2, and the
 * panel shows a rolling list of prayer log lines plus the ticket and clover counts. Enabling the
 * panel registers reply handlers and asks the server for prayer info; a missing socket closes the
 * panel. The info reply rebuilds logsList, which is shown as is when it has at most four entries
 * and otherwise rotated once a second by InvokeRepeating. A pray reply adds its text to that list,
 * updates bit 2 of the role's act_festival flags from the daily value and refreshes the counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ActFestivalPrayinfoPanel : BaseMonoBehaviour {

	JsonData info;

	GameObject closeBtn;
	GameObject buttonBtn1;
	GameObject buttonBtn2;

	UILabel titleTxt;
	UILabel numberTxt1;
	UILabel numberTxt2;
	UILabel qipaoTxt;
	UILabel exchangeTxt;
	UILabel prayTxt;
	UILabel buttonTxt1;
	UILabel buttonTxt2;

	public Transform tipsGrid;
	/// <summary>
	/// One label per child of tipsGrid, found by the names tipTxt1, tipTxt2 and so on.
	/// </summary>
	List<UILabel> tipsList;

	/// <summary>
	/// Log lines shared by the info reply, the pray reply and the rotation; showLogList draws its
	/// first entries.
	/// </summary>
	public List<string> logsList;

	public ActFestivalPanel festivalPanel;

	public void Awake ()
	{
		closeBtn = transform.FindChild ("closeBtn").gameObject;
		buttonBtn1 = transform.FindChild ("wish1/buttonBtn1").gameObject;
		buttonBtn2 = transform.FindChild ("wish2/buttonBtn2").gameObject;

		exchangeTxt = transform.FindChild ("exchangeTxt").GetComponent<UILabel>();
		prayTxt = transform.FindChild ("prayTxt").GetComponent<UILabel>();

		titleTxt = transform.FindChild ("titleTxt").GetComponent<UILabel>();

		numberTxt1 = transform.FindChild ("wish1/numberTxt1").GetComponent<UILabel> ();
		numberTxt2 = transform.FindChild ("wish2/numberTxt2").GetComponent<UILabel> ();

		qipaoTxt = transform.FindChild ("qipaoTxt").GetComponent<UILabel> ();
		buttonTxt1 = transform.FindChild ("wish1/buttonBtn1/buttonTxt").GetComponent<UILabel> ();
		buttonTxt2 = transform.FindChild ("wish2/buttonBtn2/buttonTxt").GetComponent<UILabel> ();
		qipaoTxt.text = Manager.Language.GetString ("ActFestivalPrayinfoPanel.qipaoTxt");
		buttonTxt1.text = Manager.Language.GetString ("ActFestivalPrayinfoPanel.buttonTxt1");
		buttonTxt2.text = Manager.Language.GetString ("ActFestivalPrayinfoPanel.buttonTxt2");
		titleTxt.text = Manager.Language.GetString ("ActFestivalPrayinfoPanel.buttonTxt2");
		numberTxt1.text = Manager.Language.GetString ("ActFestivalPrayinfoPanel.numberTxt1");
		numberTxt2.text = Manager.Language.GetString ("ActFestivalPrayinfoPanel.numberTxt1");

		tipsList = new List<UILabel> ();
		for (int i = 0; i < tipsGrid.childCount; i++) {
			UILabel lb = tipsGrid.Find(string.Format("tipTxt{0}", i+1)).GetComponent<UILabel>();
			tipsList.Add (lb);
		}

		UIEventListener.Get (closeBtn).onClick = onClick;
		UIEventListener.Get (buttonBtn1).onClick = onClick;
		UIEventListener.Get (buttonBtn2).onClick = onClick;
	}

	public void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if(go == closeBtn){
			gameObject.SetActive(false);
			// Closing hands control back to the main festival panel.
			festivalPanel.show();
		}else if(go == buttonBtn1){
			info = new JsonData();
			info["type"] = 1;
			Socket.Send (CMD.ActFestival_pray,info);
		}else if(go == buttonBtn2){
			info = new JsonData();
			info["type"] = 2;
			Socket.Send (CMD.ActFestival_pray,info);
		}
	}

	void OnEnable ()
	{
		if (Socket) {
			Socket.addCallBack (CMD.ActFestival_prayinfo, onPrayinfo);
			Socket.addCallBack (CMD.ActFestival_pray, onPray);
			Socket.Send (CMD.ActFestival_prayinfo,null);
		} else {
			// Without a socket no reply could arrive, so the panel closes itself.
			gameObject.SetActive(false);
		}
	}

	void OnDisable(){
		if (Socket) {
			Socket.removeCallBack (CMD.ActFestival_prayinfo, onPrayinfo);
			Socket.removeCallBack(CMD.ActFestival_pray,onPray);
		}
	}

	void onPrayinfo (JsonData msg){
		IDictionary data = msg ["data"];

		logsList = new List<string> ();
		if (data.Contains ("logs")) {
			for (int i = 0; i < msg["data"]["logs"].Count; i++) {
				string info = msg["data"]["logs"][i].ToString();
				logsList.Add (info);
			}
		}

		// Four or fewer lines fit without scrolling; more start a rotation, first right away and
		// then every second.
		if(logsList.Count <= 4 ){
			showLogList ();
		}else{
			RollLogList ();
			InvokeRepeating("RollLogList", 1f, 1f);
		}

		prayTxt.text = Data.bag.getItemCount ("pray_ticket").ToString ();
		exchangeTxt.text = Data.bag.getItemCount ("clover").ToString ();
	}

	void onPray (JsonData msg){
		IDictionary data = msg ["data"];
		string text = data.Contains ("text") ? msg ["data"] [ "text"].ToString () : string.Empty;
		if (!string.IsNullOrEmpty (text)) {
			// With up to three lines the new one is added and still fits; otherwise it is put at
			// index 4, just after the first four, and the rotation restarts so the list redraws at
			// once.
			if(logsList.Count <= 3){
				logsList.Add(text);
				showLogList();
			}else{
				logsList.Insert(4, text);
				CancelInvoke("RollLogList");
				RollLogList();
				InvokeRepeating("RollLogList", 1f, 1f);
			}
		}

		int daily = (int)msg ["data"] ["daily"];
		// Daily 0 clears bit 2 (value 2) of act_festival, 1 sets it; any other value leaves the
		// flags as they are.
		if (daily == 0) {
			Data.role.act_festival &= ~2;
		} else if (daily == 1) {
			Data.role.act_festival |= 2;
		}

		prayTxt.text = Data.bag.getItemCount ("pray_ticket").ToString ();
		exchangeTxt.text = Data.bag.getItemCount ("clover").ToString ();
	}

	/// <summary>
	/// Moves the first line to the end, e.g. [a,b,c,d,e] becomes [b,c,d,e,a], then redraws.
	/// </summary>
	void RollLogList (){
		string info = logsList [0];
		logsList.Add(info);
		logsList.RemoveAt (0);

		showLogList ();
	}

	/// <summary>
	/// Hides every label, then fills labels in list order until the list or the labels run out.
	/// </summary>
	void showLogList (){
		for (int i = 0; i < tipsList.Count; i++) {
			tipsList [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < logsList.Count; i++) {
			if(i >= tipsList.Count) break;
			tipsList [i].gameObject.SetActive (true);
			tipsList [i].text = logsList[i];
		}
	}


}
