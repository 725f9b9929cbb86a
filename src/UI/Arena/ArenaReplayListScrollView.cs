/*
 * Creates replay entries from the itemObject prefab, parents each under grid if set or else under
 * scroll, and fills it through its ArenaReplayListScrollItem.
 */
using UnityEngine;
/// <summary>
/// 竞技场回放滚动条
/// </summary>
public class ArenaReplayListScrollView : DynamicScrollView {
    public GameObject itemObject;
	public void Start () {
	
	}
	
    public void OnEnable() {

    }

    /// <summary>
    /// 加道具
    /// </summary>
    public GameObject addItem(ArenaData.ReplayList info) {
        GameObject tmpGO;
        GameObject prefab = itemObject;
        if (grid) {
            tmpGO = NGUITools.AddChild(grid.gameObject, prefab);
        } else {
            tmpGO = NGUITools.AddChild(scroll.gameObject, prefab);
        }

        // The prefab must carry this component for show to run.
        ArenaReplayListScrollItem item = tmpGO.GetComponent<ArenaReplayListScrollItem>();
        item.show(info);
        return tmpGO;
    }
}
