/*
 * Clones itemObject under the grid if set, otherwise under the scroll object, and passes the
 * target coordinates and placement offsets to its Wow3CoordinateItem.
 */
using UnityEngine;

public class Wow3CoordinateScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(int _txtx, int _txty, int _txtpos, int _txtposy)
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
        Wow3CoordinateItem component = gameObject.GetComponent<Wow3CoordinateItem>();
        component.show(_txtx, _txty, _txtpos,_txtposy);
        return gameObject;
    }
}
