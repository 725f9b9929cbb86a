/*
 * Popup that shows one mail. show displays the title and body, sends a read notice to the server,
 * and chooses one of two layouts: a shorter background with a grid of up to five attachment slots,
 * or a taller text-only background. The body label is moved into whichever scroll view belongs to
 * the chosen layout, so dragging scrolls the right area. Confirming a mail that has attachments
 * sends a fetch request and records its id in delList. Reopening that mail in the same session
 * then keeps the confirm button disabled. Any click on the confirm or close button hides the
 * panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using GEngine;
using LitJson;

/// <summary>
/// 邮件详情
/// </summary>
public class EmailDetailPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel contentTxt;
    public UILabel fileTxt;
    public UILabel getTxt;
    public UIGrid grid;
    public EmailContentItem item1;
    public EmailContentItem item2;
    public EmailContentItem item3;
    public EmailContentItem item4;
    public EmailContentItem item5;
    public UIButton okBtn;
    public GameObject closeBtn;
    public GameObject darkBg;
    public UISprite bg;

    private UIScrollView scrollView;
    public Transform scrollView1;
    public Transform scrollView2;
    /// <summary>
    /// The five fixed attachment slots, in display order.
    /// </summary>
    private ArrayList list;
    private int id;
    private bool hasFile;
    private bool isOpen;
    /// <summary>
    /// Ids of mails whose attachments were requested while this panel existed. show checks this
    /// list to decide whether the confirm button stays enabled.
    /// </summary>
    private ArrayList delList;
    
    private UILabel defaultTxt;
    private UILabel okBtnTxt;

    private void Awake()
    {
        defaultTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();
        okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();

        defaultTxt.text = Manager.Language.GetString("EmailDetailPanel.descTxt");
        okBtnTxt.text = Manager.Language.GetString("BtnEnsure");

        list = new ArrayList();
        list.Add(item1);
        list.Add(item2);
        list.Add(item3);
        list.Add(item4);
        list.Add(item5);

        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
        
        delList = new ArrayList();
    }

    private void onClick(GameObject go)
    {
        // A fetch is sent only when the mail has attachments; either way the panel closes below.
        if (okBtn.gameObject == go && hasFile)
        {
            JsonData data = new JsonData();
            data["id"] = id;
            // isOpen is set while the request is pending and cleared in the callback passed to
            // Socket.Send.
            isOpen = true;
            Socket.Send(CMD.RoleEmail_fetch, data, delegate()
            {
                isOpen = false;
            });

            delList.Add(id);
        }

        this.gameObject.SetActive(false);
    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {
    }


    public void show(EmailData.Mail info)
    {
        this.gameObject.SetActive(true);
        id = info.id;
        // This needs delList from Awake, so show must not be called before the panel has woken.
        isOpen = delList.Contains(id);

        hasFile = !string.IsNullOrEmpty(info.attachment);
        titleTxt.text = info.title;
        contentTxt.text = info.content;

        // The body label gets a collider so it can receive the drag events that scroll it.
        NGUITools.AddWidgetCollider(contentTxt.gameObject);

        // This has to run before the scrollView is used below, because showFile is what assigns
        // it.
        showFile(hasFile, info);

        JsonData data = new JsonData();
        data["id"] = id;
        Socket.Send(CMD.RoleEmail_read, data, null);

        okBtn.isEnabled = !isOpen;
        contentTxt.gameObject.GetComponent<UIDragScrollView>().scrollView = scrollView;

        scrollView.ResetPosition();
    }

    private void showFile(bool show, EmailData.Mail info)
    {
        if (show)
        {
            // The attachment layout shrinks the background to 294 to leave room for the grid; the
            // text-only layout uses 432.
            bg.height = 294;
            scrollView1.gameObject.SetActive(true);
            scrollView2.gameObject.SetActive(false);

            contentTxt.transform.SetParent(scrollView1);
            scrollView = scrollView1.GetComponent<UIScrollView>();

            showItems(info.attachment);
            darkBg.SetActive(true);
        }
        else
        {
            bg.height = 432;
            scrollView1.gameObject.SetActive(false);
            scrollView2.gameObject.SetActive(true);

            contentTxt.transform.SetParent(scrollView2);
            scrollView = scrollView2.GetComponent<UIScrollView>();

            darkBg.SetActive(false);
        }
        grid.gameObject.SetActive(show);
    }

    private void showItems(string itemStr)
    {
        for (int i = 0; i < list.Count; i++)
        {
            EmailContentItem item = (EmailContentItem)list[i];
            item.gameObject.SetActive(false);
        }

        List<ItemInfo> fitemList = ResInfo.str2itemList(itemStr);

        for (int i = 0; i < fitemList.Count; i++)
        {
            // Attachments beyond the fifth are not shown.
            if (i >= list.Count)
                break;
            ItemInfo finfo = fitemList[i];
            EmailContentItem item = (EmailContentItem)list[i];
            item.show(finfo);
        }
        // The grid is repositioned after the slots are shown or hidden, so the visible ones are
        // laid out together.
        grid.Reposition();
    }
}
