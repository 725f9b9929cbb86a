/*
 * Adds one chat message row to a scroll list by cloning the leftObject prefab and handing the
 * message, the self flag, the shared menu and the owning chat panel to its Wow3ChatItem, which
 * does the drawing.
 */
using LitJson;
using UnityEngine;

public class Wow3ChatScrollView : DynamicScrollView
{
    public GameObject leftObject;

    public Wow3ChatScrollView()
    {
    }

    public void Start()
    {
    }

    public void OnEnable()
    {
    }

    public GameObject addItem(WorldWarChatData.WorldWarChatMsg info, bool self, Wow3ChatMenuPanel menu, Wow3ChatPanel wow3ChatPanel)
    {
        GameObject gameObject;
        // The same prefab is cloned for every message; whether it is the local player's own
        // message reaches the item only through the self flag.
        GameObject original = this.leftObject;
        // The clone goes under the grid when one is assigned, so the grid's layout places it;
        // otherwise it goes straight under the scroll object.
        if (this.grid)
        {
            gameObject = NGUITools.AddChild(this.grid.gameObject, original);
        }
        else
        {
            gameObject = NGUITools.AddChild(this.scroll.gameObject, original);
        }
        Wow3ChatItem component = gameObject.GetComponent<Wow3ChatItem>();
        component.wow3ChatPanel = wow3ChatPanel;

        component.show(info, self, menu);
        return gameObject;
    }
}
