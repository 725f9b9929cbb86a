/*
 * A walking avatar in the main city. showTalkMsg shows a bubble for three seconds and restarts
 * that timer on every call. lookLeftAndRight flips the facing and stands, then calls itself again
 * through MovieUtils.delayCall.
 */
using UnityEngine;

/// <summary>
/// 主城里走动的玩家: 名字与说话的气泡
/// </summary>
public class CityAvatar : BaseAvatar
{
    public UILabel nameTxt;
    public UISprite talkBg;
    public UILabel talkTxt;

    /// <summary>
    /// 说一句话, 几秒后气泡消失
    /// </summary>
    public void showTalkMsg(string msg)
    {
        talkTxt.text = msg;
        talkBg.gameObject.SetActive(true);
        CancelInvoke("hideTalk");
        Invoke("hideTalk", 3f);
    }

    private void hideTalk()
    {
        talkBg.gameObject.SetActive(false);
    }

    /// <summary>
    /// 左右张望 count 次, 每次间隔 delayTime 秒
    /// </summary>
    public void lookLeftAndRight(System.Action callback, int count = 2, float delayTime = 0.7f)
    {
        // Each call flips once. With count 2 there are three flips, and the callback runs after
        // three delays, 2.1 seconds at the default delay.
        changeDirect = nowDirect == Direct.Right ? Direct.Left : Direct.Right;
        changeState = Action.stand;
        MovieUtils.delayCall(gameObject, delayTime, delegate()
        {
            if (count > 0)
            {
                lookLeftAndRight(callback, count - 1, delayTime);
            }
            else if (callback != null)
            {
                callback();
            }
        });
    }
}
