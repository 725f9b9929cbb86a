/*
 * Runs the home screen. It fills the role name, level and head icon, shows the next level gift and
 * at most one activity bubble, and sends every menu button to a main show method. Awake stores
 * this instance in main.indexPanel and binds all buttons to onClick, which compares the clicked
 * object with each field in turn. While enabled, it listens for catch-up, wonder and sign-in
 * replies; the sign-in button only sends a request, and the screen opens when the reply arrives.
 * Screens can also be opened by name.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 主界面: 角色的名字与等级
/// </summary>
public class IndexPanel : BaseMonoBehaviour {
    /// <summary>
    /// 主界面的活动气泡提示
    /// </summary>
    public class tipInfo {
        /// <summary>
        /// Kept for each activity id in tipList as long as this panel lives; showTip skips an
        /// activity while this is true.
        /// </summary>
        public bool isClickClose;
    }

    /// <summary>
    /// 配置里的菜单名(guide_menu), 即界面名
    /// </summary>
    public enum Menu {
        /// <summary>
        /// Entries with an underscore name a page inside a panel; showPanelByMenu and
        /// checkLevelOpen use only the text before the first underscore.
        /// </summary>
        ChatPanel,
        SettingPanel,
        CallPanel,
        knightMarriagePanel,
        MerchantPanel,
        MealPanel,
        TargetPanel,
        FirstDayPanel,
        VipPanel,
        InputKeyPanel,
        VersionPanel,
        FortuneCatPanel,
        SharePanel,
        MazePanel2,
        MazePanel3,
        HerosPanel_Formation,
        HerosPanel_ExpPanel,
        HerosPanel_StonePanel,
        HerosPanel_EvolutionPanel,
        HerosPanel_GemPanel
    }

    public UILabel nameTxt;
    public UILabel levelTxt;
    public TipSign redPacketTipSign;

    /// <summary>
    /// 金币、钻石、门票与时间
    /// </summary>
    public CommonResPanel resPanel;
    /// <summary>
    /// A UIButton, unlike the other buttons, so the listener and onClick use its gameObject.
    /// </summary>
    public UIButton chatBtn;
    public TipSign chatTipSign;
    public GameObject bagBtn;
    public GameObject emailBtn;
    public GameObject friendBtn;
    public GameObject friendFightBtn;
    public GameObject shareBtn;
    public GameObject equipBtn;
    public GameObject magicBtn;
    public GameObject callBtn;
    public GameObject arenaBtn;
    public GameObject ladderBtn;
    public GameObject knightBtn;
    public GameObject worldWarBtn;
    public GameObject worldWarArmyBtn;
    public GameObject worldWarMarchBtn;
    public GameObject worldWarDiplomacyBtn;
    public GameObject worldWarMarriageBtn;
    public GameObject worldWarRankBtn;
    public GameObject worldWarTroopBtn;
    public GameObject worldWarAttackBtn;
    public GameObject worldWarRecallBtn;
    public GameObject worldWarSpyBtn;
    public GameObject worldWarCollectresBtn;
    public GameObject worldWarDeclarationBtn;
    public GameObject worldWarAppointmentBtn;
    public GameObject worldWarMilitaryBtn;
    public GameObject worldWarDetailsBtn;
    public GameObject worldWarGenBtn;
    public GameObject worldWarDetdefendBtn;
    public GameObject worldWarDetdselfBtn;
    public GameObject worldWarDetenemyBtn;
    public GameObject worldWarDetprivateBtn;
    public GameObject worldWarDetresourcesBtn;
    public GameObject worldWarUpBtn;
    public GameObject worldWarWriteBtn;
    public GameObject fightBtn;
    public GameObject leagueBtn;
    public GameObject leagueMemberBtn;
    public GameObject leagueMessageBtn;
    public GameObject leagueLandAwardBtn;
    public GameObject cityBtn;
    public GameObject knightApplyBtn;
    public GameObject knightWarBtn;
    public GameObject heroBtn;
    public GameObject heroStoryBtn;
    public GameObject heroShareBtn;
    public GameObject equipExchangeBtn;
    public GameObject equipComposeBtn;
    public GameObject mergyStoneBtn;
    public GameObject profileBtn;
    public GameObject settingBtn;
    public GameObject worldBtn;
    public GameObject activityBtn;
    public GameObject sevenDaysBtn;
    public GameObject redpacketBtn;
    public GameObject timedGiftBtn;
    public GameObject updateWelfareBtn;
    public GameObject questionnaireBtn;
    public GameObject heroLimitBtn;
    public GameObject guideBtn;
    public GameObject signInBtn;
    public GameObject dailyBtn;
    public GameObject collectBtn;
    public GameObject mazeBtn;
    public GameObject mysteryBtn;
    public GameObject balanceBtn;
    public GameObject festivalBtn;
    public GameObject goldBtn;
    public GameObject actFourBtn;
    public GameObject luckCardBtn;
    public GameObject anniversaryBtn;
    public GameObject cardCollectBtn;
    public GameObject questBtn;
    public GameObject rechargeReturnBtn;
    public GameObject challegeBtn;

    /// <summary>
    /// 挑战菜单(好友、竞技场、首领、联盟), 点击挑战按钮打开或收起
    /// </summary>
    public ChallegePanel challegePanel;

    /// <summary>
    /// 活动入口(按活动排在一个格子里)
    /// </summary>
    public UIGrid giftGrid;
    public GameObject giftBtn1;
    public GameObject giftBtn6;
    public GameObject giftBtn7;
    public GameObject giftBtn10;
    public GameObject giftBtn11;
    public GameObject giftBtn12;
    public GameObject giftBtn13;
    public GameObject giftBtn14;

    /// <summary>
    /// 下一个等级礼包, 点击查看(升级时领取)
    /// </summary>
    public LevelGift1 levelGift;

    /// <summary>
    /// 活动列表打开着
    /// </summary>
    public bool isInActivity;

    /// <summary>
    /// 角色头像, 点击更换
    /// </summary>
    public UISprite headIcon;

    /// <summary>
    /// 活动气泡: 每个活动一条, 点过关闭或前往后本次登录不再显示
    /// </summary>
    public IndexTipPanel tipPanel;
    /// <summary>
    /// Bubble state by act_bubble_up id. An entry is created on first use in showTip and kept
    /// across show calls, so a closed bubble stays closed while this panel exists.
    /// </summary>
    private readonly Hashtable tipList = new Hashtable();

    /// <summary>
    /// 气泡提示正在收起
    /// </summary>
    public bool inHideMovie;

    /// <summary>
    /// Publishes this instance on main.indexPanel first, then hides the bubble panel until showTip
    /// picks a bubble.
    /// </summary>
    void Awake() {
        main.indexPanel = this;
        tipPanel.gameObject.SetActive(false);
        UIEventListener.Get(chatBtn.gameObject).onClick = onClick;
        UIEventListener.Get(bagBtn).onClick = onClick;
        UIEventListener.Get(emailBtn).onClick = onClick;
        UIEventListener.Get(friendBtn).onClick = onClick;
        UIEventListener.Get(friendFightBtn).onClick = onClick;
        UIEventListener.Get(shareBtn).onClick = onClick;
        UIEventListener.Get(equipBtn).onClick = onClick;
        UIEventListener.Get(magicBtn).onClick = onClick;
        UIEventListener.Get(callBtn).onClick = onClick;
        UIEventListener.Get(arenaBtn).onClick = onClick;
        UIEventListener.Get(ladderBtn).onClick = onClick;
        UIEventListener.Get(knightBtn).onClick = onClick;
        UIEventListener.Get(worldWarBtn).onClick = onClick;
        UIEventListener.Get(worldWarArmyBtn).onClick = onClick;
        UIEventListener.Get(worldWarMarchBtn).onClick = onClick;
        UIEventListener.Get(worldWarDiplomacyBtn).onClick = onClick;
        UIEventListener.Get(worldWarMarriageBtn).onClick = onClick;
        UIEventListener.Get(worldWarRankBtn).onClick = onClick;
        UIEventListener.Get(worldWarTroopBtn).onClick = onClick;
        UIEventListener.Get(worldWarAttackBtn).onClick = onClick;
        UIEventListener.Get(worldWarRecallBtn).onClick = onClick;
        UIEventListener.Get(worldWarSpyBtn).onClick = onClick;
        UIEventListener.Get(worldWarCollectresBtn).onClick = onClick;
        UIEventListener.Get(worldWarDeclarationBtn).onClick = onClick;
        UIEventListener.Get(worldWarAppointmentBtn).onClick = onClick;
        UIEventListener.Get(worldWarMilitaryBtn).onClick = onClick;
        UIEventListener.Get(worldWarDetailsBtn).onClick = onClick;
        UIEventListener.Get(worldWarGenBtn).onClick = onClick;
        UIEventListener.Get(worldWarDetdefendBtn).onClick = onClick;
        UIEventListener.Get(worldWarDetdselfBtn).onClick = onClick;
        UIEventListener.Get(worldWarDetenemyBtn).onClick = onClick;
        UIEventListener.Get(worldWarDetprivateBtn).onClick = onClick;
        UIEventListener.Get(worldWarDetresourcesBtn).onClick = onClick;
        UIEventListener.Get(worldWarUpBtn).onClick = onClick;
        UIEventListener.Get(worldWarWriteBtn).onClick = onClick;
        UIEventListener.Get(fightBtn).onClick = onClick;
        UIEventListener.Get(leagueBtn).onClick = onClick;
        UIEventListener.Get(leagueMemberBtn).onClick = onClick;
        UIEventListener.Get(leagueMessageBtn).onClick = onClick;
        UIEventListener.Get(leagueLandAwardBtn).onClick = onClick;
        UIEventListener.Get(cityBtn).onClick = onClick;
        UIEventListener.Get(knightApplyBtn).onClick = onClick;
        UIEventListener.Get(knightWarBtn).onClick = onClick;
        UIEventListener.Get(heroBtn).onClick = onClick;
        UIEventListener.Get(heroStoryBtn).onClick = onClick;
        UIEventListener.Get(heroShareBtn).onClick = onClick;
        UIEventListener.Get(equipExchangeBtn).onClick = onClick;
        UIEventListener.Get(equipComposeBtn).onClick = onClick;
        UIEventListener.Get(mergyStoneBtn).onClick = onClick;
        UIEventListener.Get(profileBtn).onClick = onClick;
        UIEventListener.Get(settingBtn).onClick = onClick;
        UIEventListener.Get(worldBtn).onClick = onClick;
        UIEventListener.Get(activityBtn).onClick = onClick;
        UIEventListener.Get(sevenDaysBtn).onClick = onClick;
        UIEventListener.Get(redpacketBtn).onClick = onClick;
        UIEventListener.Get(timedGiftBtn).onClick = onClick;
        UIEventListener.Get(updateWelfareBtn).onClick = onClick;
        UIEventListener.Get(questionnaireBtn).onClick = onClick;
        UIEventListener.Get(heroLimitBtn).onClick = onClick;
        UIEventListener.Get(guideBtn).onClick = onClick;
        UIEventListener.Get(giftBtn1).onClick = onClick;
        UIEventListener.Get(giftBtn6).onClick = onClick;
        UIEventListener.Get(giftBtn7).onClick = onClick;
        UIEventListener.Get(giftBtn10).onClick = onClick;
        UIEventListener.Get(giftBtn11).onClick = onClick;
        UIEventListener.Get(giftBtn12).onClick = onClick;
        UIEventListener.Get(giftBtn13).onClick = onClick;
        UIEventListener.Get(giftBtn14).onClick = onClick;
        // The catch-up entry stays hidden until onActCatchupInfo shows it and repositions the
        // grid.
        giftBtn10.SetActive(false);
        UIEventListener.Get(festivalBtn).onClick = onClick;
        UIEventListener.Get(goldBtn).onClick = onClick;
        UIEventListener.Get(actFourBtn).onClick = onClick;
        UIEventListener.Get(luckCardBtn).onClick = onClick;
        UIEventListener.Get(anniversaryBtn).onClick = onClick;
        UIEventListener.Get(cardCollectBtn).onClick = onClick;
        UIEventListener.Get(signInBtn).onClick = onClick;
        UIEventListener.Get(dailyBtn).onClick = onClick;
        UIEventListener.Get(collectBtn).onClick = onClick;
        UIEventListener.Get(mazeBtn).onClick = onClick;
        UIEventListener.Get(mysteryBtn).onClick = onClick;
        UIEventListener.Get(balanceBtn).onClick = onClick;
        UIEventListener.Get(questBtn).onClick = onClick;
        UIEventListener.Get(rechargeReturnBtn).onClick = onClick;
        UIEventListener.Get(challegeBtn).onClick = onClick;
        UIEventListener.Get(headIcon.gameObject).onClick = onClick;
        main.gameGuide.bind(bagBtn, 2);
    }

    /// <summary>
    /// 签到信息到了才打开签到
    /// </summary>
    void onSignInfo(LitJson.JsonData msg) {
        // initData and then init run before main.showSignIn, so the sign-in screen opens on the
        // data from this reply.
        Data.signIn.initData(msg["data"]);
        Data.signIn.init();
        main.showSignIn();
    }

    void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Dispatch compares object identity down a fixed chain and the first match wins. A button
        // missing from the chain only plays the click sound.
        if (go == chatBtn.gameObject) {
            main.showChatPanel();
        } else if (go == bagBtn) {
            main.showBagPanel();
        } else if (go == emailBtn) {
            main.showEmailPanel();
        } else if (go == friendBtn) {
            main.showFirendPanel();
        } else if (go == friendFightBtn) {
            main.showFriendFightPanel();
        } else if (go == shareBtn) {
            main.showSharePanel();
        } else if (go == equipBtn) {
            main.showEquipPanel();
        } else if (go == magicBtn) {
            main.showMagicAndProfilePanel();
        } else if (go == callBtn) {
            main.showCallPanel();
        } else if (go == arenaBtn) {
            main.showArena2Panel();
        } else if (go == ladderBtn) {
            main.showArenaPanel();
        } else if (go == knightBtn) {
            main.showKnightPanel();
        } else if (go == worldWarBtn) {
            main.showWorldWarPanel();
        } else if (go == worldWarArmyBtn) {
            main.showWorldWarArmyPanel();
        } else if (go == worldWarMarchBtn) {
            main.showWorldWarMarchPanel();
        } else if (go == worldWarDiplomacyBtn) {
            main.showWorldWarDiplomacyPanel();
        } else if (go == worldWarMarriageBtn) {
            main.showWorldWarMarriagePanel();
        } else if (go == worldWarRankBtn) {
            main.showWorldWarRankPanel();
        } else if (go == worldWarTroopBtn) {
            main.showWorldWarTroopPanel();
        } else if (go == worldWarAttackBtn) {
            main.showWorldWarAttackPanel();
        } else if (go == worldWarRecallBtn) {
            main.showWorldWarRecallPanel();
        } else if (go == worldWarSpyBtn) {
            main.showWorldWarSpyPanel();
        } else if (go == worldWarCollectresBtn) {
            main.showWorldWarCollectresPanel();
        } else if (go == worldWarDeclarationBtn) {
            main.showWorldWarDeclarationPanel();
        } else if (go == worldWarAppointmentBtn) {
            main.showWorldWarAppointmentPanel();
        } else if (go == worldWarMilitaryBtn) {
            main.showWorldWarMilitaryPanel();
        } else if (go == worldWarDetailsBtn) {
            main.showWorldWarDetailsPanel();
        } else if (go == worldWarGenBtn) {
            main.showWorldWarGenPanel();
        } else if (go == worldWarDetdefendBtn) {
            main.showWorldWarDetdefendPanel();
        } else if (go == worldWarDetdselfBtn) {
            main.showWorldWarDetdselfPanel();
        } else if (go == worldWarDetenemyBtn) {
            main.showWorldWarDetenemyPanel();
        } else if (go == worldWarDetprivateBtn) {
            main.showWorldWarDetprivatePanel();
        } else if (go == worldWarDetresourcesBtn) {
            main.showWorldWarDetresourcesPanel();
        } else if (go == worldWarUpBtn) {
            main.showWorldWarUpPanel();
        } else if (go == worldWarWriteBtn) {
            main.showWorldWarWritePanel();
        } else if (go == fightBtn) {
            main.showFightPanel();
        } else if (go == leagueBtn) {
            // With league_id 0 the league selection screen opens; any other value opens the league
            // panel with argument 0.
            if (Data.role.league_id == 0) {
                main.showLeagueSelectPanel();
            } else {
                main.showLeaguePanel(0);
            }
        } else if (go == leagueMemberBtn) {
            main.showLeagueMemberPanel();
        } else if (go == leagueMessageBtn) {
            main.showLeagueMessagePanel();
        } else if (go == leagueLandAwardBtn) {
            main.showLeagueWarLandAwardPanel();
        } else if (go == cityBtn) {
            main.showCityPanel();
        } else if (go == knightApplyBtn) {
            main.showKnightApplyPanel();
        } else if (go == knightWarBtn) {
            main.showKnightWarPanel();
        } else if (go == heroBtn) {
            main.showHerosPanel(0);
        } else if (go == heroStoryBtn) {
            main.showHeroStoryPanel();
        } else if (go == heroShareBtn) {
            main.showHeroSharePanel();
        } else if (go == equipExchangeBtn) {
            main.showEquipExchangePanel();
        } else if (go == equipComposeBtn) {
            main.showNewEquipMergePanel();
        } else if (go == mergyStoneBtn) {
            main.showMergyStonePanel();
        } else if (go == profileBtn) {
            main.showProfilePanel();
        } else if (go == settingBtn) {
            main.showSettingPanel();
        } else if (go == worldBtn) {
            main.showWorldPanel();
        } else if (go == activityBtn) {
            main.showActivityPanel(false);
        } else if (go == sevenDaysBtn) {
            main.showSevenDaysPanel();
        } else if (go == redpacketBtn) {
            main.showActRedpacketPanel();
        } else if (go == timedGiftBtn) {
            main.showActTimedgfitPanel();
        } else if (go == updateWelfareBtn) {
            main.showUpdateWelfarePanel();
        } else if (go == questionnaireBtn) {
            main.showQuestionnairePanel();
        } else if (go == heroLimitBtn) {
            main.showActHeroLimitPanel();
        } else if (go == guideBtn) {
            main.showAdventureGuidePanel();
        } else if (go == giftBtn1) {
            main.showColorDiamond();
        } else if (go == giftBtn6) {
            main.showLimitwelfare();
        } else if (go == giftBtn7) {
            main.showFirstwelfare();
        } else if (go == giftBtn10) {
            main.showQuickRisePanel();
        } else if (go == giftBtn11) {
            main.showMagicGirlPanel();
        } else if (go == giftBtn12) {
            main.showActForeverPanel();
        } else if (go == giftBtn13) {
            main.showActSpecialPanel();
        } else if (go == giftBtn14) {
            main.showActGoldheroPanel();
        } else if (go == signInBtn) {
            // Sign-in only sends Sign_getinfo. The screen opens from onSignInfo when the reply
            // comes, and only while this panel is enabled and listening.
            Socket.Send(CMD.Sign_getinfo);
        } else if (go == dailyBtn) {
            main.showDailyPanel();
        } else if (go == collectBtn) {
            main.showCollectPanel();
        } else if (go == mazeBtn) {
            main.showMazePanel();
        } else if (go == mysteryBtn) {
            main.showMysteryPanel(0);
        } else if (go == balanceBtn) {
            main.showBanlance();
        } else if (go == festivalBtn) {
            main.showActFestivalPanel();
        } else if (go == goldBtn) {
            main.showActGoldPanel();
        } else if (go == actFourBtn) {
            main.showActFourPanel(3);
        } else if (go == luckCardBtn) {
            main.showLuckCardPanel();
        } else if (go == anniversaryBtn) {
            main.showAnniversaryPanel();
        } else if (go == cardCollectBtn) {
            main.showCardCollectPanel();
        } else if (go == questBtn) {
            main.showQuestAndHeroPanel();
        } else if (go == rechargeReturnBtn) {
            main.showRechargeReturn();
        } else if (go == challegeBtn) {
            // The challenge menu opens or folds in place instead of opening a new screen.
            challegePanel.showOrHide();
        } else if (go == headIcon.gameObject) {
            main.showHeadPicturePanel();
        }
    }

    /// <summary>
    /// 给一个动态生成的按钮注册点击
    /// </summary>
    public static void RegistUIButton(GameObject go, UIEventListener.VoidDelegate onClick) {
        // The delegate is assigned, not added, so it replaces any onClick already set on go.
        UIEventListener.Get(go).onClick = onClick;
    }

    void OnEnable() {
        // These callbacks live only while the panel is enabled; replies that arrive while it is
        // disabled are not handled here.
        Socket.addCallBack(CMD.ActCatchup_info, onActCatchupInfo);
        Socket.addCallBack(CMD.ActSplendid_getinfo, onWonderInfo);
        Socket.addCallBack(CMD.Sign_getinfo, onSignInfo);
    }

    void OnDisable() {
        Socket.removeCallBack(CMD.ActCatchup_info, onActCatchupInfo);
        Socket.removeCallBack(CMD.ActSplendid_getinfo, onWonderInfo);
        Socket.removeCallBack(CMD.Sign_getinfo, onSignInfo);
    }

    /// <summary>
    /// 精彩活动列表: 活动列表按它加页签
    /// </summary>
    void onWonderInfo(LitJson.JsonData msg) {
        // Only stores the list in Data.activity; nothing on this panel changes.
        Data.activity.initWonder(msg["data"]);
    }

    /// <summary>
    /// 追赶活动开放: 显示它的入口
    /// </summary>
    public void onActCatchupInfo(LitJson.JsonData msg) {
        // Stores the info, shows the catch-up entry and repositions giftGrid so the layout
        // includes the button it just showed.
        Data.activity.initActCatchupInfo(msg["data"]);
        giftBtn10.SetActive(true);
        giftGrid.Reposition();
    }

    /// <summary>
    /// 菜单(guide_menu)已到开放等级
    /// </summary>
    public bool checkLevelOpen(string menu) {
        // The config is looked up by the text before the first underscore, so HerosPanel_ExpPanel
        // uses HerosPanel and a name with no underscore is used whole. menu must not be null. When
        // the lookup yields null the result is false. Otherwise the role level must reach the
        // configured level: with a config level of 10, level 10 passes and level 9 fails.
        menus info = (menus)Cache.MenusList[menu.Split('_')[0]];
        return info != null && Data.role.level >= info.level;
    }

    public void show() {
        nameTxt.text = Data.role.role_name;
        // Level 12, for example, shows as Lv.12.
        levelTxt.text = "Lv." + Data.role.level;
        Res.showHeadIcon(headIcon, Data.role.mod, true);
        // The next gift's key is the number of gifts already in Data.levelGift.list plus one, so 3
        // entries look up key 4. With no config for that key the gift widget is hidden and nothing
        // else is filled.
        act_level_gift gift = (act_level_gift)Cache.ActLevelGiftList[Data.levelGift.list.Length + 1];
        levelGift.gameObject.SetActive(gift != null);
        if (gift != null) {
            levelGift.show(gift.reward);
            levelGift.levelTxt.text = "Lv." + gift.level;
        }
        showTip();
    }

    /// <summary>
    /// 显示一个到了等级、今天开放、还没关闭的活动气泡
    /// </summary>
    void showTip() {
        // Today's weekday from the role's local time, as text, to compare with the comma-separated
        // week field of each bubble config.
        string week = StringUtil.TimeWeek(Data.role.local_time).ToString();
        foreach (DictionaryEntry entry in Cache.ActBubbleUpList) {
            act_bubble_up info = (act_bubble_up)entry.Value;
            // The state object is made on first sight and stored back, so tipList gains an entry
            // for every config visited before a match, even ones not shown.
            tipInfo tip = (tipInfo)tipList[info.id] ?? new tipInfo();
            tipList[info.id] = tip;
            // A bubble qualifies when it is not closed, the role level reaches info.level, and
            // today is one of the listed days. For example, week "1,3,5" matches today 3 but not
            // today 4. The match is on exact text.
            if (!tip.isClickClose && Data.role.level >= info.level && System.Array.IndexOf(info.week.Split(','), week) >= 0) {
                tipPanel.show(tip, info);
                tipPanel.showMovie();
                // Stops at the first qualifying bubble, so at most one shows per call; which one
                // comes first depends on the enumeration order of Cache.ActBubbleUpList.
                return;
            }
        }
    }

    /// <summary>
    /// 按菜单名打开界面(菜单名如 HerosPanel_ExpPanel, 取第一段为界面名)
    /// </summary>
    public bool showPanelByMenu(string menu) {
        // A null or empty name opens nothing and returns false. Any other name is passed on and
        // returns true, without checking that such a screen exists.
        if (string.IsNullOrEmpty(menu)) {
            return false;
        }
        // Only the text before the first underscore is used, so HerosPanel_StonePanel opens
        // HerosPanel and the page part is dropped.
        main.showPanel(menu.Split('_')[0]);
        return true;
    }

    /// <summary>
    /// 世界战争目标的前往: 科技目标打开主城科技的第 sciencepanel 页, 其他打开名为 panelname 的界面
    /// </summary>
    public void showWow3PanelByName(string panelname, int sciencepanel) {
        // A non-zero page number wins and panelname is ignored; the name is used only when
        // sciencepanel is 0.
        if (sciencepanel != 0) {
            main.skip2Wow3SciencePanel(sciencepanel, 0);
        } else {
            main.showPanel(panelname);
        }
    }
}
