/*
 * Shows the arena fight log. Each time the panel is enabled it registers for Ladder_getFightList
 * and requests it. The reply is stored with Data.ladder.initLogs, and show turns each entry into a
 * scroll item. The back button deactivates the panel, and OnDisable then removes the callback.
 */
using UnityEngine;
using System.Collections;
using LitJson;
/// <summary>
/// 竞技场回放界面
/// </summary>
public class ArenaReplayListPanel : BaseMonoBehaviour {
    /// <summary>
    /// 返回按钮
    /// </summary>
    public GameObject backBtn;
    /// <summary>
    /// 战报列表
    /// </summary>
    public ArenaReplayListScrollView list;
    /// <summary>
    /// 标题文本
    /// </summary>
    private UILabel title;

	public void Awake () {
        title = transform.FindChild("Sprite/Label").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("ArenaReplayListPanel.title");
        UIEventListener.Get (backBtn).onClick = onClick;

	}

    public void OnEnable() {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Ladder_getFightList, onArenaBack);
            Socket.Send(CMD.Ladder_getFightList);
        }
    }
    public void OnDisable() {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Ladder_getFightList, onArenaBack);
        }
    }

    /// <summary>
    /// 战斗回放列表
    /// </summary>
    /// <param name="msg">Message.</param>
    private void onArenaBack(JsonData msg) {
        // The entries sit under data.list in the reply.
        Data.ladder.initLogs(msg["data"]["list"]);
        show();
    }

    

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX (SoundUtils.effect.click);
        this.gameObject.SetActive (false);
    }

    public void show() {
        // The list is rebuilt from scratch on every reply, so reopening the panel never duplicates
        // entries.
        list.removeItems();
        ArrayList logArr = Data.ladder.logList;
        int n = logArr.Count; 
        for (int j = 0; j < n; j++) {
            ArenaData.ReplayList info = (ArenaData.ReplayList)logArr[j];
            list.addItem(info);
        }
        list.Reposition ();
    }
}
