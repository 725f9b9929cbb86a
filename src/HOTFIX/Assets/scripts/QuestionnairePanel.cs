/*
 * Shows a vote questionnaire. When the panel is enabled it registers socket handlers and asks the
 * server for the vote info. The reply is stored in Data.activity and drawn by show(). The go
 * button sends the typed answer as the vote, and the server's reply hides the input and button and
 * shows a confirmation tip. The time label compares the activity's end time with the role's local
 * time.
 */
using UnityEngine;
using System;
using LitJson;

public class QuestionnairePanel : BaseMonoBehaviour
{
    private DateTime cdDt;

    private GameObject gotoBtn;
    private GameObject closeBtn;

    private UILabel describeTxt1;
    private UILabel describeTxt2;
    private UILabel describeTxt3;
    private UILabel timeTxt;
    private UILabel titleTxt;
    private UILabel gotoTxt;
    private UILabel wuTxt;

    private GameObject sprite;
    private UIInput dialogTxt;

	public QuestionnairePanel()
	{
		
	}

    /// <summary>
    /// Child widgets are found by path, so renaming or moving them in the prefab makes FindChild
    /// return null and these lines throw. Labels with fixed text are filled here; the rest are
    /// filled in show().
    /// </summary>
    public void Awake()
    {
        gotoBtn = transform.FindChild("gotoBtn").gameObject;
        closeBtn = transform.FindChild("closeBtn").gameObject;

        describeTxt1 = transform.FindChild("describeTxt1").GetComponent<UILabel>();
        describeTxt2 = transform.FindChild("describeTxt2").GetComponent<UILabel>();
        describeTxt3 = transform.FindChild("describeTxt3").GetComponent<UILabel>();
        timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        gotoTxt = transform.FindChild("gotoBtn/gotoTxt").GetComponent<UILabel>();
        dialogTxt = transform.FindChild("Sprite/dialogTxt").GetComponent<UIInput>();
        wuTxt = transform.FindChild("Sprite/wuTxt").GetComponent<UILabel>();
        sprite = transform.FindChild("Sprite").gameObject;

        describeTxt3.text = Manager.Language.GetString("QuestionnairePanel.describeTxt3");
        gotoTxt.text = Manager.Language.GetString("QuestionnairePanel.gotoTxt");
        wuTxt.text = Manager.Language.GetString("QuestionnairePanel.wuTxt");

        UIEventListener.Get(gotoBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
        
        EventDelegate.Add(dialogTxt.onSubmit, delegate ()
        {
        });
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == gotoBtn)
        {
            // An answer longer than five characters is refused with a tip and nothing is sent. An
            // empty answer passes this check and is sent as an empty vote string.
            if (dialogTxt.value.Length > 5)
            {
                Tip.show(Manager.Language.GetString("QuestionnairePanel.Tip"));
                return;
            }
            JsonData data = new JsonData();
            data["vote"] = dialogTxt.value;
            Socket.Send(CMD.ActVote_vote, data, null);
        }
        else if (go == closeBtn)
        {
            BaseMonoBehaviour.main.hideQuestionnairePanel();
        }
    }

    /// <summary>
    /// Handlers are added before the request is sent, so the getinfo reply has a listener.
    /// OnDisable removes the same pair, so replies that arrive after the panel closes are not
    /// handled here.
    /// </summary>
    public void OnEnable()
    {
        Socket.addCallBack(CMD.ActVote_getinfo, onGetinfo);
        Socket.addCallBack(CMD.ActVote_vote, onVote);
        Socket.Send(CMD.ActVote_getinfo);
    }

    public void OnDisable()
    {
        Socket.removeCallBack(CMD.ActVote_getinfo, onGetinfo);
        Socket.removeCallBack(CMD.ActVote_vote, onVote);
    }

    public void onGetinfo(JsonData msg)
    {
        Data.activity.initVoteInfo(msg["data"]);
        show();
    }

    public void onVote(JsonData msg)
    {
        // Hiding the input sprite and the go button after a vote stops the player from voting
        // again until show() runs on a later getinfo reply.
        sprite.SetActive(false);
        gotoBtn.SetActive(false);
        Tip.show(Manager.Language.GetString("QuestionnairePanel.Tip1"));
    }

    public void show()
    {
        gameObject.SetActive(true);
        gotoBtn.SetActive(false);
        sprite.SetActive(false);
        titleTxt.text = Data.activity.getinfo.title;
        describeTxt1.text = Data.activity.getinfo.resinfo;
        describeTxt2.text = Data.activity.getinfo.info;
        // Only state 1 reveals the input and the go button. Any other state leaves them hidden as
        // set just above, so the panel is read-only.
        if (Data.activity.getinfo.state == 1)
        {
            gotoBtn.SetActive(true);
            sprite.SetActive(true);
        }
        reduceTime();
    }

    /// <summary>
    /// If the role's local time has reached end_time, this shows the timeTxt1 text. Otherwise it
    /// formats timeTxt2 with StringUtil.DateDiff of the two times. It runs once per show(), so the
    /// label does not count down on its own.
    /// </summary>
    private void reduceTime()
    {
        DateTime start = StringUtil.ConvertIntDateTime(Data.activity.getinfo.end_time);
        DateTime end = StringUtil.ConvertIntDateTime(Data.role.local_time);
        if (end >= start)
        {
            timeTxt.text = Manager.Language.GetString("QuestionnairePanel.timeTxt1");
        }
        else
        {
            timeTxt.text = string.Format(Manager.Language.GetString("QuestionnairePanel.timeTxt2"), StringUtil.DateDiff(start, end));
        }
    }
}
