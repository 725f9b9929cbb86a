/*
 * Pop-up action menu for one chat message, offering four actions on the sender. Wow3ChatPanel sets
 * the chat field in its own Awake. A row click calls show, which stores the clicked Wow3ChatItem
 * and moves the menu level with it. onClick then reads that stored item's sender uid and role name
 * to open the sender's info panel, write a mail, or send blacklist or contact requests. The
 * server's replies to those two requests are handled by Wow3ChatPanel's socket callbacks.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Wow3ChatMenuPanel : BaseMonoBehaviour
{
    public UIButton btn1;

    public UIButton btn2;

    public UIButton btn3;

    public UIButton btn4;

    public GameObject black;

    private Wow3ChatItem chatItem;

    public Wow3ChatPanel chat;

    private Wow3EmailWritePanel emailWritePanel;

    private void Awake()
    {
        // Button i gets its label from the language key with suffix i + 1, so btn1..btn4 map to
        // keys 1..4 in that order.
        List<UIButton> list = new List<UIButton>();
        list.Add(this.btn1);
        list.Add(this.btn2);
        list.Add(this.btn3);
        list.Add(this.btn4);
        List<UIButton> uIButton = list;
        for (int i = 0; i < uIButton.Count; i++)
        {
            UILabel component = uIButton[i].transform.FindChild("Label").GetComponent<UILabel>();
            component.text = Manager.Language.GetString(string.Format("Wow3ChatScrollItem.btn.{0}", i + 1), string.Empty);
        }
        UIEventListener.Get(this.btn1.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.btn2.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.btn3.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.btn4.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
        // The black backdrop shares the handler, so a tap outside the buttons falls through every
        // branch and only closes the menu.
        UIEventListener.Get(this.black).onClick = new UIEventListener.VoidDelegate(this.onClick);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (this.btn1.gameObject == go)
        {
            // chatItem is set only in show, so these branches rely on show having run before any
            // button can be clicked.
            BaseMonoBehaviour.main.showWow3InformationPanel(this.chatItem._info.uid, 1);
        }
        else if (this.btn2.gameObject == go)
        {
            // The mail panel is loaded under the chat panel's transform on first use and reused
            // afterwards; both paths fill it with the sender's role name and uid.
            if (this.emailWritePanel == null)
            {
                this.emailWritePanel = ToolKit.loadPrefab<Wow3EmailWritePanel>("panles/Wow3EmailWritePanel", this.chat.transform, "Wow3EmailWritePanel");
                this.emailWritePanel.showServerInfo(this.chatItem._info.role_name, this.chatItem._info.uid, 1);
            }
            else
            {
                this.emailWritePanel.showServerInfo(this.chatItem._info.role_name, this.chatItem._info.uid, 1);
            }
        }
        else if (this.btn3.gameObject == go)
        {
            // The blacklist and contact requests send the sender's uid with type 1; no reply
            // handler is passed here, so the result arrives through the callbacks Wow3ChatPanel
            // registers for these commands.
            JsonData jsonData = new JsonData();
            jsonData["uid"] = this.chatItem._info.uid;
            jsonData["type"] = 1;
            Socket.Send(CMD.WorldWar_setBlack, jsonData, null);
        }
        else if (this.btn4.gameObject == go)
        {            
            JsonData jsonData2 = new JsonData();
            jsonData2["uid"] = this.chatItem._info.uid;
            jsonData2["type"] = 1;
            Socket.Send(CMD.WorldWar_setContact, jsonData2, null);
        }
        else
        {
            if (this.black == go)
            {
            }
        }
        // Any click, including the backdrop, hides the menu after its action.
        base.gameObject.SetActive(false);
    }

    public void show(Wow3ChatItem go)
    {
        base.gameObject.SetActive(true);
        this.chatItem = go;               
        // Messages whose uid is "sys" get all four buttons disabled, so no player action can
        // target them.
        this.btn1.isEnabled = (this.chatItem._info.uid != "sys");
        this.btn2.isEnabled = (this.chatItem._info.uid != "sys");
        this.btn3.isEnabled = (this.chatItem._info.uid != "sys");
        this.btn4.isEnabled = (this.chatItem._info.uid != "sys");
        // The item's world position is turned into the UI camera's local space, and only its y is
        // copied, so the menu keeps its own x and lines up vertically with the tapped row.
        Vector3 vector = UICamera.mainCamera.transform.InverseTransformPoint(go.gameObject.transform.position);
        base.transform.localPosition = new Vector2(base.transform.localPosition.x, vector.y);
    }
}
