/*
 * Clones itemObject under the grid or scroll object and passes one mail reply to its
 * Wow3EmailDialogueItem for display.
 */
using UnityEngine;

public class Wow3EmailBoxScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(WorldWarData.MailGetMsgReplyInfo info)
    {
        GameObject gameObject;
        GameObject original = this.itemObject;
        if (this.grid)
        {
            gameObject = NGUITools.AddChild(this.grid.gameObject, original);
        }
        else
        {
            gameObject = NGUITools.AddChild(this.scroll.gameObject, original);
        }
        Wow3EmailDialogueItem component = gameObject.GetComponent<Wow3EmailDialogueItem>();
        component.show(info);
        return gameObject;
    }
}
