/*
 * Pops up when the ladder tier changes by comparing Data.ladder.id with last_id. A higher id shows
 * the upgrade word and message. A lower id shows the downgrade word, the loseFace object and its
 * message. Clicking the dark backdrop closes it.
 */
using UnityEngine;

public class ArenaResultPanel : BaseMonoBehaviour {
    /// <summary>
    /// 消息文本
    /// </summary>
    public UILabel msgTxt;
    /// <summary>
    /// 委屈人物
    /// </summary>
    public GameObject loseFace;
    /// <summary>
    /// 遮黑区域
    /// </summary>
    public GameObject black;
    /// <summary>
    /// 胜利标志
    /// </summary>
    public UISprite winSign;
	private void OnEnable () {
        // Assigning onClick on each enable replaces the handler rather than adding another one.
        UIEventListener.Get(black).onClick = onClick;
	}
    void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }
    void OnDisable() {
        
    }

    /// <summary>
    /// 显示段位变化：升级或降级
    /// </summary>
    public void show() {
        // A last_id of 0 is treated as tier 1, so with id 1 nothing is shown, and with id 2 the
        // upgrade is shown.
        if (Data.ladder.last_id == 0) {
            Data.ladder.last_id = 1;
        }
        if (Data.ladder.last_id == Data.ladder.id) {
            return;
        }
        gameObject.SetActive(true);
        ladder info = (ladder)Cache.LadderList[Data.ladder.id];
        if (Data.ladder.id > Data.ladder.last_id) {
            loseFace.SetActive(false);
            // The message uses the previous rank and the new tier's name from Cache.LadderList.
            msgTxt.text = string.Format(Manager.Language.GetString("ArenaResultPanel.msgTxt.state1"), Data.ladder.last_rank, info.name);
            winSign.spriteName = "upgradeword";
        } else if (Data.ladder.last_id > Data.ladder.id) {
            loseFace.SetActive(true);
            msgTxt.text = string.Format(Manager.Language.GetString("ArenaResultPanel.msgTxt.state2"), Data.ladder.last_rank, info.name);
            winSign.spriteName = "downgradeword";
        }
    } 
}
