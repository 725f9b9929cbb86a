/*
 * Chat list view that builds each row from the leftObject prefab and fills it through
 * ChatScrollItem.show.
 */
using UnityEngine;
using LitJson;

public class ChatScrollView : DynamicScrollView
{
    public GameObject leftObject;

    public void Start()
    {
    }

    public void OnEnable()
    {
    }
    public GameObject addItem(ChatData.Msg info, bool self, ChatMenu menu)
    {
        GameObject go;
        GameObject prefab;
        prefab = leftObject;
        // Rows go under the grid when one is set, otherwise under the scroll object. Callers
        // reposition afterwards.
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, prefab);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, prefab);
        }
        ChatScrollItem item = go.GetComponent<ChatScrollItem>();
        item.show(info, self, menu);

        return go;
    }
}
