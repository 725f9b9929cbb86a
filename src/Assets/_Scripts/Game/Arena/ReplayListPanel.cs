/*
 * Lists the player's arena battle logs. Enabling the panel registers the Arena_logs handler and
 * sends the request. The reply is stored through Data.arena.initLogs, and the list is then rebuilt
 * from logList in order.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class ReplayListPanel : BaseMonoBehaviour {
	public GameObject backBtn;
	public ReplayListScrollView list;
	
	private UILabel title;
	public void Awake () {
		title = transform.FindChild("Sprite/Label").GetComponent<UILabel>();
		title.text = Manager.Language.GetString("ReplayListPanel.title");
		UIEventListener.Get(backBtn).onClick = onClick;
	}
	
	public void OnEnable () {
		if (Socket != null) {
			Socket.addCallBack(CMD.Arena_logs, onArenaBack);
			// The request is sent only after the callback is registered, so the reply has a
			// handler when it arrives.
			Socket.Send(CMD.Arena_logs);
		}
	}
	public void OnDisable () {
		if (Socket != null) {
			Socket.removeCallBack(CMD.Arena_logs, onArenaBack);
		}
	}
	
	private void onArenaBack(JsonData msg) {
		Data.arena.initLogs(msg["data"]["list"]);
		show();
	}
	
	private void onClick (GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}
	
	public void show() {
		list.removeItems();
		ArrayList logList = Data.arena.logList;
		for (int i = logList.Count, j = 0; j < i; j++) {
			ArenaData.ReplayList info = (ArenaData.ReplayList)logList[j];
			list.addItem(info);
		}
		list.Reposition();
	}
}
