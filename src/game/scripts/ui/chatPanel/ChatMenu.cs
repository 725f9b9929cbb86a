/*
 * A pop-up of player actions for a clicked chat line. show remembers the line, moves the menu
 * level with it, and disables all four buttons when the sender's uid is "sys". Any click,
 * including one on the backdrop, hides the menu. If a line was remembered, the clicked button then
 * opens a private chat through ChatPanel, opens the player info panel, or sends an add-friend or
 * add-to-blacklist request for that line's uid.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 点击聊天条目弹出的玩家菜单: 私聊、查看、加好友、拉黑
/// </summary>
public class ChatMenu : BaseMonoBehaviour
{
    public UIButton priBtn;
    public UIButton lookBtn;
    public UIButton friendBtn;
    public UIButton blackBtn;

    //点击菜单外关闭
    public GameObject black;

    public ChatPanel chat;

    private ChatScrollItem chatItem;

    void Awake()
    {
        List<UIButton> btns = new List<UIButton>
        {
        priBtn,
        lookBtn,
        friendBtn,
        blackBtn
        };

        // Button i gets the text key ChatMenu.btn.{i+1}, so keys 1 to 4 follow the list order:
        // private, look, friend, black.
        for (int i = 0; i < btns.Count; i++)
        {
            UILabel label = btns[i].transform.FindChild("Label").GetComponent<UILabel>();
            label.text = Manager.Language.GetString(string.Format("ChatMenu.btn.{0}", i + 1));
            UIEventListener.Get(btns[i].gameObject).onClick = onClick;
        }
        UIEventListener.Get(black).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
        // The menu is hidden before this check, so a click made before any show only closes it.
        if (chatItem == null) { return; }
        ChatData.Msg info = chatItem._info;

        if (priBtn.gameObject == go)//私聊
        {
            chat.showPri(info);
        }
        else if (lookBtn.gameObject == go)//查看
        {
            main.showPlayerInfoPanel(info.uid);
        }
        else if (friendBtn.gameObject == go)//加好友, 结果由 ChatPanel 提示
        {
            JsonData msg = new JsonData();
            msg["uid"] = info.uid;
            Socket.Send(CMD.Friend_addFriend, msg);
        }
        else if (blackBtn.gameObject == go)//拉黑, 结果由 ChatPanel 提示
        {
            JsonData msg = new JsonData();
            msg["uid"] = info.uid;
            Socket.Send(CMD.Friend_addBlack, msg);
        }
    }

    //在点击的聊天条目旁弹出
    public void show(ChatScrollItem item)
    {
        chatItem = item;
        gameObject.SetActive(true);

        bool isPlayer = item._info.uid != "sys";
        priBtn.isEnabled = isPlayer;
        lookBtn.isEnabled = isPlayer;
        friendBtn.isEnabled = isPlayer;
        blackBtn.isEnabled = isPlayer;

        // The item's world position is converted into the parent's local space, and only its y is
        // used. For example, if the item sits at local y 120 under the parent, the menu moves to y
        // 120 and keeps its own x and z.
        Vector3 pos = transform.parent != null ? transform.parent.InverseTransformPoint(item.transform.position) : item.transform.position;
        transform.localPosition = new Vector3(transform.localPosition.x, pos.y, transform.localPosition.z);
    }
}
