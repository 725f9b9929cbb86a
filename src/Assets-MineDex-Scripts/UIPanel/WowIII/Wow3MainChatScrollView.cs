/*
 * Adds one chat row under the grid, or under the scroll view when there is no grid, and fills its
 * label from the message.
 */
using UnityEngine;

/// <summary>
/// 世界战争主界面上方的聊天列表: 每行一条聊天消息 (发言人: 内容)
/// </summary>
public class Wow3MainChatScrollView : DynamicScrollView
{
    public GameObject addItem(WorldWarChatData.WorldWarChatMsg info)
    {
        GameObject go = NGUITools.AddChild(grid ? grid.gameObject : scroll.gameObject, item);
        // With no role name the row shows only the text, without the "name: " prefix.
        go.GetComponent<UILabel>().text = string.IsNullOrEmpty(info.role_name) ? info.text : info.role_name + ": " + info.text;
        return go;
    }
}
