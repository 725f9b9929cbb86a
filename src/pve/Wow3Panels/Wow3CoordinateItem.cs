/*
 * Clickable map coordinate placed over mail text. show stores the target x/y and positions the
 * item, and a click jumps the world-war map to that spot, closing the mail panel on the way.
 */
using UnityEngine;

public class Wow3CoordinateItem : BaseMonoBehaviour
{
    private int txtx;

    private int txty;

    private void Awake()
    {
        UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
    }

    private void onClick(GameObject go)
    {
        // Clicks do nothing unless both stored coordinates are at most 1000.
        if (this.txtx <= 1000 && this.txty <= 1000)
        {
            BaseMonoBehaviour.main.showWorldWarPos(this.txtx, this.txty);
            BaseMonoBehaviour.main.hideWow3EmailPanel();
            BaseMonoBehaviour.main.showWorldWarPanel();
        }
    }

    public void show(int _txtx, int _txty, int _txtposx, int _txtposy)
    {
        base.gameObject.SetActive(true);
        this.txtx = _txtx;
        this.txty = _txty;
        // Items with a positive x are shifted 20 right and have y flipped plus 14; otherwise x
        // stays and y is flipped minus 20. Example: (100, 30) gives (120, -16), and (0, 30) gives
        // (0, -50).
        if (_txtposx > 0)
        {
            base.gameObject.transform.localPosition = new Vector3((float)(_txtposx + 20), (float)(_txtposy * -1 + 14), 0f);
        }
        else
        {
            base.gameObject.transform.localPosition = new Vector3((float)_txtposx, (float)(_txtposy * -1 - 20), 0f);
        }
    }
}
