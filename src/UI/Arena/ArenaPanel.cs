/*
 * Runs the arena ladder screen. When the panel is enabled it registers socket callbacks and sends
 * Ladder_getinfo. Each reply loads the shared Data.ladder state, then show redraws the sixteen
 * rank slots, the event list, the title, the counters and the current deck card. Each
 * ArenaPlayerItem slot sends its clicks back to showSelect, which stores the member in _sInfo and
 * moves the popup menu onto that slot; the attack, view and deck buttons then act on _sInfo. A
 * repeating one-second showCdText updates the countdowns, makes a slot talk now and then, and
 * rechecks the deck-change hour, which asks the server for fresh info when that hour changes.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using LitJson;
public class ArenaPanel : BaseMonoBehaviour {
    /// <summary>
    /// 返回按钮
    /// </summary>
    public GameObject backBtn;
    /// <summary>
    /// 宝箱按钮
    /// </summary>
    public GameObject boxBtn;
    /// <summary>
    /// 光效
    /// </summary>
    public GameObject roundLight;
    /// <summary>
    /// 战斗按钮
    /// </summary>
    public UIButton atkBtn;
    /// <summary>
    /// 查看按钮
    /// </summary>
    public UIButton lookBtn;
    /// <summary>
    /// 牌组按钮
    /// </summary>
    public UIButton cardBtn;
    /// <summary>
    /// Opens the replay panel from onClick.
    /// </summary>
    public UIButton hisBtn;
    /// <summary>
    /// Opens the deck list panel from onClick.
    /// </summary>
    public UIButton cardListBtn;
    /// <summary>
    /// Asks to clear the challenge cooldown with diamonds, through a confirm dialog priced in
    /// onClick.
    /// </summary>
    public UIButton cdBtn;
    /// <summary>
    /// Shows the localized tip in a tooltip only while it is held down.
    /// </summary>
    public UIButton tipBtn;
    /// <summary>
    /// Shows the current deck card as "card" plus its id, and shows its tips_des while it is
    /// pressed.
    /// </summary>
    public UISprite card;
    /// <summary>
    /// 弹出点击的菜单
    /// </summary>
    public GameObject menu;
    /// <summary>
    /// 标题的背景
    /// </summary>
    public UISprite titlebg;
    #region =====player====
    /// <summary>
    /// player1 to player8 are stored under showList keys 1 to 8, so each one shows the member whose
    /// rank matches its number.
    /// </summary>
    public ArenaPlayerItem player1;
    public ArenaPlayerItem player2;
    public ArenaPlayerItem player3;
    public ArenaPlayerItem player4;
    public ArenaPlayerItem player5;
    public ArenaPlayerItem player6;
    public ArenaPlayerItem player7;
    public ArenaPlayerItem player8;
    /// <summary>
    /// losePlayer1 to losePlayer8 are stored under showList keys 9 to 16, for ranks 9 to 16.
    /// </summary>
    public ArenaPlayerItem losePlayer1;
    public ArenaPlayerItem losePlayer2;
    public ArenaPlayerItem losePlayer3;
    public ArenaPlayerItem losePlayer4;
    public ArenaPlayerItem losePlayer5;
    public ArenaPlayerItem losePlayer6;
    public ArenaPlayerItem losePlayer7;
    public ArenaPlayerItem losePlayer8;
    #endregion
    /// <summary>
    /// Event feed. show empties it and refills it from Data.ladder.eventsList every time.
    /// </summary>
    public EventListScrollView list;
    /// <summary>
    /// 结果提示频道
    /// </summary>
    public ArenaEventPanel arenaEventPanel;
    /// <summary>
    /// 对战结果提示
    /// </summary>
    public ArenaResultPanel arenaResultPanel;
    /// <summary>
    /// 确认牌组
    /// </summary>
    public CardOKPanel cardOKPanel;
    /// <summary>
    /// 牌组列表
    /// </summary>
    public ArenaCardListPanel arenaCardListPanel;
    /// <summary>
    /// 排行榜
    /// </summary>
    public RankListPanel rankPanel;
    /// <summary>
    /// 牌组回放
    /// </summary>
    public ArenaReplayListPanel replayPanel;
    /// <summary>
    /// Member picked in the popup menu. It is null until the first selection, and onPlayerClick
    /// shows a tip instead of acting while it is null.
    /// </summary>
    private LadderData.Member _sInfo;
    /// <summary>
    /// Maps a rank (1 to 16) to its slot. show looks slots up by member rank, and showTalkMsg looks
    /// them up by a random key.
    /// </summary>
    private Hashtable showList;
    /// <summary>
    /// 竞技场CD最大时间设置 ladder_max_cdtime
    /// </summary>
    private setting_info ladder_max_cdtime;
    /// <summary>
    /// 竞技场牌组允许更换的总次数设置 ladder_card_num
    /// </summary>
    private setting_info ladder_card_num;
    /// <summary>
    /// 竞技场牌组允许更换的截止时间设置 ladder_card_deadline
    /// </summary>
    private setting_info ladder_card_deadline;
    /// <summary>
    /// 竞技场结算时间配置 ladder_balance_time
    /// </summary>
    private setting_info ladder_balance_time;
    /// <summary>
    /// Hours parsed once from the comma list in ladder_card_flush_time. A 0 is stored as 24, so
    /// "0,12" becomes {24, 12}.
    /// </summary>
    private int[] cdArr;
    /// <summary>
    /// The flush hour that MathUtil.nearest picks for the current hour. showUseTime recomputes it
    /// every tick.
    /// </summary>
    private int cdHour;
    /// <summary>
    /// cdHour from the previous showUseTime call. It starts at 0, so the first call with a nonzero
    /// cdHour counts as a change.
    /// </summary>
    private int lastHour;
    /// <summary>
    /// Cost parsed from ladder_clearcd_cost on the first cooldown click. Its num is charged per
    /// started minute of cooldown.
    /// </summary>
    private ResInfo cd_cost;
    /// <summary>
    /// 牌组剩余更换次数文本
    /// </summary>
    public UILabel restCardTxt;
    /// <summary>
    /// 标题文本
    /// </summary>
    public UILabel titleTxt;
    /// <summary>
    /// 剩余场次
    /// </summary>
    public UILabel restTxt;
    /// <summary>
    /// 排行文本
    /// </summary>
    public UILabel rankTxt;
    /// <summary>
    /// 领奖时间文本
    /// </summary>
    public UILabel awardCdTxt;
    /// <summary>
    /// 挑战CD文本
    /// </summary>
    public UILabel cdTxt;
    /// <summary>
    /// 牌组当次使用时间
    /// </summary>
    public UILabel useTimeTxt;

    #region 字体

    private UILabel title;
    private UILabel rankDefaultTxt;
    #endregion

    /// <summary>
    /// Finds the labels by hierarchy path, so renaming con/top/titleTxt or con/rankTxt/descTxt
    /// makes FindChild fail before the texts are set.
    /// </summary>
    void initPanel()
    {
        title = transform.FindChild("con/top/titleTxt").GetComponent<UILabel>();
        rankDefaultTxt = transform.FindChild("con/rankTxt/descTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    /// <summary>
    /// 初始化默认字体
    /// </summary>
    private void InitDefaultUIlabel()
    {
        title.text = Manager.Language.GetString("ArenaPanel.title");
        rankDefaultTxt.text = Manager.Language.GetString("ArenaPanel.rankDefaultTxt");
        restTxt.text = Manager.Language.GetString("ArenaPanel.restTxt");
    }

	/// <summary>
	/// Wires every button. Attack, view and deck share onPlayerClick because they all act on the
	/// member chosen in the menu.
	/// </summary>
	public void Awake () {
        initPanel();
        UIEventListener.Get(backBtn).onClick = onClick;
        UIEventListener.Get(boxBtn).onClick = onClick;
        UIEventListener.Get(atkBtn.gameObject).onClick = onPlayerClick;
        UIEventListener.Get(lookBtn.gameObject).onClick = onPlayerClick;
        UIEventListener.Get(cardBtn.gameObject).onClick = onPlayerClick;
        UIEventListener.Get(cdBtn.gameObject).onClick = onClick;
        UIEventListener.Get(hisBtn.gameObject).onClick = onClick;
        UIEventListener.Get(cardListBtn.gameObject).onClick = onClick;
        UIEventListener.Get(card.gameObject).onPress = onPress;
        UIEventListener.Get(tipBtn.gameObject).onPress = onTipPress;
        // Clears any preset event items before the first server reply fills the list.
        list.removeItems();
        showList = new Hashtable();
        showList.Add(1, player1);
        showList.Add(2, player2);
        showList.Add(3, player3);
        showList.Add(4, player4);
        showList.Add(5, player5);
        showList.Add(6, player6);
        showList.Add(7, player7);
        showList.Add(8, player8);
        showList.Add(9, losePlayer1);
        showList.Add(10, losePlayer2);
        showList.Add(11, losePlayer3);
        showList.Add(12, losePlayer4);
        showList.Add(13, losePlayer5);
        showList.Add(14, losePlayer6);
        showList.Add(15, losePlayer7);
        showList.Add(16, losePlayer8);
        // When GlobalTools.isBanshu is set, the current-card image and its press tooltip are
        // hidden.
        if (GlobalTools.isBanshu) {
            card.gameObject.SetActive(false);
        }
	}

    private void onTipPress(GameObject go, bool state)
    {
        if (state)
        {
            string text = Manager.Language.GetString("ArenaPanel.tipBtn.pressTxt");
            // Regex.Unescape turns escape sequences stored literally in the localized text into
            // real characters, so a stored backslash-n becomes a line break.
            text = Regex.Unescape(text);
            UITooltip.Show (text);
        } else {
            UITooltip.Hide ();
        }
    }

   

    private void onPress(GameObject go, bool state) {
        // A card id of 0 means there is no card info to read, so pressing does nothing.
        if (Data.ladder.nowCardId == 0)
        {
            return;
        }
        if (state) {
            string text = Data.ladder.nowCardInfo.tips_des;
            UITooltip.Show (text);
        } else {
            UITooltip.Hide ();
        }
    }

    // 玩家页面点击
    private void onPlayerClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (_sInfo == null) {
            Tip.show(Manager.Language.GetString("ArenaPanel.PlayerClickTip"), 20);
            return;
        }
        // The attack only sends Ladder_fight with the target id. The menu is closed after any of
        // the three actions.
        if (atkBtn.gameObject == go) {
            JsonData param = new JsonData();
            param["id"] = _sInfo.id;
            Socket.Send(CMD.Ladder_fight, param);
        } else if (lookBtn.gameObject == go) {
            main.showPlayerInfoPanel(_sInfo.id);
        } else if (cardBtn.gameObject == go) {
            cardOKPanel.show (_sInfo, null);
        }
        menu.gameObject.SetActive(false);
    }
	
	public void OnEnable () {
        // Callbacks are registered before Ladder_getinfo is sent, so onInfoBack gets the reply.
        if (Socket != null) {
            Socket.addCallBack(CMD.Ladder_getinfo, onInfoBack);
            Socket.addCallBack(CMD.Ladder_fight, onFightBack);
            Socket.addCallBack(CMD.Ladder_clearcd, onCdBack);
            Socket.addCallBack (CMD.Ladder_getrank, onRankBack);
            Socket.addCallBack (CMD.Ladder_reward, onRewardBack);
            Socket.addCallBack (CMD.Ladder_card, onCardBack);
            Socket.Send(CMD.Ladder_getinfo);
            menu.SetActive(false);
            Data.role.ladder = 0;
            // Binds tutorial steps to the rank 5 and rank 6 slots and to the buttons. OnDisable
            // unbinds the same objects so the guide does not point at a hidden panel.
            main.gameGuide.bind(player5.gameObject, new ArrayList() { 15004 }, Vector2.zero, GuideManager.Dir.UP);
            main.gameGuide.bind(player6.gameObject, new ArrayList() { 15007 }, Vector2.zero, GuideManager.Dir.UP);
            main.gameGuide.bind(atkBtn.gameObject, 15005, Vector2.zero, GuideManager.Dir.UP);
            main.gameGuide.bind(card.gameObject, 1507, Vector2.zero, GuideManager.Dir.UP);
            main.gameGuide.bind(cardBtn.gameObject, 15008, Vector2.zero, GuideManager.Dir.UP);
            main.gameGuide.bind(cardOKPanel.okBtn.gameObject, 15009, Vector2.zero, GuideManager.Dir.UP);
            main.gameGuide.bind(backBtn, 15012, Vector2.zero, GuideManager.Dir.DOWN);
            main.gameGuide.bind(list.grid.gameObject, new ArrayList() { 15011 }, Vector2.zero, GuideManager.Dir.UP, true);
        }
    }
	
	public void OnDisable () {
        if (Socket != null) {
            Socket.removeCallBack(CMD.Ladder_getinfo, onInfoBack);
            Socket.removeCallBack(CMD.Ladder_fight, onFightBack);
            Socket.removeCallBack(CMD.Ladder_clearcd, onCdBack);
            Socket.removeCallBack(CMD.Ladder_getrank, onRankBack);
            Socket.removeCallBack(CMD.Ladder_reward, onRewardBack);
            Socket.removeCallBack(CMD.Ladder_card, onCardBack);
            main.gameGuide.unbind(player5.gameObject);
            main.gameGuide.unbind(player6.gameObject);
            main.gameGuide.unbind(atkBtn.gameObject);
            main.gameGuide.unbind(card.gameObject);
            main.gameGuide.unbind(cardBtn.gameObject);
            main.gameGuide.unbind(list.grid.gameObject);
            main.gameGuide.unbind(cardOKPanel.okBtn.gameObject);
            main.gameGuide.unbind(backBtn);
        }
        // Stops the showCdText repeat started in show. This runs even when there is no socket.
        CancelInvoke();
    }

    /// <summary>
    /// After a deck change, the reply loads the data and card info, then asks for full info so
    /// onInfoBack redraws the whole panel.
    /// </summary>
    private void onCardBack(JsonData msg) {
        Data.ladder.initData(msg["data"]);
        Data.ladder.initCardInfo();
        Socket.Send(CMD.Ladder_getinfo);
    }

    private void onRewardBack(JsonData msg) {
        main.showAwardPanel(1);
        // Setting reward to 1 makes showCdText show the BtnGetWelfare3 text once the balance time
        // has passed.
        Data.ladder.reward = 1;
    }

    private void onRankBack(JsonData msg) {
        Data.ladder.initRankData(msg["data"]);
        rankPanel.show ();
    }
    
    // 清除CD返回
    private void onCdBack(JsonData msg) {
        cdTxt.gameObject.SetActive(false);
        // Setting cd to 0 keeps the next showCdText tick from showing the label again.
        Data.ladder.cd = 0;
    }

    // 挑战回调
    private void onFightBack(JsonData msg) {
    }

    private void onInfoBack(JsonData msg) {
        Data.ladder.initData(msg["data"]);
        Data.ladder.init();
        show();
        // The result popup appears once per change. change is reset so later refreshes, such as
        // the hourly one, do not show it again.
        if (Data.ladder.change == 1) {
            Data.ladder.change = 0;
            arenaResultPanel.show();
        }
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (backBtn == go) {
            main.hideArenaPanel();
            main.showIndexPanel();
        }else if (boxBtn == go) {
            main.showAwardPanel(1);
            roundLight.SetActive(false);
        } else if (cdBtn.gameObject == go) {
            if (cd_cost == null) {
                setting_info info = (setting_info)Cache.SettingInfo["ladder_clearcd_cost"];
                cd_cost = ResInfo.str2info(info.value);
            }
            // The price rounds the remaining cooldown up to whole minutes. For example, 130 s
            // gives 130/60 = 2.17, which rounds up to 3, and with num 10 the price is 30 diamonds.
            float cdTime = Data.ladder.cd - Data.role.local_time;
            int cdMinute = (int)Mathf.Ceil (cdTime / 60);
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("ArenaPanel.cdBtn.DiamondsDialog"), cd_cost.num * (cdMinute)), Data.checkDiamondsTip(DiamondsTip.ArenaCD), DialogBack);
        } else if (cardListBtn.gameObject == go) {
            arenaCardListPanel.gameObject.SetActive (true);
        } else if (hisBtn.gameObject == go) {
            replayPanel.gameObject.SetActive (true);
        }
    }
    
    /// <summary>
    /// Sends the clear request only on confirm. If the box was checked, ArenaCD is recorded through
    /// Data.addDiamondsTip, which Data.checkDiamondsTip reads the next time the dialog is built.
    /// </summary>
    private void DialogBack(bool yes, bool check) {
        if (yes) {
            Socket.Send(CMD.Ladder_clearcd);
            if (check) {
                Data.addDiamondsTip(DiamondsTip.ArenaCD);
            }
        }
    }

    /// <summary>
    /// Draws everything from the current Data.ladder. It is called from onInfoBack, and it runs
    /// once more per server reply.
    /// </summary>
    private void show() {
        ArrayList allArr = Data.ladder.membersList;
        int n = allArr.Count;
        for (int i = 0; i < n; i++) {
            LadderData.Member info = (LadderData.Member)allArr[i];
            // The slot comes from the member's rank, so each rank in membersList must be a key
            // from 1 to 16.
            ArenaPlayerItem item = (ArenaPlayerItem)showList[info.rank];
            item.panel = this;
            item.show(info);
        }
        list.removeItems();
        ArrayList eventArr = Data.ladder.eventsList;
        n = eventArr.Count;
        for (int i = 0; i < n; i++) {

            LadderData.Event info = (LadderData.Event)eventArr[i];
            ArenaCardListScrollItem item = list.addItem(info);
            item.panel = this;
        }
        list.Reposition();
        ladder ladderInfo = (ladder)Cache.LadderList[Data.ladder.id];
        titleTxt.text = string.Format(Manager.Language.GetString("ArenaPanel.titleTxt"), ladderInfo.name,Data.ladder.gid);
        // ladder_rank 7 hides the remaining-fights label. Any other value shows it.
        if (ladderInfo.ladder_rank == 7)
        {
            restTxt.gameObject.SetActive(false);
        }
        else
        {
            restTxt.gameObject.SetActive (true);
        }
        // The sprite name is offset by one, so ladder_rank 2 selects "title3".
        titlebg.spriteName = "title" + (ladderInfo.ladder_rank + 1);
        rankTxt.text = string.Format(Manager.Language.GetString("CommonRankTxt"),Data.ladder.rank);

        // The four settings are cached on the first show. They must be loaded before showCdText
        // and showCardInfo, which read their values below.
        if (ladder_max_cdtime == null) {
            ladder_max_cdtime = (setting_info)Cache.SettingInfo["ladder_max_cdtime"];
            ladder_card_num = (setting_info)Cache.SettingInfo["ladder_card_num"];
            ladder_card_deadline = (setting_info)Cache.SettingInfo["ladder_card_deadline"];
            ladder_balance_time = (setting_info)Cache.SettingInfo["ladder_balance_time"];
        }
        // Cancelling first keeps repeated show calls from stacking timers. The direct call fills
        // the labels before the first one-second tick.
        CancelInvoke();
        showCdText();
        InvokeRepeating("showCdText", 1, 1);

        roundLight.SetActive(Data.ladder.getCanReward());
        showCardInfo ();
    }

    private void showCardInfo()
    {
        card.spriteName = "card" + Data.ladder.nowCardId.ToString ();
        // Shows the remaining deck changes next to the total from ladder_card_num.
        restCardTxt.text = string.Format (Manager.Language.GetString ("ArenaPanel.restCardTxt"), Data.ladder.cardRest, ladder_card_num.value);

        showUseTime ();
    }

    /// <summary>
    /// Chooses one of three texts by comparing the current hour with cdHour and the deadline hour.
    /// It also triggers a refresh when cdHour changes.
    /// </summary>
    private void showUseTime()
    {
        if (cdArr == null) {
            setting_info info = (setting_info)Cache.SettingInfo ["ladder_card_flush_time"];
            string[] arr = StringUtil.Split (info.value, ",");
            cdArr = new int[arr.Length];
            for (int i = 0; i < arr.Length; i++) {
                int value = Convert.ToInt32 (arr [i]);
                if (value == 0) {
                    value = 24;
                }
                cdArr[i] = value;
            }
        }
        int time = Data.role.local_time; 
        cdHour = MathUtil.nearest (Convert.ToInt32(StringUtil.timehour (time)), cdArr);
        // If the hour has reached cdHour, state1 shows the deadline hour. If the hour is only past
        // the deadline, state2 applies. Otherwise state3 shows cdHour. For example, at hour 10
        // with cdHour 12 and deadline 20, state3 shows the time for 12 × 3600 s.
        if (Convert.ToInt32(StringUtil.timehour (time)) > Convert.ToInt32(ladder_card_deadline.value) || Convert.ToInt32(StringUtil.timehour (time)) >= cdHour) {
            if (Convert.ToInt32(StringUtil.timehour (time)) >= cdHour) {
                string showTime = StringUtil.timeFormat (Convert.ToInt32(ladder_card_deadline.value) * 3600, true, false);
                useTimeTxt.text = string.Format (Manager.Language.GetString ("ArenaPanel.useTimeTxt.state1"), showTime);
            } else {
                useTimeTxt.text = Manager.Language.GetString ("ArenaPanel.useTimeTxt.state2");
            }
        } else {
            string showTime = StringUtil.timeFormat (cdHour * 3600, true, false);
            useTimeTxt.text = string.Format (Manager.Language.GetString ("ArenaPanel.useTimeTxt.state3"), showTime);
        }
        // Because lastHour is updated after this check, the show call from the reply does not send
        // the request again.
        if (lastHour != cdHour && cdHour != 0) {
            Socket.Send (CMD.Ladder_getinfo);
        }
        lastHour = cdHour;
    }

    /// <summary>
    /// (弹出菜单) 显示选中的对象
    /// </summary>
    /// <param name="info">Info.</param>
    /// <param name="go">Go.</param>
    public void showSelect(LadderData.Member info, GameObject go) {
        // A null member comes from a player clicking their own slot and just closes the menu.
        if (info == null) {
            menu.SetActive(false);
            return;
        }
        // Clicking the same rank again while the menu is open closes it, so the slot works as a
        // toggle.
        if (menu.activeSelf && _sInfo != null && _sInfo.rank == info.rank) {
            menu.SetActive(false);
            return;
        }
        showMenu();
        _sInfo = info;
        // Making the menu a child of the slot at local origin makes it follow that slot.
        menu.transform.parent = go.transform;
        menu.transform.localPosition = Vector3.zero;
        // lookBtn is disabled when the member's pc field is 1.
        lookBtn.isEnabled = _sInfo.pc != 1;
    }

    /// <summary>
    /// (弹出菜单) 显示菜单
    /// </summary>
    private void showMenu() {
        menu.SetActive(true);
        // While main.gameGuide.isGuide is set, the scale tween is skipped and the menu is only
        // activated.
        if (!main.gameGuide.isGuide) {
            TweenScale twpos = MovieUtils.getComponent<TweenScale>(menu);
            twpos.ignoreTimeScale = false;
            twpos.duration = 0.1f;
            twpos.from = new Vector2(0, 0);
            twpos.delay = 0f;
            twpos.to = new Vector2(1, 1);
            twpos.ResetToBeginning();
            twpos.PlayForward();
           
            // Clearing onFinished drops callbacks added elsewhere, so finishing the scale-up runs
            // nothing extra.
            twpos.onFinished.Clear();
        }
    }

    /// <summary>
    /// Runs every second once show has started it. It updates the reward and challenge countdowns,
    /// sometimes makes a slot talk, and rechecks the deck hour.
    /// </summary>
    private void showCdText() {
        // 领奖倒计时
        if (Data.ladder.getCanReward()) {
            awardCdTxt.text = Manager.Language.GetString("BtnGetWelfare2");
        } else {
            // The reward moment is local midnight plus ladder_balance_time hours. With a value of
            // 21 that is 21:00 of the same day, so before then a countdown is shown.
            DateTime reward_time = StringUtil.ConvertIntDateTime(StringUtil.Zerotime(Data.role.local_time) + Convert.ToInt32(ladder_balance_time.value) * 3600);
            DateTime end_time = StringUtil.ConvertIntDateTime(Data.role.local_time);
            if (end_time < reward_time) {
                string diff = StringUtil.DateDiff(reward_time, StringUtil.ConvertIntDateTime(Data.role.local_time));
                awardCdTxt.text = string.Format(Manager.Language.GetString("ArenaPanel.awardCdTxt.state1"), diff);
            } else {
                // After the balance time, reward 0 means it is still claimable and 1 means it was
                // taken, as set by onRewardBack.
                if (Data.ladder.reward == 0) {
                    awardCdTxt.text = Manager.Language.GetString("BtnGetWelfare2");
                } else {
                    awardCdTxt.text = Manager.Language.GetString("BtnGetWelfare3");
                }
            }
        }
        // 挑战倒计时
        int cd = Data.ladder.cd - Data.role.local_time;
        // cd is an absolute timestamp. 0 or a past value hides the label.
        if (Data.ladder.cd != 0 && cd > 0) {
            cdTxt.gameObject.SetActive(true);
            // The time turns red when the remaining cooldown exceeds ladder_max_cdtime. For
            // example, a maximum of 600 with 700 s left shows red.
            bool isMax = cd > Convert.ToInt32(ladder_max_cdtime.value);
            string color = !isMax ? "ffffff" : "ff0000"; 
            cdTxt.text = string.Format(Manager.Language.GetString("ArenaPanel.cdTxt") ,color, StringUtil.timeFormat(cd, false, false));
        } else {
            cdTxt.gameObject.SetActive(false);
        }
        // This tests the timestamp itself, so it fires on ticks where local_time is a multiple of
        // 9.
        if (Data.role.local_time % 9 == 0)
        {
            showTalkMsg();
        }
        // Calling this every tick is what detects the hour change in showUseTime.
        showUseTime();
    }

    /// <summary>
    /// 随机显示一个竞技场玩家说话
    /// </summary>
    private void showTalkMsg()
    {
        // The integer overload of Random.Range excludes its maximum, so with 16 slots the key is
        // from 1 to 15.
        int num = UnityEngine.Random.Range(1, showList.Count);
        ArenaPlayerItem item = (ArenaPlayerItem)showList[num];
        item.showTalk();
    }
}
/// <summary>
/// One podium slot. ArenaPanel.show sets panel before calling show, and clicks are passed back to
/// the panel's showSelect.
/// </summary>
public class ArenaPlayerItem : BaseMonoBehaviour {
    public ArenaPanel panel;
    public BaseAvatar Avatar;
    public UILabel heroNameTxt;
    public UILabel cpiTxt;
    public UILabel heartTxt;
    public UILabel deadTxt;
    /// <summary>
    /// 排名数字
    /// </summary>
    public UILabel rankTxt;
    /// <summary>
    /// 玩家说话语气
    /// </summary>
    public UILabel talkTxt;
    /// <summary>
    /// 排名图片标志
    /// </summary>
    public UISprite rankSign;
    public UISprite floorSign;
    public LadderData.Member info;
    /// <summary>
    /// 自己标签
    /// </summary>
    public GameObject selfSign;
    /// <summary>
    /// Default talk lines, shared by every slot and loaded from personal_sign the first time any
    /// slot talks without its own sign.
    /// </summary>
    private static setting_info personal_sign;
    private static string[] personArr;
    public void Awake () {
        UIEventListener.Get(gameObject).onClick = onClick;
        // Starting sprite until show chooses between "floor" and "StoneTable2" by rank.
        floorSign.spriteName = "StoneTable2";
    }
	private void onClick(GameObject go) {
        // A click on the player's own slot shows a tip and closes the menu instead of selecting.
        if (selfSign.gameObject.activeSelf) {
            Tip.show(Manager.Language.GetString("ArenaPlayerItem.tip"), 20);
            panel.showSelect(null, go);
			return;
		}
        if (panel) {
             panel.showSelect(info, go);
        }
    }
    public void show(LadderData.Member hinfo) {
        
        info = hinfo;
        if (!string.IsNullOrEmpty (hinfo.uname)) {
           
            // With a uname set, that uname wrapped in stars is put in front of the name. For
            // example, uname "AB" and name "Kai" give "☆AB☆Kai" before getHeroName applies the
            // quality.
            heroNameTxt.text = HeroConstants.getHeroName("☆"+hinfo.uname+"☆"+info.name, info.quality);
        } else {
            heroNameTxt.text = HeroConstants.getHeroName(info.name, info.quality);
        }

        Avatar.gameObject.SetActive(true);
        Avatar.show(hinfo.mod);
        cpiTxt.gameObject.SetActive(true);
        cpiTxt.text = "" + hinfo.cpi;
        heartTxt.text = info.good + "";
        deadTxt.text = info.bad + "";
        // The good and bad counts are only shown when they are above zero.
        heartTxt.gameObject.SetActive (info.good > 0);
        deadTxt.gameObject.SetActive (info.bad > 0);
        // Ranks 1 to 8 stand on "floor" and ranks 9 to 16 on "StoneTable2".
        floorSign.spriteName = info.rank <= 8 ? "floor" : "StoneTable2";
        // Ranks 1 and 2 use the "rank1" and "rank2" images. When GlobalTools.isBanshu is set, the
        // number text shows instead. Other ranks always show the text.
        if (hinfo.rank <= 2) {
            rankSign.spriteName = "rank" + info.rank;
            rankTxt.text = info.rank + "";
            rankSign.gameObject.SetActive(GlobalTools.isBanshu == false); //* 半书不显示图片排名
            rankTxt.gameObject.SetActive (GlobalTools.isBanshu);
        } else {
            rankTxt.text = info.rank + "";
            rankTxt.gameObject.SetActive (true);
            rankSign.gameObject.SetActive (false);
        }
 
        // Marks the slot of the logged-in role. onClick checks this marker to block selecting
        // oneself.
        selfSign.SetActive(hinfo.id == Data.role.uid);

    }

    /// <summary>
    /// 展示选中状态
    /// </summary>
    /// <param name="member">Member.</param>
    public void showSelect(LadderData.Member member) {
        
    }

    /// <summary>
    /// 显示玩家自言自语
    /// </summary>
    public void showTalk() {

        //设置默认内容
        if (info == null) { return; }
        // The member's own sign is used when present. Otherwise a random entry is taken from the
        // comma-separated personal_sign list.
        string showContent = info.sign;
        if (string.IsNullOrEmpty(showContent)) {
            if (personal_sign == null)
            {  // 缓存话语信息
                personal_sign = (setting_info)Cache.SettingInfo["personal_sign"];  
                personArr = StringUtil.Split(personal_sign.value, ",");
            }
            showContent = personArr[UnityEngine.Random.Range(0, personArr.Length)];
        }
        talkTxt.text = showContent;
        talkTxt.gameObject.gameObject.SetActive(true);
        // Fades the bubble in over 0.35 s. The one-shot finish handler then reuses the same tween
        // to fade out after a 3 s delay, and it is removed once it has run, so the fade-out's own
        // finish does not restart the cycle.
        TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(talkTxt.gameObject);
        ta.duration = 0.35f;
        ta.from = 0f;
        ta.delay = 0f;
        ta.to = 1f;
        ta.ResetToBeginning();
        ta.PlayForward();
        // Clearing first keeps an earlier, unfired fade-out handler from piling up when the slot
        // talks again quickly.
        ta.onFinished.Clear();
        EventDelegate.Add(ta.onFinished, delegate {
            ta.duration = 0.35f;
            ta.from = 1f;
            ta.delay = 3f;
            ta.to = 0f;
            ta.ResetToBeginning();
            ta.PlayForward();
        }, true);
    }
}
