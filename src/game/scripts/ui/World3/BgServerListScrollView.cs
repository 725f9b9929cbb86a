/*
 * Clones a hidden template row per server under the grid, or the scroll object when no grid is
 * set, and records each server's host on the clone.
 */
using UnityEngine;

public class BgServerListScrollView : DynamicScrollView {

    public UIDragScrollView serverItem;
    void Awake()
    {
        serverItem.gameObject.SetActive(false);
    }

    public GameObject addItem(ServerInfo info,ServerSelectPanel serverSelect)
    {
        GameObject go;
        GameObject source = serverItem.gameObject;
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, source);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, source);
        }
        go.SetActive(true);
        BgServerListItem item = go.GetComponent<BgServerListItem>();
        // Text before the first colon, so "host:8080" yields "host".
        item.IP = StringUtil.Split(info.server, ":")[0];

        return go;
    }

    
}
