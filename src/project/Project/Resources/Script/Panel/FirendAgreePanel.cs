/*
 * Shows pending friend requests from Data.firend.notifyList in a scroll list and sends agree or
 * ignore commands over the socket. show() fills the list, and Awake wires the three buttons to one
 * click handler. Server replies arrive through callbacks that are registered only while the panel
 * is enabled. Those callbacks clear or prune both the shared notify list and the on-screen list
 * together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class FirendAgreePanel : BaseMonoBehaviour
{
    public UIButton okBtn;
    public UIButton noBtn;
    public GameObject closeBtn;
    public FirendScrollView list;


    private UILabel title;
    private UILabel okBtnTxt;
    private UILabel noBtnTxt;
    private void Awake()
    {
        title = transform.FindChild("bg/Sprite/Label").GetComponent<UILabel>();
        okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
        noBtnTxt = noBtn.transform.FindChild("Label").GetComponent<UILabel>();

        title.text = Manager.Language.GetString("FirendAgreePanel.title");
        okBtnTxt.text = Manager.Language.GetString("FirendAgreePanel.okBtnTxt");
        noBtnTxt.text = Manager.Language.GetString("FirendAgreePanel.noBtnTxt");

        // All three buttons share onClick, which tells them apart by comparing the clicked
        // GameObject.
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(noBtn.gameObject).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;

        list.removeItems();
    }

    private void onClick(GameObject go)
    {
        if (noBtn.gameObject == go)
        {
            Socket.Send(CMD.Friend_ignore);
        }
        else if (okBtn.gameObject == go)
        {
            Socket.Send(CMD.Friend_agree);
        }
        else if (closeBtn == go)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Callbacks are removed again in OnDisable, so replies that arrive while the panel is hidden
    /// are not handled here.
    /// </summary>
    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.Friend_ignore, onIgnore);
            Socket.addCallBack(CMD.Friend_agree, onAgree);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Friend_ignore, onIgnore);
            Socket.removeCallBack(CMD.Friend_agree, onAgree);
        }
    }

    private void onIgnore(JsonData msg)
    {
        Data.firend.notifyList.Clear();
        list.removeItems();
    }

    private void onAgree(JsonData msg)
    {
        JsonData temp = msg["data"];

        // If the reply holds more than two entries, or the list is already empty, both lists are
        // cleared instead of being pruned per user.
        if (temp.Count > 2 || list.Length()==0)
        {
            Data.firend.notifyList.Clear();
            list.removeItems();
            return;
        }

        for (int i = 0; i < temp.Count; i++)
        {
            FirendData.FirendInfo info = Data.firend.json2info<FirendData.FirendInfo>(temp[i]);
            list.removeUser(info.uid);
            // The loop stops after the first match, so only one notify entry per uid is removed,
            // and the list is not changed again while being iterated.
            for (int j = 0; j < Data.firend.notifyList.Count; j++)
            {
                FirendData.FirendInfo infoJ = (FirendData.FirendInfo)Data.firend.notifyList[j];

                if (infoJ.uid == info.uid)
                {
                    Data.firend.notifyList.Remove(infoJ);

                    break;
                }
            }
        }
        
    }

    public void show()
    {
        gameObject.SetActive(true);

        list.removeItems();
        ArrayList values = Data.firend.notifyList;
        for (int i = 0; i < values.Count; i++)
        {
            FirendData.FirendInfo info = (FirendData.FirendInfo)values[i];
            list.addItem(info, FirendScrollItem.showType.agreeFirend);
        }

        list.Reposition();

        // Both buttons stay disabled when no requests were added, for example when notifyList is
        // empty.
        noBtn.isEnabled = !(list.Length()==0);
        okBtn.isEnabled = !(list.Length() == 0);
    }
}
