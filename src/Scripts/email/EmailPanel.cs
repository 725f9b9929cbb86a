/*
 * Mail list screen. While the screen is enabled it registers handlers for four mail commands and
 * requests the list. The list reply rebuilds the shared mail data and refills the scroll view, and
 * a delete reply removes rows by id. The back button returns to the index screen, and the
 * one-click button sends a batch request. Handlers are removed in OnDisable, so replies only reach
 * this panel while it is active.
 */
using UnityEngine;

using GEngine;
using LitJson;

/// <summary>
/// 邮件列表
/// </summary>
public class EmailPanel : BaseMonoBehaviour
{
    public GameObject backBtn;
    public GameObject onceBtn;
    public GameObject girlBg;
    public EmailScrollView list;
    public UILabel countTxt;

    public EmailDetailPanel detailPanel;
    private UILabel title;
    private UILabel descTxt;
    private UILabel tipTxt;

    private void Awake()
    {
        title = transform.FindChild("titleTxt").GetComponent<UILabel>();
        descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
        tipTxt = transform.FindChild("bg/girl/tipTxt").GetComponent<UILabel>();

        title.text = Manager.Language.GetString("EmailPanel.title");
        descTxt.text = Manager.Language.GetString("EmailPanel.descTxt");
        tipTxt.text = Manager.Language.GetString("EmailPanel.tipTxt");

        UIEventListener.Get(backBtn).onClick = onClick;
        UIEventListener.Get(onceBtn).onClick = onClick;

        // Clears any rows that exist in the scene before the first list reply arrives.
        list.removeItems();
    }

    public void OnEnable()
    {
        // Registration happens before show, so the reply to the list request already has onList in
        // place to receive it.
        if (Socket)
        {
            Socket.addCallBack(CMD.RoleEmail_getlist, onList);
            Socket.addCallBack(CMD.RoleEmail_batch, onBatch);
            Socket.addCallBack(CMD.RoleEmail_fetch, onFetch);
            Socket.addCallBack(CMD.RoleEmail_delete, onDel);

            show();
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.RoleEmail_getlist, onList);
            Socket.removeCallBack(CMD.RoleEmail_batch, onBatch);
            Socket.removeCallBack(CMD.RoleEmail_fetch, onFetch);
            Socket.removeCallBack(CMD.RoleEmail_delete, onDel);
        }
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="msg"></param>
    private void onDel(LitJson.JsonData msg)
    {
        // The reply carries an array of deleted mail ids under data.delete. Each id removes at
        // most one row.
        JsonData delList = msg["data"]["delete"];
        for (int i = 0; i < delList.Count; i++)
        {
            int id = (int)delList[i];
            list.removeItemById(id);
        }

        list.Reposition();
    }

    /// <summary>
    /// 批量收取
    /// </summary>
    /// <param name="msg"></param>
    private void onBatch(LitJson.JsonData msg)
    {
    }

    private void onFetch(LitJson.JsonData msg)
    {
    }

    private void onList(LitJson.JsonData msg)
    {
        // initData stores the reply and init is called right after it; both run before msgList is
        // read below.
        Data.email.initData(msg["data"]);
        Data.email.init();

        // The girl background is shown only when there are no mails.
        girlBg.SetActive(Data.email.msgList.Count == 0);

        list.removeItems();
        var arr = Data.email.msgList;
        int count = arr.Count;
        for (int i = 0; i < count; i++)
        {
            EmailData.Mail mail = (EmailData.Mail)arr[i];
            list.addItem(mail);
        }

        countTxt.text = string.Format(Manager.Language.GetString("EmailPanel.countTxt"), count);

        list.Reposition();

        UIButton btn = onceBtn.GetComponent<UIButton>();
        // This reads girlBg's state set above, so the one-click button is disabled exactly when
        // the list is empty.
        btn.isEnabled = !girlBg.activeSelf;
    }

    public void show()
    {
        Socket.Send(CMD.RoleEmail_getlist, null, null);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (backBtn == go)
        {
            main.showIndexPanel();
        }
        else if (onceBtn == go)
        {
            Socket.Send(CMD.RoleEmail_batch, null, null);
        }
    }
}
