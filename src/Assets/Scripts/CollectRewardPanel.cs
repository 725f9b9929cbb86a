/*
 * Lists the hero-collection rewards for one chapter and passes the server's claim confirmations to
 * that list. show filters the cached reward table by chapter and rebuilds the scroll view from
 * scratch. The claim handler is registered in OnEnable and removed in OnDisable, so it is attached
 * only while the panel is active. The return button goes back to the collect panel.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using static Debuger;
using System;

public class CollectRewardPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;
    public CollectRewardScrollView collectlist;

    public void Awake() {
        UIEventListener.Get(returnBtn).onClick = this.onClick;
    }

    /// <summary>
    /// If Socket is null when the panel is enabled, no handler is registered and confirmations are
    /// not shown until the panel is enabled again.
    /// </summary>
    public void OnEnable() {
        if (this.Socket != null) {
            this.Socket.addCallBack(CMD.Collect_reward, this.rewardCallBack);
        }
    }

    /// <summary>
    /// Reads id and num from the reply's data object, going through ToString so either numeric or
    /// string JSON values convert; the list matches rows on num alone.
    /// </summary>
    private void rewardCallBack(JsonData msg)
    {
        int oldId = Convert.ToInt32(msg["data"]["id"].ToString());
        int num = Convert.ToInt32(msg["data"]["num"].ToString());

        this.collectlist.showUpdate(oldId, num);
    }

    public void OnDisable() {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Collect_reward, this.rewardCallBack);
        }
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        main.showCollectPanel();
    }

    /// <summary>
    /// The rows follow Hashtable enumeration order, which is unspecified, not sorted by threshold.
    /// </summary>
    public void show(int chapter) {
        Hashtable hash = Cache.HeroCollectRewardList;
        ArrayList list = new ArrayList();
        foreach (DictionaryEntry e in hash) {
            hero_collect_reward info = (hero_collect_reward)e.Value;
            if (info.chapter == chapter)
                list.Add(info);
        }

        // Clears the old rows first so repeated calls for another chapter do not stack rows.
        this.collectlist.removeItems();
        for (int i = 0; i < list.Count; i++) {
            hero_collect_reward sInfo = (hero_collect_reward)list[i];
            // The reward's own num is passed as the per argument that fills the row title.
            this.collectlist.addItem(sInfo, sInfo.num);
        }
        this.collectlist.Reposition();
    }
}
