/*
 * Shows a guide avatar facing right in stand state, with a message split on "|" into lines that
 * showTalk advances one at a time. Empty segments are skipped, so "a||b" shows "a" and then "b".
 * After the last line, the next showTalk call invokes the stored callback. An empty message hides
 * the panel and never calls the callback.
 */
using UnityEngine;

public class GuideMessage : BaseMonoBehaviour
{
    public BaseAvatar avatar;
    public UILabel msgTxt;

    private string[] _sayInfo;
    private int count;
    private System.Action callback;

    void OnEnable()
    {

    }

    void OnDisable()
    {
        
    }

    public void show(string msg,string model,System.Action mcallback)
    {
        this.callback = mcallback;
        avatar.show(model);
        avatar.changeDirect = BaseAvatar.Direct.Right;
        avatar.changeState = BaseAvatar.Action.stand;
        if (string.IsNullOrEmpty(msg))
        {
            msgTxt.text = Manager.Language.GetString( " GuideMessage.msgTxt");
            gameObject.SetActive(false);
        }
        else
        {
            count = 0;
            _sayInfo = StringUtil.Split(msg, "|");
            showTalk();
            gameObject.SetActive(true);
        }
    }

    public void showTalk()
    {
        if (count >= _sayInfo.Length)
        {
            if(callback!=null)
            {
                callback();
            }
            return;
        }
        string txt = _sayInfo[count];
        count++;
        if (string.IsNullOrEmpty(txt))
        {
            showTalk();
            return;
        }
        msgTxt.text = txt;
    }

}
