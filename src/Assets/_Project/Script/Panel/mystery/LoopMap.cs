/*
 * initMap loads the texture chosen by the background number into both copies and places them at x
 * 0 and x width. It must run before move is set. Because Update moves by speed in local units each
 * frame, the scroll rate follows the frame rate.
 */
using UnityEngine;

/// <summary>
/// 神秘之旅的背景: 两张同样的背景首尾相接, 行走(move)时每帧向左移 speed, 移出一张的宽就接到另一张后面
/// </summary>
public class LoopMap : BaseMonoBehaviour
{
    public UITexture bg1;
    public UITexture bg2;
    public bool move;
    public float speed;

    public void initMap(int background)
    {
        bg1.mainTexture = Res.getUIBg("dungeonbg" + background);
        bg2.mainTexture = bg1.mainTexture;
        bg1.transform.localPosition = Vector3.zero;
        bg2.transform.localPosition = new Vector3(bg1.width, 0, 0);
    }

    void Update()
    {
        if (!move)
        {
            return;
        }
        foreach (UITexture bg in new UITexture[] { bg1, bg2 })
        {
            Vector3 pos = bg.transform.localPosition;
            pos.x -= speed;
            if (pos.x <= -bg.width)
            {
                // Adding two widths moves a tile that has scrolled off behind the other one. With
                // width 1024, x -1030 becomes 1018.
                pos.x += bg.width * 2;
            }
            bg.transform.localPosition = pos;
        }
    }
}
