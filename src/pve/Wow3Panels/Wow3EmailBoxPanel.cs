/*
 * Reply thread for one mail message. show stores the message id, then requests its replies and
 * marks it read. The reply list arrives through onGetMsgReply, registered only while enabled,
 * which rebuilds the scroll list from Data.worldWar. The reply button sends new text to the stored
 * id.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class Wow3EmailBoxPanel : BaseMonoBehaviour
{
    private JsonData info;

    private UILabel nameTxt;

    private UILabel recipientsTxt;

    private UILabel replyTxt;

    private UIInput inputTxt;

    private GameObject replyBtn;

    private GameObject closeBtn;

    /// <summary>
    /// Message id set by show; onSubmit addresses replies to it, so show must run before replying.
    /// </summary>
    private string id;

    private bool isOpen;

    private ArrayList delList;

    public Wow3EmailBoxScrollView list1;

    private Wow3EmailDialogueItem wow3EmailDialogueItem;

    public UIScrollBar scrollBar;

    public Wow3EmailPanel panel;

    private void Awake()
    {
        this.closeBtn = base.transform.FindChild("closeBtn").gameObject;
        this.replyBtn = base.transform.FindChild("replyBtn").gameObject;
        this.nameTxt = base.transform.FindChild("nameTxt").GetComponent<UILabel>();
        this.inputTxt = base.transform.FindChild("inputTxt").GetComponent<UIInput>();
        this.recipientsTxt = base.transform.FindChild("recipientsTxt").GetComponent<UILabel>();
        this.replyTxt = base.transform.FindChild("replyBtn/replyTxt").GetComponent<UILabel>();
        this.recipientsTxt.text = Manager.Language.GetString("Wow3EmailBoxPanel.recipientsTxt", string.Empty);
        this.replyTxt.text = Manager.Language.GetString("Wow3EmailBoxPanel.replyTxt", string.Empty);
        UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.replyBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_getMsgReply, new GameSocket.SocketCallback(this.onGetMsgReply));
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_getMsgReply, new GameSocket.SocketCallback(this.onGetMsgReply));
        }
    }

    public void onSubmit()
    {
        // Registers this box on the parent mail panel on every submit attempt, including empty
        // ones.
        this.panel.wow3EmailBoxPanel = this;
        if (string.IsNullOrEmpty(this.inputTxt.value))
        {
            Tip.show(Manager.Language.GetString("Wow3EmailBoxPanel.OnSubmit.tip", string.Empty), 20);
            return;
        }
        string text = this.inputTxt.value;
        // Both escaped and real CR/LF are stripped, so the reply is sent as a single line.
        text = text.Replace("\\r", string.Empty);
        text = text.Replace("\r", string.Empty);
        text = text.Replace("\\n", string.Empty);
        text = text.Replace("\n", string.Empty);
        this.info = new JsonData();
        this.info["type"] = 1;
        this.info["text"] = text + string.Empty;
        this.info["to"] = this.id;
        Socket.Send(CMD.WorldWar_sendMsg, this.info, null);
        // The success tip shows right after sending, without waiting for a server reply, and the
        // input is not cleared.
        Tip.show(Manager.Language.GetString("Wow3EmailWritePanel.email.Tip", string.Empty), 20);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (this.closeBtn == go)
        {
            base.gameObject.SetActive(false);
        }
        else
        {
            if (this.replyBtn == go)
            {
                this.onSubmit();
            }
        }
    }

    private void onGetMsgReply(JsonData msg)
    {
        // The full reply list is rebuilt, not appended: old rows are removed and every cached
        // reply is re-added in list order, then the view scrolls to the end.
        Data.worldWar.initMailGetMsgReplyList(msg["data"]);
        this.list1.removeItems();
        for (int i = 0; i < Data.worldWar.mailgetmsgreplyList.Count; i++)
        {
            WorldWarData.MailGetMsgReplyInfo info = Data.worldWar.mailgetmsgreplyList[i];
            this.list1.addItem(info);
        }
        this.list1.Reposition();
        this.scrollBar.value = 1f;
    }

    /// <summary>
    /// inputTxt is cleared on each open so text typed for an earlier message is not sent to this
    /// one.
    /// </summary>
    public void show(WorldWarData.MailGetmsgInfo info, int type)
    {
        base.gameObject.SetActive(true);
        this.inputTxt.value = string.Empty;
        this.nameTxt.text = info.title;
        this.id = info.id;
        JsonData jsonData = new JsonData();
        jsonData["id"] = info.id;
        Socket.Send(CMD.WorldWar_getMsgReply, jsonData, null);
        JsonData jsonData2 = new JsonData();
        jsonData2["id"] = this.id;
        jsonData2["type"] = type;
        // The read request carries the caller's type alongside the id.
        Socket.Send(CMD.WorldWar_readMsg, jsonData2, null);
    }
}
