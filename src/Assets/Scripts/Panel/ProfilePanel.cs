/*
 * Quest list that requests quest info from the server each time it is enabled. A full reply
 * reinitializes Data.quest and a completion reply updates it; either way addQuestItems clears the
 * scroll view, adds one row per quest and repositions.
 */
using LitJson;
using UnityEngine;
using System.Collections;

public class ProfilePanel : BaseMonoBehaviour {


	public QuestScrollView list;

	// Use this for initialization
	void Awake () {
	
	}

	public void OnEnable(){
		if (Socket){
			Socket.addCallBack(CMD.Quest_getinfo, onMsg);
			Socket.addCallBack(CMD.Quest_done, onDone);
			show();
		}
	}
	
	public void OnDisable(){
		if (Socket){
			Socket.removeCallBack(CMD.Quest_getinfo, onMsg);
			Socket.removeCallBack(CMD.Quest_done, onDone);
		
		}
	}

	void onDone(JsonData msg){
		Data.quest.updateQuest(msg["data"]);
		addQuestItems();
	}
	
	void onMsg(JsonData msg){
		Data.quest.initData(msg["data"]);
		Data.quest.init();
		addQuestItems();
	}
	
	void addQuestItems(){
		list.removeItems();
		foreach (DictionaryEntry item in Data.quest.questList) {
			list.addItem((QuestData.QuestInfo)item.Value);
		}
		list.Reposition();
	}

	public void show(){
		Socket.Send(CMD.Quest_getinfo, null);
	}
}
