/*
 * Shows the world-war contact list or blacklist in a scroll view and removes the entries ticked in
 * it. Callbacks are registered only while the panel is enabled, and enabling it requests the
 * contact list. Each list reply rebuilds the view and clears the selection. Delete sends one set
 * request per selected uid, and each set reply requests again the list that isBlack names.
 */
using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// 世界战争的联系人与黑名单: 勾选后移除
/// </summary>
public class Wow3FirendPanel : BaseMonoBehaviour {
	public GameObject closeBtn;
	public GameObject contactBtn;
	public GameObject blackBtn;
	public GameObject delBtn;
	public Wow3FirenScrollView list;

	/// <summary>
	/// Which list is on screen. It chooses both the command that delete sends and the list that
	/// onSet reloads.
	/// </summary>
	private bool isBlack;

	void Awake() {
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(contactBtn).onClick = onMouseClick;
		UIEventListener.Get(blackBtn).onClick = onMouseClick;
		UIEventListener.Get(delBtn).onClick = onMouseClick;
	}

	void OnEnable() {
		Socket.addCallBack(CMD.WorldWar_getContactList, onList);
		Socket.addCallBack(CMD.WorldWar_getBlacklist, onList);
		Socket.addCallBack(CMD.WorldWar_setContact, onSet);
		Socket.addCallBack(CMD.WorldWar_setBlack, onSet);
		isBlack = false;
		Socket.Send(CMD.WorldWar_getContactList);
	}

	void OnDisable() {
		Socket.removeCallBack(CMD.WorldWar_getContactList, onList);
		Socket.removeCallBack(CMD.WorldWar_getBlacklist, onList);
		Socket.removeCallBack(CMD.WorldWar_setContact, onSet);
		Socket.removeCallBack(CMD.WorldWar_setBlack, onSet);
	}

	void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			gameObject.SetActive(false);
		} else if (go == contactBtn) {
			isBlack = false;
			Socket.Send(CMD.WorldWar_getContactList);
		} else if (go == blackBtn) {
			isBlack = true;
			Socket.Send(CMD.WorldWar_getBlacklist);
		} else if (go == delBtn) {
			// When select is 0, only a tip is shown and no request is sent.
			if (Data.worldWar.select == 0) {
				Tip.show(Manager.Language.GetString("Wow3FirendPanel.noSelect"));
				return;
			}
			// One request goes out per selected entry, so onSet reloads the list once for each
			// reply.
			foreach (WorldWarData.GetContactInfo info in Data.worldWar.selectList) {
				JsonData data = new JsonData();
				data["uid"] = info.uid;
				data["type"] = 2;
				Socket.Send(isBlack ? CMD.WorldWar_setBlack : CMD.WorldWar_setContact, data);
			}
		}
	}

	void onList(JsonData msg) {
		Data.worldWar.initGetContactList(msg["data"]);
		// The selection is reset before the items are added again, so ticks from the earlier list
		// do not carry over.
		Data.worldWar.selectList = new ArrayList();
		Data.worldWar.select = 0;
		list.removeItems();
		for (int i = 0; i < Data.worldWar.getContactList.Count; i++) {
			list.addItem(Data.worldWar.getContactList[i]);
		}
		list.Reposition();
	}

	void onSet(JsonData msg) {
		Socket.Send(isBlack ? CMD.WorldWar_getBlacklist : CMD.WorldWar_getContactList);
	}
}
