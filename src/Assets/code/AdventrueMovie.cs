/*
 * Runs an idle adventure scene: scrolling background layers, a row of up to five hero avatars that
 * rotate as monsters fall, reward drops the player taps to collect, a three-event stage timeline
 * with its event button, and chat lines that fly across the screen or pop up in a bubble. Server
 * replies arrive through Socket callbacks registered in Awake (start, update, box, event) and
 * refresh the view through show and updateTime. OnEnable starts a once-a-second updateTime that
 * advances the timeline and flags which drop types are due. The monsters component calls
 * showAvatarDead on each kill, which spawns the flagged drops and moves the avatars. Landed drops
 * wait in showItemList until a tap sends the collect request, and the update reply flies them
 * away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using DG.Tweening;

public class AdventrueMovie : BaseMonoBehaviour
{
    //前景是背景有动画

    //远景背景
    public const string farfar = "farfar";
    //远景背景
    public const string far = "far";
    //中景背景
    public const string middle = "middle";
    //前景
    public const string front = "front";

    //掉落道具
    public GameObject dropItem;
    //宝箱按钮
    public GameObject boxBtn;
    public UISprite boxLight;
    public GameObject boxOpen;
    public GameObject boxClose;
    public UISprite perExpSp;

    //新区域
    public GameObject enterNew;
    public GameObject newRightBtn;
    public GameObject newLeftBtn;
    public GameObject arrow;
    public UISpriteAnimation goldSign;
    public GameObject expSign;

    //每块区域相差间距
    private const float faceInit = -160;
    private const float faceLen = 320;

    //英雄掉落
    public GameObject heroNew;
    /// <summary>
    /// Used only when the stage shown by show is the newest open one: it previews the hero named by
    /// the stage's hero_show.
    /// </summary>
    public HeroListHeadItem heroItem;

    //事件
    public UISprite eventBtn;
    /// <summary>
    /// Label sprite under the event button. changeEventState sets it with the button and hides it
    /// in the waiting (question) state.
    /// </summary>
    public UISprite eventSign;

    //时间
    public UISprite line1;
    public UISprite line2;
    public UISprite stone1;
    public UISprite stone2;
    public UISprite stone3;
    //遮罩
    public GameObject shading;
    /// <summary>
    /// Left and right panels that slide in and out with the shading during showStartMovie.
    /// </summary>
    public GameObject leftImage;
    public GameObject rightImage;
    //聊天
    public GameObject talkbg;
    public GameObject screenTxt;
    /// <summary>
    /// Parent of the flying chat clones. onMsg drops messages while it is inactive, and closeScreen
    /// deactivates it.
    /// </summary>
    public UIPanel screenTxts;
    //聊天记录
    public GameObject talkHistory;
    /// <summary>
    /// Parent of the eight history labels talkHistoryTxt1 to talkHistoryTxt8 that Awake collects.
    /// </summary>
    public Transform talkHistoryGrid;

    /// <summary>
    /// History labels in child-name order. showTalkMsgHistory fills them by position in
    /// Data.chat.allChatList.
    /// </summary>
    private ArrayList talkHistoryList = new ArrayList();
    /// <summary>
    /// Chat clones still on screen. addScreenTxt stops adding above 30, and each clone removes
    /// itself when its move ends, which frees room under that cap.
    /// </summary>
    private ArrayList screenTxtList = new ArrayList();
    /// <summary>
    /// Read from the saved preference in Awake, where 1 means off, and switched by closeScreen and
    /// openScreen. While it is true, addScreenTxt discards every message.
    /// </summary>
    private bool _closeScreen;
    /// <summary>
    /// Queue of intro lines for a first visit, filled in callback. showEnterMsg takes one off the
    /// front every 3 seconds.
    /// </summary>
    private ArrayList _showMsgList;
    /// <summary>
    /// Counts showStartMovie calls. The first call only increments it, so the wipe plays from the
    /// second map load on.
    /// </summary>
    private int startCount = 0;

    /// <summary>
    /// The five avatars. moveAllAvatar reorders this list by putting the knocked-back avatar at
    /// index 0, so an index is not a fixed screen slot.
    /// </summary>
    private ArrayList avatarList = new ArrayList();
    /// <summary>
    /// Starting local positions of Avatar0 to Avatar4, kept in their original order. They serve as
    /// five fixed slots: a higher index is a slot nearer the front.
    /// </summary>
    private ArrayList avatarInitList = new ArrayList();
    /// <summary>
    /// Pids of the heroes now on the avatars. getNewHeroInfo picks only heroes not listed here.
    /// </summary>
    private ArrayList showAvatar = new ArrayList();

    /// <summary>
    /// Containers for the four layers, rebuilt by each loadMap. Each holds two copies of the same
    /// texture placed side by side.
    /// </summary>
    private UIWidget _farfar;
    private UIWidget _far;
    private UIWidget _middle;
    private UIWidget _front;

    public CreateMonsters monsters;

    public UIPanel screenEvents;

    public UILabel perExpTxt;
    public UILabel perGoldTxt;
    public UILabel mapNameTxt;
    public UILabel boxCountTxt;
    public UILabel boxCDTxt;
    public UILabel fightTxt;
    public UILabel crossTxt;
    public UILabel eventCDTxt;
    public UILabel showTxt;

    /// <summary>
    /// Image names from the last loadMap. A layer missing from a new map string keeps the old name,
    /// so its old image is loaded again.
    /// </summary>
    private string nameFarfar = string.Empty;
    private string nameFar = string.Empty;
    private string nameMiddle = string.Empty;
    private string nameFront = string.Empty;

    public void Awake()
    {
        // Each child Avatar0 to Avatar4 is shown with emotions and starts hidden. Its position in
        // the scene becomes slot i.
        for (int i = 0; i < 5; i++)
        {
            BaseAvatar avatar = gameObject.transform.Find("Avatar" + i).gameObject.GetComponent<BaseAvatar>();
            avatarList.Add(avatar);
            avatar.isEmotion = true;
            avatar.gameObject.SetActive(false);
            avatarInitList.Add(avatar.transform.localPosition);
        }
        // The history labels start hidden until showTalkMsgHistory fills them.
        for (int i = 1; i <= 8;i++ )
        {
            UILabel txt = talkHistoryGrid.Find("talkHistoryTxt" + i).GetComponent<UILabel>();
            talkHistoryList.Add(txt);
            txt.gameObject.SetActive(false);
        }
        // The five buttons share onClick, which tells them apart by the GameObject that was
        // clicked.
        UIEventListener.Get(boxBtn).onClick = onClick;
        UIEventListener.Get(eventBtn.gameObject).onClick = onClick;
        UIEventListener.Get(enterNew).onClick = onClick;
        UIEventListener.Get(newRightBtn).onClick = onClick;
        UIEventListener.Get(newLeftBtn).onClick = onClick;

        // When the saved key is missing, the value counts as 0 and scrolling chat stays on.
        int _showScreenTxt = PlayerPrefsUtility.HasKey("UserInfo.txt?tag=screenmsg") ? PlayerPrefsUtility.GetInt("UserInfo.txt?tag=screenmsg") : 0;
        _closeScreen = _showScreenTxt == 1;

        enterNew.SetActive(false);

        // Puts the event button into the question state and clears the countdown before any stage
        // data arrives.
        clearEvent();
        //初始化更新回调
        if (Socket == null)
        {
            return;
        }
        // These four stay registered for the whole life of the component and are removed in
        // OnDestroy. The chat callback follows enable and disable instead.
        Socket.addCallBack(CMD.RoleExplore_event, onEventBack);
        Socket.addCallBack(CMD.RoleExplore_box, onBoxBack);
        Socket.addCallBack(CMD.RoleExplore_start, callback);
        Socket.addCallBack(CMD.RoleExplore_update, onUpdate);
    }

    public void OnEnable()
    {
        if (Socket != null)
        {
            // The main_drop_period setting must hold at least four comma-separated integers. They
            // become the drop periods in seconds that updateTime tests with the modulo operator;
            // with 10,30,60,120, for example, coin is due every 10 seconds.
            main_drop_period = (setting_info)Cache.SettingInfo["main_drop_period"];
            string[] periods = StringUtil.Split(main_drop_period.value, ",");
            timeCd1 = Convert.ToInt32(periods[0]);
            timeCd2 = Convert.ToInt32(periods[1]);
            timeCd3 = Convert.ToInt32(periods[2]);
            timeCd4 = Convert.ToInt32(periods[3]);
            // Ticks after 0.3 s and then every second. The CancelInvoke in OnDisable stops it
            // together with every other pending Invoke.
            InvokeRepeating("updateTime", 0.3f, 1f);
            Socket.addCallBack(CMD.Chat_msg, onMsg);
            // Keeps the hero count label current when the role's fight_max changes.
            Data.role.bind("fight_max", onFightMax, false);
            ArrayList guideSteps = new ArrayList() { 10001, 20001, 30001, 40001, 16004, 22006 };
            // Ties the event button to the listed guide steps, pointing upward.
            main.gameGuide.bind(eventBtn.gameObject, guideSteps, default(Vector2), GuideManager.Dir.UP, false);
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            // Undoes each registration made in OnEnable.
            Socket.removeCallBack(CMD.Chat_msg, onMsg);
            Data.role.unbind("fight_max", onFightMax);
            main.gameGuide.unbind(eventBtn.gameObject, 0);
            // CancelInvoke below also cancels a pending hideTalk, so the bubble is hidden here
            // directly.
            talkbg.SetActive(false);
        }
        CancelInvoke();
    }

    public void OnDestroy()
    {
        // Removes the four callbacks that Awake registered.
        Socket.removeCallBack(CMD.RoleExplore_event, onEventBack);
        Socket.removeCallBack(CMD.RoleExplore_box, onBoxBack);
        Socket.removeCallBack(CMD.RoleExplore_start, callback);
        Socket.removeCallBack(CMD.RoleExplore_update, onUpdate);
    }

    //显示项目的列表
    ArrayList showItemList = new ArrayList();

    /// <summary>
    /// The drop-period setting that OnEnable splits into timeCd1 to timeCd4.
    /// </summary>
    setting_info main_drop_period;

    //更新数量成功的回调
    private void onUpdate(JsonData msg)
    {
        // Reply to RoleExplore_update, the collect request from onDropItemClick. The data must
        // hold integer fields coin, exp and heroExp. A positive value shows a tip, and zero shows
        // nothing.
        int coin = (int)msg["data"]["coin"];
        int exp = (int)msg["data"]["exp"];
        int heroExp = (int)msg["data"]["heroExp"];
        int login = 0;
        // login is optional and is read only when the key is present.
        if (((IDictionary)msg["data"]).Contains("login"))
        {
            login = (int)msg["data"]["login"];
        }
        if (coin > 0)
        {
            Tip.show(string.Format(Manager.Language.GetString("AdventrueMovie.onUpdate.coinTip"), coin), 20);
        }
        if (exp > 0)
        {
            Tip.show(string.Format(Manager.Language.GetString("AdventrueMovie.onUpdate.expTip"), exp), 20);
        }
        if (heroExp > 0)
        {
            Tip.show(string.Format(Manager.Language.GetString("AdventrueMovie.onUpdate.heroExpTip"), heroExp), 20);
        }
        if (login > 0)
        {
            // On a login flag, a role at or above level_catch_up_min asks for catch-up info. A
            // lower role hides giftBtn10, lays out the gift grid again and removes the index
            // panel's catch-up callback.
            setting_info level_info = (setting_info)Cache.SettingInfo["level_catch_up_min"];
            if (Data.role.level >= Convert.ToInt32(level_info.value))
            {
                Socket.Send(CMD.ActCatchup_info, null);
            }
            else
            {
                main.indexPanel.giftBtn10.SetActive(false);
                main.indexPanel.giftGrid.Reposition();
                Socket.removeCallBack(CMD.ActCatchup_info, main.indexPanel.onActCatchupInfo);
            }
        }


        // i holds the count taken before the loop. Every landed drop waiting in showItemList flies
        // to its counter, and the list is then emptied so later taps start fresh.
        for (int i = showItemList.Count, n = 0; n < i; n++)
        {
            GameObject DropItem = (GameObject)showItemList[n];
            showDropItemToBag(DropItem);
        }
        //显示后清空
        showItemList.Clear();

    }

    /// <summary>
    /// Chat broadcasts only feed the flying text here, not the bubble, and are ignored while the
    /// flying-text layer is hidden.
    /// </summary>
    private void onMsg(JsonData msg)
    {
        if (!screenTxts.gameObject.activeSelf)
            return;
        string msgStr = msg["data"]["msg"].ToString();
        showScreenTxt(msgStr);
    }

    /// <summary>
    /// Sends one message to both the flying text and the speech bubble.
    /// </summary>
    public void showScreenMsg(string msgStr)
    {
        showScreenTxt(msgStr);
        showTalkMsg(msgStr);
    }
    /// <summary>
    /// msgCount grows while the chat tip sign is hidden and is reset whenever the chat panel is
    /// open. When it passes 10, for example at the 11th unseen message, the tip shows 11 and the
    /// count restarts at 0. The count grows even if addScreenTxt discarded the message.
    /// </summary>
    private void showScreenTxt(string msgStr)
    {
        addScreenTxt(msgStr);
        if (!main.indexPanel.chatTipSign.gameObject.activeSelf)
        {
            msgCount++;
        }

        if (main.chatPanel.gameObject.activeSelf)
        {
            msgCount = 0;
        }

        if (msgCount > 10)
        {
            main.indexPanel.chatTipSign.show(msgCount, true);
            msgCount = 0;
        }
    }
    /// <summary>
    /// Returns early only when the message is empty and the chat button panel is also inactive.
    /// Text over 30 characters is cut to 30 plus "...", so a 40-character line shows its first 30.
    /// Text under 5 characters gets seven spaces added.
    /// </summary>
    public void showTalkMsg(string msg)
    {
        if (string.IsNullOrEmpty(msg) && !main.chatBtnPanel.activeSelf)
        {
            return;
        }
        talkbg.SetActive(true);
        if (msg.Length > 30)
        {
            msg = msg.Substring(0, 30) + "...";
        }
        else if (msg.Length < 5)
        {
            msg += "       ";
        }
        showTxt.text = msg;

        // Reset before each play, so every new message replays the pop from 0.75 to full scale
        // over 0.15 s.
        TweenScale tween = MovieUtils.getComponent<TweenScale>(talkbg);
        tween.ignoreTimeScale = false;
        tween.duration = 0.15f;
        tween.from = new Vector3(0.75f, 0.75f);
        tween.delay = 0f;
        tween.to = new Vector2(1, 1);
        tween.ResetToBeginning();
        tween.PlayForward();

        // Restarts the timer, so the bubble hides 3.5 s after the latest message rather than the
        // first.
        CancelInvoke("hideTalk");
        Invoke("hideTalk", 3.5f);
    }

    /// <summary>
    /// Run through Invoke by showTalkMsg.
    /// </summary>
    private void hideTalk()
    {
        talkbg.SetActive(false);
    }

    /// <summary>
    /// The history panel shows only while the chat button is enabled. All labels are hidden first,
    /// then one label per chat entry is shown in list order.
    /// </summary>
    public void showTalkMsgHistory()
    {
        talkHistory.SetActive(main.indexPanel.chatBtn.isEnabled);
        if (!talkHistory.activeSelf || Data.chat.allChatList == null)
        {
            return;
        }
        foreach (UILabel item in talkHistoryList)
        {
            item.gameObject.SetActive(false);
        }

        for (int i = 0;i<Data.chat.allChatList.Count;i++)
        {
            ChatData.Msg info = (ChatData.Msg)Data.chat.allChatList[i];
            UILabel txt = (UILabel)talkHistoryList[i];
            txt.gameObject.SetActive(true);
            showTalkHistoryItem(info, txt);
        }
    }

    /// <summary>
    /// The prefix comes from a language key built from the message type. Types 1 to 4 get an NGUI
    /// color tag in front, and other types get none.
    /// </summary>
    public void showTalkHistoryItem(ChatData.Msg info,UILabel label)
    {
        string cPrefix = Manager.Language.GetString(string.Format("AdventrueMovie.showTalkHistoryItem.strPrefix{0}",info.type));
        string color = string.Empty;
        switch (info.type)
        {
            case 1:
                color = "[ffc926]";
                break;
            case 2:
                color = "[00e4ff]";
                break;
            case 3:
                color = "[d200ff]";
                break;
            case 4:
                color = "[ff8026]";
                break;
            default:
                break;
        }
        string newStr = color + cPrefix + info.msg;
        label.text = newStr;
        string result = string.Empty;
        // Wrap fits the text to the label's height. When it does not all fit, the last fitted
        // character is replaced by "...".
        bool re = label.Wrap(newStr, out result, label.height);
        //如果没有显示全出现了...
        if (!re)
        {
            result = result.Substring(0, result.Length - 1);
            result += "...";
        }
        label.text = result;
    }

    /// <summary>
    /// Nothing is added while this object is inactive, the message is empty, flying text is
    /// switched off, or more than 30 lines are already moving.
    /// </summary>
    public void addScreenTxt(string msg)
    {
        if (!gameObject.activeSelf || string.IsNullOrEmpty(msg) || _closeScreen || screenTxtList.Count > 30)
        {
            return;
        }

        // The clone is drawn above this object's widgets and gets a font size from 20 to 25, since
        // the integer Random.Range excludes its upper bound.
        GameObject clone = NGUITools.AddChild(screenTxts.gameObject, screenTxt);
        screenTxtList.Add(clone);
        UILabel label = clone.GetComponent<UILabel>();
        label.depth = NGUITools.CalculateNextDepth(gameObject);
        label.fontSize = UnityEngine.Random.Range(20, 26);
        // Draws 0 to 99, so values 0 to 19 give a 20% chance of coloring the text with a random
        // quality from 2 to 7.
        if (UnityEngine.Random.Range(0, 100) < 20)
        {
            label.text = ItemConstants.getColorNameByQuality(msg, UnityEngine.Random.Range(2, 8));
        }
        else
        {
            label.text = msg;
        }
        // Each line starts at x 350 at a random height from 0 to 199.
        Vector3 pos = new Vector3(350, UnityEngine.Random.Range(0, 200));
        label.transform.localPosition = pos;

        // Moves to x -350 minus the label width, so the line leaves the left edge completely, over
        // 10 to 12 seconds. On completion it leaves the list and is destroyed.
        clone.transform.DOLocalMove(new Vector3(-350 - label.width, pos.y), 9f + UnityEngine.Random.Range(1f, 3f),false)
            .OnComplete(() => 
                {
                    screenTxtList.Remove(clone);
                    Destroy(clone);
                });
    }

    /// <summary>
    /// Stores the new box point and box time from the reply, then refreshes the timeline and drop
    /// flags.
    /// </summary>
    private void onBoxBack(JsonData msg)
    {
        Data.adventure.currentInfo.boxPoint = (int)msg["data"]["boxPoint"];
        Data.adventure.currentInfo.boxTime = (int)msg["data"]["boxTime"];
        updateTime();
    }

    /// <summary>
    /// An event reply carries nothing used here, so the view is simply refreshed.
    /// </summary>
    private void onEventBack(JsonData msg)
    {
        updateTime();
    }

    /// <summary>
    /// Hiding the container makes onMsg ignore chat, and the flag makes addScreenTxt discard lines
    /// from any other caller.
    /// </summary>
    public void closeScreen()
    {
        _closeScreen = true;
        screenTxts.gameObject.SetActive(false);
        clearAllScreenTxt();
    }

    /// <summary>
    /// Lets chat lines fly again. It does not bring back lines discarded while closed.
    /// </summary>
    public void openScreen()
    {
        _closeScreen = false;
        screenTxts.gameObject.SetActive(true);
    }

    private void clearAllScreenTxt()
    {

    }

    /// <summary>
    /// Reply to RoleExplore_start, which is sent by delayEnter. It updates the current stage and
    /// always redraws it through show.
    /// </summary>
    private void callback(JsonData msg)
    {
        // On a first visit, the stage's chat_show lines, separated by ";", are queued and played
        // as intro flying text.
        Data.adventure.changeCurrent(msg["data"]);
        if (Data.adventure.currentInfo.first == 1)
        {
            if (_showMsgList == null)
            {
                _showMsgList = new ArrayList();
            }
            _showMsgList.Clear();
            string[] list = StringUtil.Split(Data.adventure.nowMain.chat_show, ";");
            for (int i = 0; i < list.Length; i++)
            {
                _showMsgList.Add(list[i]);
            }
            showEnterMsg();
        }
        show();
    }

    /// <summary>
    /// Sends one queued line, then schedules itself again 3 s later. It stops once the queue is
    /// empty.
    /// </summary>
    private void showEnterMsg()
    {
        if (_showMsgList.Count == 0)
        {
            CancelInvoke("showEnterMsg");
        }
        else
        {
            string msg = (string)_showMsgList[0];
            _showMsgList.RemoveAt(0);
            addScreenTxt(msg);
            Invoke("showEnterMsg", 3);
        }
    }

    /// <summary>
    /// Every button plays the click sound, then acts according to which button was clicked.
    /// </summary>
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == boxBtn)
        {
            Socket.Send(CMD.RoleExplore_box, null);
        }
        else if (go == eventBtn.gameObject)
        {
            // The next-world sprite is set by changeEventState once all three events are done. In
            // that state the button asks for the next map instead of an event.
            if (eventBtn.spriteName == "Eventnextworld")
            {
                //截至目前的进度
                JsonData _data = new JsonData();
                // checkEnterMap only stores the request and shows the power panel. The start
                // request itself goes out later through sendEnter.
                _data["id"] = Data.adventure.id + 1;

                bool _enter = checkEnterMap(_data);

                if (_enter)
                {
                    enterNew.SetActive(false);
                }
            }
            else
            {
                // In any other state, the button shows or explains the current event.
                showMainEvent();
            }
        }
        else if (go == enterNew || go == newRightBtn)
        {
            //截至目前的进度
            JsonData _data = new JsonData();
            _data["id"] = Data.adventure.id + 1;

            bool _enter = checkEnterMap(_data);

            if (_enter)
            {
                enterNew.SetActive(false);
            }
        }
        else if (go == newLeftBtn)
        {
            // Map 1 has no previous map, so the left button does nothing there.
            if (Data.adventure.id == 1)
            {
                return;
            }

            JsonData _data = new JsonData();
            _data["id"] = Data.adventure.id - 1;

            bool _enter = checkEnterMap(_data);

            if (_enter)
            {
                enterNew.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Pending enter request stored by checkEnterMap. delayEnter sends it and then clears it.
    /// </summary>
    JsonData delayJson;
    /// <summary>
    /// Messages counted by showScreenTxt toward the chat tip.
    /// </summary>
    int msgCount;

    /// <summary>
    /// Sends the pending enter request after 0.3 s.
    /// </summary>
    public void sendEnter()
    {
        Invoke("delayEnter", 0.3f);
    }

    /// <summary>
    /// Sends only while a request is pending and clears it afterwards, so repeated calls send it
    /// once.
    /// </summary>
    void delayEnter()
    {
        if (delayJson != null)
        {
            Socket.Send(CMD.RoleExplore_start, delayJson);
            delayJson = null;
        }
    }

    /// <summary>
    /// Stores the request whether or not entry is allowed. It looks up the target map and passes
    /// it, even when the lookup finds nothing, to the power panel.
    /// </summary>
    public bool checkEnterMap(JsonData info)
    {
        delayJson = info;

        int id = (int)info["id"];
        main _main_cache = (main)Cache.mainList[id];

        main.fightNotenoughPanel.show(_main_cache);
        // Entry is refused only when the map exists and needs more power (cpi_limit) than the role
        // has. An id missing from the cache returns true.
        if (_main_cache != null && _main_cache.cpi_limit > Data.role.cpi)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// getCrossCount selects the event: 1 uses event_1, 2 uses event_2, and any other value uses
    /// event_3. Each event string is "id:seconds".
    /// </summary>
    private void showMainEvent()
    {
        //根据已经过关的时间
        int cross = Data.adventure.getCrossCount();

        string eStr = string.Empty;
        switch (cross)
        {
            case 1:
                eStr = Data.adventure.nowMain.event_1;
                break;
            case 2:
                eStr = Data.adventure.nowMain.event_2;
                break;
            default:
                eStr = Data.adventure.nowMain.event_3;
                break;
        }

        // The part before the colon is the event id.
        string[] list = StringUtil.Split(eStr, ":");
        int eventID = Convert.ToInt32(list[0]);

        // While the button still shows the question sprite, the event is not ready. The tip
        // compares the seconds spent on the stage with the total seconds until the current event.
        if (eventBtn.spriteName == "Eventqusetion")
        {
            int localTime = Data.role.local_time;
            // Seconds on the stage equal the time since startTime plus the stored point. The
            // thresholds add up: with event_1 "a:60" and event_2 "b:120", cross 2 needs 180
            // seconds.
            int cTime = localTime - Data.adventure.currentInfo.startTime + Data.adventure.currentInfo.point;
            int endTime;
            if (cross == 1)
            {
                endTime = Convert.ToInt32(list[1]);
            }
            else if (cross == 2)
            {
                endTime = Convert.ToInt32(StringUtil.Split(Data.adventure.nowMain.event_1, ":")[1]);
                endTime += Convert.ToInt32(StringUtil.Split(Data.adventure.nowMain.event_2, ":")[1]);
            }
            else
            {
                endTime = Convert.ToInt32(StringUtil.Split(Data.adventure.nowMain.event_1, ":")[1]);
                endTime += Convert.ToInt32(StringUtil.Split(Data.adventure.nowMain.event_2, ":")[1]);
                endTime += Convert.ToInt32(StringUtil.Split(Data.adventure.nowMain.event_3, ":")[1]);
            }
            // With 150 seconds spent against 180, tip2 shows both numbers. Once the time is past
            // the end, the generic tip1 shows.
            if (cTime > endTime)
            {
                Tip.show(Manager.Language.GetString("AdventrueMovie.showMainEvent.tip1"), 20);
            }
            else
            {
                Tip.show(string.Format(Manager.Language.GetString("AdventrueMovie.showMainEvent.tip2"), endTime, cTime), 20);
            }
            return;
        }

        // An id missing from MainEventList shows tip3 with the id.
        main_event info = (main_event)Cache.MainEventList[eventID];
        if (info == null)
        {
            Tip.show(string.Format(Manager.Language.GetString("AdventrueMovie.showMainEvent.tip3"), eventID), 20);
            return;
        }
        //如果是指战斗
        switch (info.type)
        {
            // Type 1 opens the monster panel, 2 a talk, 3 the give panel and 4 the chest.
            case 1:
                main.showMonsterPanel(info);
                break;
            case 2:
                //如果是谈话
                main.showTalkPanel(info.event_des, info.model_left, info.model, () =>
                {
                    // The event is reported only when the talk panel's callback runs. The index is
                    // read at that moment.
                    JsonData data = new JsonData();//json数据对象
                    data["index"] = Data.adventure.getCrossCount();
                    Socket.Send(CMD.RoleExplore_event, data);
                });
                break;
            case 3:
                //文武面板
                main.showGivePanel(info);
                break;
            case 4:
                //宝箱
                main.showChestPanel(info);
                break;
        }
    }


    /// <summary>
    /// Each frame the four layers scroll at factors 0.1, 0.4, 1 and 1.2, so nearer layers move
    /// faster.
    /// </summary>
    public void Update()
    {
        //让各个背景移动
        moveBackGround(_farfar, 0.1f);
        moveBackGround(_far, 0.4f);
        moveBackGround(_middle, 1f);
        moveBackGround(_front, 1.2f);
    }

    /// <summary>
    /// 地图字符串：(衔接图片.0,衔接图片.1,衔接图片.2,衔接图片.3)
    /// <para>以逗号分隔,以下划线标签区分</para>
    /// <para>远景背景，如远处的城堡；远景背景，如云；中景背景，如岩石；近景背景，如草丛</para>
    /// </summary>
    /// <param name="mapStr"></param>
    private void loadMap(string mapStr)
    {
        //没有地图默认处理
        if (string.IsNullOrEmpty(mapStr))
        {
            // An empty scene string falls back to far, farfar and middle images. The front layer
            // then keeps its last name.
            mapStr = "9_far,9_farfar,9_middle";
        }

        //读取地图
        string[] arr = StringUtil.Split(mapStr, ",");
        //进行地图归类
        for (int i = 0; i < arr.Length; i++)
        {
            // Each entry is expected as prefix_layer. The whole entry becomes the texture name,
            // and entries with another suffix are ignored.
            string[] list = StringUtil.Split(arr[i], "_");
            switch (list[1])
            {
                case farfar:
                    nameFarfar = arr[i];
                    break;
                case far:
                    nameFar = arr[i];
                    break;
                case middle:
                    nameMiddle = arr[i];
                    break;
                case front:
                    nameFront = arr[i];
                    break;
            }
        }

        //清空背景
        if (_farfar != null)
        {
            // Removes the textures under the previous containers before the new ones are built.
            TransformUtils.removeAllChilds(_farfar.gameObject, true);
        }
        if (_far != null)
        {
            TransformUtils.removeAllChilds(_far.gameObject, true);
        }
        if (_middle != null)
        {
            TransformUtils.removeAllChilds(_middle.gameObject, true);
        }
        if (_front != null)
        {
            TransformUtils.removeAllChilds(_front.gameObject, true);
        }

        // Depths 1, 2 and 3 stack the far layers, and 60 puts the front layer well above the rest.
        _farfar = loadBackGround(nameFarfar, 1);
        _far = loadBackGround(nameFar, 2);
        _middle = loadBackGround(nameMiddle, 3);
        _front = loadBackGround(nameFront, 60);


        // The middle and front layers sit at y 18, and the two far layers 23 lower, at y -5.
        Vector3 pos = new Vector3(0f, 18f);

        if (_farfar != null)
        {
            _farfar.transform.localPosition = pos + new Vector3(0, -23f);
        }

        if (_far != null)
        {
            _far.transform.localPosition = pos + new Vector3(0, -23f);
        }

        if (_middle != null)
        {
            _middle.transform.localPosition = pos;
        }

        if (_front != null)
        {
            _front.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Each layer holds two tiles placed one texture width apart. Each frame, every tile moves
    /// left.
    /// </summary>
    private static void moveBackGround(UIWidget background, float time)
    {
        if (background)
        {
            for (int i = 0; i < background.transform.childCount; i++)
            {
                Transform bg = background.transform.GetChild(i);
                UITexture uiTexture = bg.GetComponent<UITexture>();

                /*
                 * 背景设置是左对齐的
                 * 想象以中心点为基础横坐标水平移动，
                 * 则宽度需要减去一半,而且还显示到右边
                 * 宽度*2
                 */

                float width = uiTexture.width;

                Vector3 pos = bg.localPosition;

                // A tile that has gone more than its width past the left edge jumps right by two
                // widths, behind its partner, so the strip loops. With width 1024, a tile at x
                // -1030 moves to 1018.
                if (pos.x < -width)
                {
                    bg.localPosition = new Vector2(pos.x + width * 2, pos.y);
                    pos = bg.localPosition;
                }
                // Lerp from x to x-100 by deltaTime times the factor moves 100 times the factor
                // units per second. Mathf.Lerp clamps t at 1, so one frame never moves more than
                // 100.
                bg.localPosition = new Vector2(Mathf.Lerp(pos.x, pos.x - 100f, Time.deltaTime * time), pos.y);
            }
        }
    }

    /// <summary>
    /// Builds a container under this object with two copies of the same map texture. It returns the
    /// container even when the name loads nothing.
    /// </summary>
    private UIWidget loadBackGround(string mapStr, int depth)
    {
        UIWidget background = NGUITools.AddWidget<UIWidget>(gameObject, int.MaxValue);
        background.name = mapStr;

        // The tiles are made as widgets of this object and then moved under the container. The
        // depth given to AddWidget is replaced straight away.
        UITexture bg1 = NGUITools.AddWidget<UITexture>(gameObject, int.MaxValue);
        bg1.name = mapStr + 1;
        bg1.depth = depth;
        Res.showMapTexture(bg1, mapStr);

        // Pixel-perfect sizing keeps the texture's width, and the height is then forced to 512.
        bg1.MakePixelPerfect();
        bg1.height = 512;
        bg1.transform.parent = background.transform;

        UITexture bg2 = NGUITools.AddWidget<UITexture>(gameObject, int.MaxValue);
        if (bg2 != null)
        {
            bg2.name = mapStr + 2;
            bg2.depth = depth;
            Res.showMapTexture(bg2, mapStr);

            bg2.MakePixelPerfect();
            bg2.height = 512;
            // The second tile starts exactly one tile width to the right, so the two tiles join
            // without a gap.
            bg2.transform.localPosition = new Vector3(bg2.width, 0, 0);

            bg2.transform.parent = background.transform;
        }
        return background;
    }

    /// <summary>
    /// Every avatar is hidden and reset to its slot first, so heroes that left the fight do not
    /// stay on screen.
    /// </summary>
    public void initHeroList()
    {
        for (int i = 0; i < avatarList.Count; i++)
        {
            BaseAvatar avatar = (BaseAvatar)avatarList[i];
            avatar.gameObject.SetActive(false);
            avatar.transform.localPosition = (Vector3)avatarInitList[i];
        }
        showAvatar = new ArrayList();
        // Heroes fill avatarList from index 4 down to 0 and take the matching slot, so the front
        // slots fill first. With 3 heroes, indices 4, 3 and 2 are used.
        int count = 4;
        foreach (DictionaryEntry item in Data.hero.fightList)
        {
            HeroInfo cache = (HeroInfo)item.Value;
            BaseAvatar avatar = (BaseAvatar)avatarList[count];
            avatar.show(cache.mod);
            avatar.heroInfo = cache;
            avatar.gameObject.SetActive(true);
            TweenPosition tween = avatar.gameObject.GetComponent<TweenPosition>();
            if (tween)
            {
                tween.enabled = false;
            }
            avatar.transform.localPosition = (Vector3)avatarInitList[count];
            //记录显示的头像pid
            showAvatar.Add(avatar.heroInfo.pid);
            // The loop stops after five heroes, and extra heroes wait to be swapped in by
            // getNewHeroInfo.
            count--;
            if (count < 0)
            {
                break;
            }
        }
        // With fewer heroes than fight_max, the count is tinted with an NGUI color tag. For 3 of
        // 5, the label shows a colored 3 followed by "/ 5".
        if (Data.hero.fightList.Count < Data.role.fight_max)
        {
            fightTxt.text = "[FF3A3A]" + Data.hero.fightList.Count + "[FFFFFF] / " + Data.role.fight_max;
        }
        else
        {
            fightTxt.text = Data.hero.fightList.Count + " / " + Data.role.fight_max;
        }
    }

    /// <summary>
    /// Same label rule as initHeroList, using the new fight_max value pushed by the binding.
    /// </summary>
    private void onFightMax(object value)
    {
        if (Data.hero.fightList.Count < (int)value)
        {
            fightTxt.text = "[FF3A3A]" + Data.hero.fightList.Count + "[FFFFFF] / " + ((int)value);
        }
        else
        {
            fightTxt.text = Data.hero.fightList.Count + " / " + ((int)value);
        }
    }

    /// <summary>
    /// 显示冒险内页
    /// </summary>
    public void show()
    {
        // The hero preview shows only on the newest open stage, where the stage id equals openid.
        main main = Data.adventure.nowMain;
        if (!string.IsNullOrEmpty(main.hero_show) && main.id == Data.adventure.openid)
        {
            heroNew.SetActive(true);
            hero_info hero = (hero_info)Cache.HeroList[Convert.ToInt32(main.hero_show)];
            heroItem.show(hero, true);
            crossTxt.text = string.Format(Manager.Language.GetString("AdventrueMovie.crossTxt"), main.hero_desc);
        }
        else
        {
            heroNew.SetActive(false);
        }
        // Rates are stored per second and shown per hour. A coin_sec of 5 gives 18000 before
        // formatCount.
        perExpTxt.text = StringUtil.formatCount(main.team_exp_sec * 3600) + "/h";
        perGoldTxt.text = StringUtil.formatCount(main.coin_sec * 3600) + "/h";



        // The map title is area-site followed by the site name.
        mapNameTxt.text = main.area_id + "-" + main.site_id + " " + main.site;

        initMap(main.scene);

        updateTime();

        // The arrow buttons are hidden on each redraw and reconsidered 2.5 s later by
        // checkEnterNew.
        newRightBtn.SetActive(false);
        newLeftBtn.SetActive(false);
        CancelInvoke("checkEnterNew");
        Invoke("checkEnterNew", 2.5f);
    }

    /// <summary>
    /// Runs 2.5 s after show through Invoke.
    /// </summary>
    private void checkEnterNew()
    {
        // Nothing to do if the right arrow is already showing.
        if (newRightBtn.activeSelf)
            return;
        main main = Data.adventure.nowMain;
        // Arrows appear only on a stage below the newest open one. The left arrow is also held
        // back on map 1.
        if (main.id < Data.adventure.openid)
        {
            newRightBtn.SetActive(true);
            newLeftBtn.SetActive(Data.adventure.id != 1);
        }
    }

    /// <summary>
    /// 初始化地图
    /// </summary>
    /// <param name="mapStr"></param>
    private void initMap(string mapStr)
    {
        //加载地图
        loadMap(mapStr);
        // Monster kills report back through showAvatarDead.
        monsters.show(showAvatarDead);
        // Starting the base one second back makes the first updateTime see an elapsed value of 1,
        // not 0. At 0 every modulo is 0, which would flag all four drop types at once.
        recordTime = Data.role.local_time - 1;

        // Replaces any pending wipe, so only one start animation is scheduled.
        CancelInvoke("showStartMovie");
        Invoke("showStartMovie", 0.5f);
    }

    /// <summary>
    /// Called with each new drop from createDropItem. Nothing is shown once more than 50 landed
    /// drops are waiting.
    /// </summary>
    private void showDropItem(GameObject go)
    {
        if (showItemList.Count > 50)
        {
            return;
        }
        go.SetActive(true);

        Vector3 pos = dropItem.transform.localPosition;

        // The drop first rises 120 units from the drop point over 0.3 s while it scales from 0.5
        // to full size.
        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(go);
        tp.from = pos;
        tp.duration = 0.3f;
        tp.delay = 0f;
        tp.to = new Vector3(pos.x, pos.y + 120);
        tp.ResetToBeginning();
        tp.PlayForward();

        //缩小
        TweenScale tween = MovieUtils.getComponent<TweenScale>(go);
        tween.duration = 0.3f;
        tween.from = new Vector3(0.5f, 0.5f);
        tween.delay = 0f;
        tween.to = new Vector2(1, 1);
        tween.ResetToBeginning();
        tween.PlayForward();
        // The tween components may be reused, so old finish handlers are cleared before the
        // one-shot handler is added.
        tween.onFinished.Clear();
        EventDelegate.Add(tween.onFinished, delegate()
        {
            // Values 51 to 99 pass the check, so the left side is chosen 49 times in 100.
            bool isleft = UnityEngine.Random.Range(0, 100) > 50;
            tp.delay = 0.8f;
            tp.duration = 0.5f;
            tp.from = tp.to;
            // After 0.8 s the drop falls over 0.5 s to y -216, at x -280 to -86 on the left or 90
            // to 209 on the right.
            tp.to = isleft ? new Vector2(UnityEngine.Random.Range(-280, -85), -216) : new Vector2(UnityEngine.Random.Range(90, 210), -216);
            tp.ignoreTimeScale = false;
            tp.ResetToBeginning();
            tp.PlayForward();
            tp.onFinished.Clear();
            EventDelegate.Add(tp.onFinished, delegate()
            {
                // Only a landed drop becomes tappable and joins showItemList.
                UIEventListener.Get(go).onClick = onDropItemClick;
                showItemList.Add(go);
            }, true);
        }, true);
    }

    private void onDropItemClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        //发协议
        //发送领取道具
        int count = showItemList.Count;
        // A tap on any landed drop collects them all. Each type present is marked once, however
        // many drops share it.
        Hashtable hash_list = new Hashtable();
        for (int i = 0; i < count; i++)
        {
            GameObject temp = (GameObject)showItemList[i];
            if (temp.name == "type1")
            {
                hash_list[1] = "coin";
            }
            else if (temp.name == "type2")
            {
                hash_list[2] = "exp";
            }
            else if (temp.name == "type3")
            {
                hash_list[3] = "heroexp";
            }
            else if (temp.name == "type4")
            {
                hash_list[4] = "box";
            }
        }
        // Types join in the fixed order coin, exp, heroexp, box with a comma after each of the
        // first three. Two coins and an exp give "coin,exp,". The drops stay listed until onUpdate
        // flies them away.
        string sendStr = string.Empty;
        if (hash_list[1] != null)
        {
            sendStr += hash_list[1] + ",";
        }
        if (hash_list[2] != null)
        {
            sendStr += hash_list[2] + ",";
        }
        if (hash_list[3] != null)
        {
            sendStr += hash_list[3] + ",";
        }
        if (hash_list[4] != null)
        {
            sendStr += hash_list[4];
        }
        if (!string.IsNullOrEmpty(sendStr))
        {
            JsonData data = new JsonData();
            data["type"] = sendStr;
            Socket.Send(CMD.RoleExplore_update, data);
        }
    }

    /// <summary>
    /// 掉落道具动画
    /// </summary>
    /// <param name="drop"></param>
    private void showDropItemToBag(GameObject drop)
    {
        //设置坐标
        Vector3 tgPos;
        // Target spots by drop name. A name outside type1 to type4 leaves the target at the
        // origin.
        tgPos = new Vector3();
        if (drop.name == "type1")
        {
            tgPos.x = -80;
            tgPos.y = 410;
        }
        else if (drop.name == "type2")
        {
            tgPos.x = -200;
            tgPos.y = 275;
        }
        else if (drop.name == "type3")
        {
            tgPos.x = -55;
            tgPos.y = -100;
        }
        else if (drop.name == "type4")
        {
            tgPos.x = 250;
            tgPos.y = -430;
        }
        // The drop flies from where it landed to its spot over 0.5 s and is destroyed on arrival.
        Vector3 pos = drop.transform.localPosition;

        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(drop);
        tp.from = pos;
        tp.duration = 0.5f;
        tp.delay = 0f;
        tp.to = tgPos;
        tp.ResetToBeginning();
        tp.PlayForward();
        tp.onFinished.Clear();
        EventDelegate.Add(tp.onFinished, delegate()
        {
            Destroy(drop);
        }, true);
    }

    private void createDropItem(int type)
    {
        //创建自己的预制
        GameObject item = NGUITools.AddChild(screenEvents.gameObject, dropItem);
        // The animation starts before the sprite is chosen. Both happen in the same frame.
        showDropItem(item);
        UISprite sprite = item.GetComponent<UISprite>();
        // When isBanshu is set, every type uses the gold icon, but the name still records the real
        // type.
        if (type == 1 || GlobalTools.isBanshu)
        {
            sprite.spriteName = "goldicons";
        }
        else if (type == 2)
        {
            sprite.spriteName = "expicons1";
        }
        else if (type == 3)
        {
            sprite.spriteName = "expicons2";
        }
        else if (type == 4)
        {
            sprite.spriteName = "caseicons";
        }
        // Collection and the flight to the counter both pick the type from this name.
        item.name = "type" + type;
        sprite.MakePixelPerfect();
    }

    /// <summary>
    /// 怪物随之变化
    /// </summary>
    private void showAvatarDead(int deadCount)
    {
        // Runs on each monster kill with the total number of kills.
        if (Data.hero.fightList == null)
        {
            return;
        }
        // Each flag set by updateTime gives exactly one drop and is then cleared, so several due
        // types spawn together on the next kill.
        if (createDrop1)
        {
            createDropItem(1);
            createDrop1 = false;
        }

        if (createDrop2)
        {
            createDropItem(2);
            createDrop2 = false;
        }

        if (createDrop3)
        {
            createDropItem(3);
            createDrop3 = false;
        }
        if (createDrop4)
        {
            createDropItem(4);
            createDrop4 = false;
        }

        // Every fifth kill, when the fight list does not hold exactly one hero, the front avatar
        // is knocked back. Other kills show a coin or exp effect.
        int count = Data.hero.fightList.Count;
        if (deadCount % 5 == 0 && count != 1)
        {
            // getFirstAvatar returns the active avatar furthest right.
            BaseAvatar avatar = getFirstAvatar();
            TweenPosition tape = avatar.gameObject.GetComponent<TweenPosition>() == null ? avatar.gameObject.AddComponent<TweenPosition>() : avatar.gameObject.GetComponent<TweenPosition>();
            Vector3 avatarInitP = avatar.transform.localPosition;
            tape.delay = 0f;
            tape.duration = 0.8f;
            tape.from = avatarInitP;
            // The avatar flies up and to the left from its current spot by a random amount over
            // 0.8 s.
            tape.to = new Vector2(avatarInitP.x - UnityEngine.Random.Range(550, 300), avatarInitP.y + UnityEngine.Random.Range(500, 200));
            tape.ignoreTimeScale = false;
            tape.ResetToBeginning();
            tape.PlayForward();

            avatar.hideEmotion();
            // The avatar spins a full turn every 0.3 s, looping until its landing handler stops
            // it.
            TweenRotation tween = avatar.gameObject.GetComponent<TweenRotation>()==null? avatar.gameObject.AddComponent<TweenRotation>() : avatar.gameObject.GetComponent<TweenRotation>();
            tween.delay = 0f;
            tween.duration = 0.3f;
            tween.style = UITweener.Style.Loop;
            tween.from = new Vector3(0f, 0f, 0);
            tween.to = new Vector3(0f, 0f, 360f);
            tween.ResetToBeginning();
            tween.enabled = true;

            // The rest step forward into the front slots while this avatar is in the air.
            moveAllAvatar(avatar);

            // After a 1 s pause it drops in just left of where it flew to and slides into slot 5
            // minus the hero count, capped at 5. With 3 heroes that is slot 2, the back of the
            // row.
            EventDelegate.Add(tape.onFinished, delegate()
            {
                int _c = count;
                // With more than five heroes it takes slot 0 and swaps to a hero not yet on
                // screen.
                if (_c > 5)
                {
                    _c = 5;
                    //新怪物出现
                    HeroInfo hInfo = getNewHeroInfo(avatar.heroInfo);
                    avatar.heroInfo = hInfo;
                    avatar.show(hInfo.mod);
                }
                Vector3 targetP = (Vector3)avatarInitList[5 - _c];
                tape.delay = 1f;
                tape.duration = 0.5f;
                tape.from = new Vector3(tape.to.x - 30, avatarInitP.y);
                tape.to = targetP;
                tape.ResetToBeginning();
                tape.PlayForward();
                tween.enabled = false;
                avatar.transform.localRotation = Quaternion.identity;
                avatar.showEmotion(BaseAvatar.Face.Angry);
            }, true);
        }
        else
        {
            // Values 50 to 99 give the coin effect, so each effect has an even chance. The clone
            // is destroyed when its move tween ends.
            getFirstAvatar().hideEmotion();
            if (UnityEngine.Random.Range(0, 100) >= 50)
            {
                //币动画
                UISpriteAnimation gold = NGUITools.AddChild(gameObject, goldSign.gameObject).GetComponent<UISpriteAnimation>();
                gold.gameObject.SetActive(true);
                gold.ResetToBeginning();
                gold.Play();
                TweenPosition tp = gold.gameObject.GetComponent<TweenPosition>();
                tp.ResetToBeginning();
                tp.PlayForward();
                TweenAlpha ta = gold.gameObject.GetComponent<TweenAlpha>();
                ta.ResetToBeginning();
                ta.PlayForward();

                tp.onFinished.Clear();
                EventDelegate.Add(tp.onFinished, delegate()
                {
                    Destroy(gold.gameObject);
                }, true);
                SoundUtils.PlaySFX(SoundUtils.effect.dingdong);
            }
            else
            {
                GameObject exp = NGUITools.AddChild(gameObject, expSign);
                exp.SetActive(true);
                TweenPosition tp = exp.gameObject.GetComponent<TweenPosition>();
                tp.ResetToBeginning();
                tp.PlayForward();
                TweenAlpha ta = exp.gameObject.GetComponent<TweenAlpha>();
                ta.ResetToBeginning();
                ta.PlayForward();
                tp.onFinished.Clear();
                EventDelegate.Add(tp.onFinished, delegate()
                {
                    Destroy(exp);
                }, true);
                SoundUtils.PlaySFX(SoundUtils.effect.hit);
            }
        }
    }


    /// <summary>
    /// Plays the LevelEffect on the first visible avatar whose hero has the given pid. Nothing
    /// happens when this object is inactive.
    /// </summary>
    public void showHeroLevelUp(int pid)
    {
        if (!gameObject.activeSelf)
            return;
        for (int i = 0; i < avatarList.Count; i++)
        {
            BaseAvatar avatar = (BaseAvatar)avatarList[i];
            if (avatar.gameObject.activeSelf && avatar.heroInfo.pid == pid)
            {
                UISpriteAnimation _effect = avatar.transform.Find("LevelEffect").GetComponent<UISpriteAnimation>();
                avatar.playEffect(_effect);
                break;
            }
        }
    }

    /// <summary>
    /// 得到新的英雄形象
    /// </summary>
    private HeroInfo getNewHeroInfo(HeroInfo heroInfo)
    {
        // A candidate is a fighting hero whose pid differs from every pid in showAvatar, which is
        // what _count equal to count means.
        ArrayList list = new ArrayList();
        int count = showAvatar.Count;
        foreach (DictionaryEntry item in Data.hero.fightList)
        {
            HeroInfo info = (HeroInfo)item.Value;
            int _count = 0;
            for (int i = 0; i < count; i++)
            {
                int _pid = (int)showAvatar[i];
                if (_pid != info.pid)
                {
                    _count++;
                }
            }
            if (_count == count)
            {
                list.Add(info);
            }
        }
        // When every fighting hero is already shown, it prints and returns null.
        if (list.Count == 0)
        {
            print("出错了");
            return null;
        }
        int randomNum = UnityEngine.Random.Range(0, list.Count);
        HeroInfo _newHero = (HeroInfo)list[randomNum];
        // Swaps the old pid for the new one, so showAvatar keeps matching what is on screen.
        showAvatar.Remove(heroInfo.pid);
        showAvatar.Add(_newHero.pid);
        return _newHero;
    }

    /// <summary>
    /// 全部前移动到位置
    /// </summary>
    /// <param name="exceptAvatar"></param>
    private void moveAllAvatar(BaseAvatar exceptAvatar)
    {
        // The knocked-back avatar is taken out so it takes no slot in this pass.
        avatarList.Remove(exceptAvatar);

        // Walking from the end of the list, each active avatar takes the next slot down from 4, so
        // the last entry gets the front slot.
        int n = 5;
        for (int i = avatarList.Count - 1; i >= 0; i--)
        {
            BaseAvatar bavatar = (BaseAvatar)avatarList[i];
            TweenPosition tp = bavatar.gameObject.GetComponent<TweenPosition>() == null ? bavatar.gameObject.AddComponent<TweenPosition>() : bavatar.gameObject.GetComponent<TweenPosition>();
            if (bavatar.gameObject.activeSelf)
            {
                // Values 91 to 99 pass the check, so an emotion appears 9 times in 100.
                if (UnityEngine.Random.Range(0, 100) > 90)//概率10
                {
                    bavatar.showRound(1800);////表情随机出现
                }
                bavatar.hideEmotion();
                n--;
                Vector3 targetP = (Vector3)avatarInitList[n];
                Vector3 Pos = bavatar.transform.localPosition;
                tp.delay = 0.1f;
                tp.duration = 0.3f;
                tp.from = Pos;
                tp.to = targetP;
                tp.ResetToBeginning();
                tp.PlayForward();
            }
        }
        // Putting the knocked-back avatar first means later passes give it the rear-most slot,
        // matching where it lands.
        avatarList.Insert(0, exceptAvatar);
    }

    /// <summary>
    /// Returns the active avatar with the largest local x, keeping the earlier one on a tie.
    /// Returns null when none is active.
    /// </summary>
    private BaseAvatar getFirstAvatar()
    {
        BaseAvatar avatar = null;
        for (int i = 0; i < avatarList.Count; i++)
        {
            BaseAvatar bavatar = (BaseAvatar)avatarList[i];
            if (bavatar.gameObject.activeSelf)
            {
                if (avatar == null)
                {
                    avatar = bavatar;
                }
                if (bavatar.transform.localPosition.x > avatar.transform.localPosition.x)
                {
                    avatar = bavatar;
                }
            }
        }
        return avatar;
    }

    /// <summary>
    /// The base time set by initMap, from which updateTime measures drop timing.
    /// </summary>
    int recordTime;
    /// <summary>
    /// Drop periods in seconds for types 1 to 4, read in OnEnable.
    /// </summary>
    int timeCd1;
    int timeCd2;
    int timeCd3;
    int timeCd4;
    /// <summary>
    /// Set by updateTime and consumed by the next showAvatarDead.
    /// </summary>
    bool createDrop1;
    bool createDrop2;
    bool createDrop3;
    bool createDrop4;


    //显示时分秒格式
    private void updateTime()
    {
        // A type is due when the seconds since recordTime are a multiple of its period. With
        // periods 10 and 30, second 30 flags both types.
        int _cTime = Data.role.local_time - recordTime;
        if (_cTime % timeCd1 == 0)
        {
            createDrop1 = true;
        }

        if (_cTime % timeCd2 == 0)
        {
            createDrop2 = true;
        }

        if (_cTime % timeCd3 == 0)
        {
            createDrop3 = true;
        }
        if (_cTime % timeCd4 == 0)
        {
            createDrop4 = true;
        }

        // The rest fills in the three-event timeline for the current stage.
        main info = Data.adventure.nowMain;

        if (Data.adventure.currentInfo == null)
        {
            return;
        }

        // The event strings are "id:seconds". The seconds of each stage add up to give totals.
        string[] str = StringUtil.Split(info.event_1, ":");
        int _eid = Convert.ToInt32(str[0]);
        int _time = Convert.ToInt32(str[1]);

        str = StringUtil.Split(info.event_2, ":");
        int _eid2 = Convert.ToInt32(str[0]);
        int _time2 = Convert.ToInt32(str[1]);
        // With 60, 120 and 180 seconds, the totals are 180 for the second event and 360 for the
        // third.
        int _total2 = _time2 + _time;

        str = StringUtil.Split(info.event_3, ":");
        int _eid3 = Convert.ToInt32(str[0]);
        int _time3 = Convert.ToInt32(str[1]);
        int _total3 = _time3 + _time + _time2;

        int localTime = Data.role.local_time;//当前本地时间
        // Seconds spent on the stage, counting the stored point.
        int cTime = localTime - Data.adventure.currentInfo.startTime + Data.adventure.currentInfo.point;

        // Past the first event, stone1 shows, and the bar and countdown switch to the second
        // stretch.
        if (cTime > _time)
        {
            //过了第一个关卡
            stone1.gameObject.SetActive(true);

            int cross = Data.adventure.getCrossCount();
            main_event event_info = getEventInfo(new int[]{ _eid, _eid2, _eid3 }, cross);

            // Countdown and fill for the second stretch. At 100 seconds with times 60 and 120, 80
            // seconds remain and the fill is 40/120.
            string times = StringUtil.timeFormat((_time2 - (cTime - _time)), false, false);
            float per = (cTime - _time) / (float)_time2;

            //默认状态
            int nextNum = 1;

            // Past the second total, stone2 shows and the bar follows the third stretch. At 200
            // seconds, 160 seconds remain and the fill is 20/180.
            if (cTime > _total2)
            {
                //过了第二个关卡
                stone2.gameObject.SetActive(true);
                nextNum++;

                if (cTime > _total3)
                {
                    //过了第三关卡
                    stone3.gameObject.SetActive(true);
                    nextNum++;
                }
                times = StringUtil.timeFormat((_time3 - (cTime - _total2)), false, false);
                per = (cTime - _total2) / (float)_time3;
            }

            // nextNum counts the events reached so far. When cross is higher, nothing is ready yet
            // and the button falls back to the question or next-world state.
            if (nextNum < cross)
            {
                event_info = null;
            }

            // A stone shows as finished once cross has moved beyond it.
            stone1.spriteName = (cross >= 2) ? "Eventpointfinsh" : "Eventpoint";
            stone2.spriteName = (cross >= 3) ? "Eventpointfinsh" : "Eventpoint";
            stone3.spriteName = (cross >= 4) ? "Eventpointfinsh" : "Eventpoint";

            // The hero preview closes once all three events are done.
            if (heroNew.activeSelf && cross >= 4)
            {
                heroNew.SetActive(false);
            }

            changeEventState(event_info, times, cross);
            changePercent(per);
        }
        else
        {
            // Before the first event, the stones are hidden and the bar fills toward the first
            // event's time.
            stone1.gameObject.SetActive(false);
            stone2.gameObject.SetActive(false);
            stone3.gameObject.SetActive(false);
            changePercent(cTime / (float)_time);
            changeEventState(null, StringUtil.timeFormat(_time - cTime, false, false));
        }
    }

    /// <summary>
    /// count from 1 to 3 picks the matching id from arr. Above 3 it returns null, which
    /// changeEventState shows as next world when count is 4 or more.
    /// </summary>
    private main_event getEventInfo(int[] arr, int count)
    {
        if (count > 3)
        {
            return null;
        }
        main_event info = (main_event)Cache.MainEventList[arr[count - 1]];
        return info;
    }

    /// <summary>
    /// 清空事件
    /// </summary>
    private void clearEvent()
    {
        // The default arguments give the question state with an empty countdown.
        changeEventState(null, null);
    }

    /// <summary>
    /// 改变事件状态
    /// </summary>
    /// <param name="eInfo"></param>
    /// <param name="timeStr"></param>
    private void changeEventState(main_event eInfo = null, string timeStr = null, int count = 1)
    {
        // With no event, count 4 or more means every event is done and the button offers the next
        // world. A lower count means waiting.
        if (eInfo == null)
        {
            if (count >= 4)
            {
                eventBtn.spriteName = "Eventnextworld";
                eventSign.spriteName = "nextworldword";
                eventSign.gameObject.SetActive(true);
            }
            else
            {
                eventBtn.spriteName = "Eventqusetion";
                eventSign.gameObject.SetActive(false);
            }
        }
        else
        {
            // Type 1 events show the fight sprites, and all other types share the general ones.
            eventBtn.spriteName = eInfo.type == 1 ? "Eventfight" : "Eventall";
            eventSign.gameObject.SetActive(true);
            eventSign.spriteName = eInfo.type == 1 ? "fightword" : "Eventword";
        }

        if (eventBtn.spriteName != "Eventqusetion")
        {
            setting_info info1 = (setting_info)Cache.SettingInfo["guide_mark_main_id"];
            setting_info info2 = (setting_info)Cache.SettingInfo["guide_mark_role_level"];
            int _guide_mark_main_id = Convert.ToInt32(info1.value);
            int _guide_mark_role_level = Convert.ToInt32(info2.value);
            // The guide arrow shows on a ready button only when the map id is at least
            // guide_mark_main_id, the role level is at most guide_mark_role_level, and no guide is
            // active.
            arrow.SetActive((Data.adventure.id >= _guide_mark_main_id) && (Data.role.level <= _guide_mark_role_level) && !main.gameGuide.gameObject.activeSelf);
        }
        else
        {
            arrow.SetActive(false);
        }
        eventSign.MakePixelPerfect();

        // A null time or "00:00" leaves the countdown blank.
        if (timeStr != null && timeStr != "00:00")
        {
            eventCDTxt.text = timeStr;
        }
        else
        {
            eventCDTxt.text = string.Empty;
        }
    }

    /// <summary>
    /// 百分比设置
    /// </summary>
    /// <param name="per"></param>
    private void changePercent(float per = 1f)
    {
        // Both bars always show the same fill.
        line1.fillAmount = per;
        line2.fillAmount = per;
    }
    /// <summary>
    /// Runs through Invoke 0.5 s after each initMap.
    /// </summary>
    void showStartMovie()
    {
        startCount++;
        // Skipped on the first call and while a wipe is already playing.
        if (startCount == 1 || this.shading.activeSelf)
            return;
        this.shading.SetActive(true);
        this.leftImage.SetActive(true);
        this.rightImage.SetActive(true);
        // The shading opens from a thin strip to full height over 0.3 s. When it finishes, it
        // closes again after 1 s and then hides itself and both panels.
        TweenScale ts = shading.GetComponent<TweenScale>();
        ts.delay = 0f;
        ts.duration = 0.3f;
        ts.from = new Vector2(1, 0.01f);
        ts.to = new Vector2(1, 1);
        ts.ResetToBeginning();
        ts.PlayForward();
        ts.ignoreTimeScale = false;
        // This one-shot handler and the two below all hang on the shading tween's finish, so all
        // three second stages start together.
        EventDelegate.Add(ts.onFinished, delegate()
        {
            ts.delay = 1f;
            ts.duration = 0.3f;
            ts.from = new Vector2(1, 1);
            ts.to = new Vector2(1, 0.01f);
            ts.ignoreTimeScale = false;
            ts.ResetToBeginning();
            ts.PlayForward();
            EventDelegate.Add(ts.onFinished, delegate()
            {
                shading.SetActive(false);
                this.leftImage.SetActive(false);
                this.rightImage.SetActive(false);
            }, true);
        }, true);

        // The left panel slides in from x 90 to -69. Later it slides from 90 out to -400.
        TweenPosition tp = leftImage.GetComponent<TweenPosition>();
        tp.delay = 0f;
        tp.duration = 0.3f;
        tp.from = new Vector2(90, 0);
        tp.to = new Vector2(-69, 0);
        tp.ResetToBeginning();
        tp.PlayForward();
        tp.ignoreTimeScale = false;
        EventDelegate.Add(ts.onFinished, delegate()
        {
            tp.delay = 1f;
            tp.duration = 0.3f;
            tp.from = new Vector2(90, 0);
            tp.to = new Vector2(-400, 0);
            tp.ResetToBeginning();
            tp.PlayForward();
        }, true);
        // The right panel slides in from x 400 to 145 and later back out to 400.
        TweenPosition tp2 = rightImage.GetComponent<TweenPosition>();
        tp2.delay = 0f;
        tp2.duration = 0.3f;
        tp2.from = new Vector2(400, 0);
        tp2.to = new Vector2(145, 0);
        tp2.ResetToBeginning();
        tp2.PlayForward();
        tp2.ignoreTimeScale = false;
        EventDelegate.Add(ts.onFinished, delegate()
        {
            tp2.delay = 1f;
            tp2.duration = 0.3f;
            tp2.from = new Vector2(145, 0);
            tp2.to = new Vector2(400, 0);
            tp2.ResetToBeginning();
            tp2.PlayForward();
        }, true);
    }
}
