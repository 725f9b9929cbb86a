/*
 * One row in the mail list. show writes the title, the elapsed time since the mail was sent, read
 * or unread markers, and an attachment marker. Clicking the open button shows the mail in the
 * detail panel and switches the row's markers to read locally, without waiting for the server.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 邮件滚动项
/// </summary>
public class EmailScrollItem : BaseMonoBehaviour
{
    public GameObject hasSign;
    public GameObject openSign;
    public GameObject closeSign;
    public GameObject openBtn;
    public UILabel nameTxt;
    public UILabel descTxt;
    public EmailData.Mail _info;


    
    private UILabel openBtnTxt;

    public void Awake()
    {
        openBtnTxt = openBtn.transform.FindChild("txt").GetComponent<UILabel>();
        openBtnTxt.text = Manager.Language.GetString("EmailScrollItem.openBtnTxt");

        UIEventListener.Get(openBtn).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == openBtn)
        {
            
            main.emailPanel.detailPanel.show(_info);
            openSign.SetActive(true);
            closeSign.SetActive(false);
            hasSign.SetActive(false);
        }
    }

    public void show(EmailData.Mail info)
    {
        _info = info;

        nameTxt.text = info.title;
        // The age is measured against Data.role.local_time rather than the device clock.
        DateTime time = StringUtil.ConvertIntDateTime(info.time);
        descTxt.text = StringUtil.DateDiff(time, StringUtil.ConvertIntDateTime(Data.role.local_time)) + "";

        // A state of 0 is shown as unread; any other state shows the open marker.
        openSign.SetActive(info.state != 0);
        closeSign.SetActive(!openSign.activeSelf);

        // The attachment marker needs a non-empty attachment string and a state other than 2.
        hasSign.SetActive(!string.IsNullOrEmpty(info.attachment) && info.state != 2);
    }
}
