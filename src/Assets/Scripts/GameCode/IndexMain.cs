/*
 * Runs the main scene. It registers itself as GameSocket.main, requests the bag, heroes and
 * exploration on Start, and handles server pushes such as role changes, level gifts and finished
 * quests. Panels are prefabs loaded by name under parent and cached in a dictionary, so opening
 * one again reuses the live object; hidePanel destroys it and forgets it. showPanel also sends a
 * "show" message with an argument, while openPanel only activates the panel and lets it fetch its
 * own data. Queued prompts are shown one at a time, and only while neither the award panel nor the
 * level-up panel is open.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 主场景: 打开与关闭各个界面
/// </summary>
public class IndexMain : BaseMonoBehaviour {
    /// <summary>
    /// 战斗中(暂停处理网络消息)
    /// </summary>
    public bool inBattle;

    /// <summary>
    /// 界面的父节点
    /// </summary>
    public Transform parent;

    /// <summary>
    /// 点击屏幕的光效
    /// </summary>
    public GameObject tapLight;

    /// <summary>
    /// 网络状态与电量
    /// </summary>
    public UISprite netState;
    public UISprite powerLine;

    public GuideManager gameGuide;
    /// <summary>
    /// Its onMsg is registered directly as the chat handler in OnEnable, so this must be assigned
    /// in the scene.
    /// </summary>
    public ChatPanel chatPanel;
    public AwardGivePanel awardGivePanel;
    public LevelUpPanel levelUpPanel;

    /// <summary>
    /// 获得钻石的飞入效果
    /// </summary>
    public Diamond diamond;

    /// <summary>
    /// 顶部的资源栏
    public WorldWarPanel _worldWarPanel { get; private set; }
    /// <summary>
    /// Set by showHerosPanel. After hideHero the reference remains but compares equal to null,
    /// because Unity treats destroyed objects that way.
    /// </summary>
    public HerosPanel herosPanel { get; private set; }
    /// </summary>
    public GameObject TopPanel;
    /// <summary>
    /// Set by showKnightWarPanel and not cleared when that panel is hidden.
    /// </summary>
    public KnightWarPanel _knightWarPanel { get; private set; }

    /// <summary>
    /// 聊天按钮所在的面板(联盟战斗中下移)
    /// </summary>
    public GameObject chatBtnPanel;

    /// <summary>
    /// 冒险地图(主界面的背景): 关卡的探索与事件; 进入关卡前的战力提示
    /// </summary>
    public AdventrueMovie adventrue;

    /// <summary>
    /// 战力提升的提示
    /// </summary>
    public FightUp fightUp;
    public FightNotenoughPanel fightNotenoughPanel;

    /// <summary>
    /// 打开的联盟战界面
    /// </summary>
    public GameObject leagueWar { get; private set; }
    /// <summary>
    /// Set each time showEmailPanel runs.
    /// </summary>
    public EmailPanel emailPanel { get; private set; }
    /// <summary>
    /// Set when the quest list arrives. onQuestDone refreshes it only while it is not null, which
    /// includes after it has been destroyed.
    /// </summary>
    public QuestAndHeroPanel questAndHeroPanel { get; private set; }
    /// <summary>
    /// Set by showActivityPanel on every call.
    /// </summary>
    public ActivityPanel activityPanel { get; private set; }

    /// <summary>
    /// 主界面与当前打开的界面
    /// </summary>
    public IndexPanel indexPanel { get; set; }
    /// <summary>
    /// The panel most recently opened through openPanel. Hiding a panel does not reset it.
    /// </summary>
    public GameObject nowPanel { get; set; }

    /// <summary>
    /// 等级礼包是升级后的最后一个提示
    /// </summary>
    public bool isLevelGiftLast;

    /// <summary>
    /// 依次显示的提示(奖励、升级...)
    /// </summary>
    private readonly List<System.Action> showList = new List<System.Action>();

    /// <summary>
    /// Maps a panel name to its live instance. An entry can hold a destroyed object, which
    /// openPanel treats as absent and loads again.
    /// </summary>
    private readonly Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();

    void Awake() {
        // Other scripts reach this scene through GameSocket.main and BaseMonoBehaviour.main.
        // OnDestroy clears it only if it still points here.
        GameSocket.main = this;
        // The popups start hidden so that addShowList and canShowGuide see them as closed.
        chatPanel.gameObject.SetActive(false);
        awardGivePanel.gameObject.SetActive(false);
        levelUpPanel.gameObject.SetActive(false);
        fightUp.gameObject.SetActive(false);
    }

    void Start() {
        // OnEnable runs before Start, so the handlers for these three replies are already
        // registered when the requests go out.
        Socket.Send(CMD.RoleItem_list);
        Socket.Send(CMD.RoleHero_getHeros);
        Socket.Send(CMD.RoleExplore_getinfo);
        showIndexPanel();
        // Checks the guide for the current level under a "level:<n>" key, e.g. "level:5". onChange
        // repeats this whenever the level rises.
        gameGuide.checkShow("level:" + Data.role.level);
    }

    void OnEnable() {
        // Each handler added here is removed in OnDisable with the same delegate.
        Socket.addCallBack(CMD.Change, onChange);
        Socket.addCallBack(CMD.ActLevelGift_reward, onLevelGift);
        Socket.addCallBack(CMD.Chat_msg, chatPanel.onMsg);
        Socket.addCallBack(CMD.RoleItem_list, onItemList);
        Socket.addCallBack(CMD.RoleHero_getHeros, onHeroList);
        Socket.addCallBack(CMD.RoleExplore_getinfo, onExploreInfo);
        Socket.addCallBack(CMD.Quest_done, onQuestDone);
    }

    void OnDisable() {
        Socket.removeCallBack(CMD.Change, onChange);
        Socket.removeCallBack(CMD.ActLevelGift_reward, onLevelGift);
        Socket.removeCallBack(CMD.Chat_msg, chatPanel.onMsg);
        Socket.removeCallBack(CMD.RoleItem_list, onItemList);
        Socket.removeCallBack(CMD.RoleHero_getHeros, onHeroList);
        Socket.removeCallBack(CMD.RoleExplore_getinfo, onExploreInfo);
        Socket.removeCallBack(CMD.Quest_done, onQuestDone);
    }

    /// <summary>
    /// 进入主场景时取背包: 装备、英雄等界面按背包里的物品显示
    /// </summary>
    void onItemList(JsonData msg) {
        Data.bag.initData(msg["data"]);
    }

    /// <summary>
    /// 进入主场景时取英雄: 英雄、阵容、装备等界面按它显示, 冒险地图上走着出战的英雄
    /// </summary>
    void onHeroList(JsonData msg) {
        Data.hero.initData(msg["data"]);
        // init runs only after initData has stored the reply.
        Data.hero.init();
        // Heroes are placed on the adventure map only when a fight list exists.
        if (Data.hero.fightList != null) {
            adventrue.initHeroList();
        }
    }

    /// <summary>
    /// 进入主场景时取冒险的当前关卡: 冒险地图显示它, 世界地图按它列出区域
    /// </summary>
    void onExploreInfo(JsonData msg) {
        Data.adventure.changeCurrent(msg["data"]);
        adventrue.show();
    }

    /// <summary>
    /// 任务: 取到后打开任务界面, 任务板列出它们
    /// </summary>
    void onQuestList(JsonData msg) {
        // Removed on the first reply. Only a request made by showQuestAndHeroPanel opens the quest
        // panel; later Quest_getinfo replies do not reach this handler.
        Socket.removeCallBack(CMD.Quest_getinfo, onQuestList);
        Data.quest.initData(msg["data"]);
        Data.quest.init();
        // Opens the panel with 0 as the argument to its show.
        questAndHeroPanel = showPanel("QuestAndHeroPanel", 0).GetComponent<QuestAndHeroPanel>();
    }

    /// <summary>
    /// 任务奖励已领取: 换成下一个任务, 刷新打开的任务列表
    /// </summary>
    void onQuestDone(JsonData msg) {
        Data.quest.updateQuest(msg["data"]);
        // The panel is refreshed only while it exists. The updated quest data is stored either
        // way.
        if (questAndHeroPanel != null) {
            questAndHeroPanel.quest.GetComponent<QuestPanel>().show();
        }
    }

    /// <summary>
    /// 等级礼包已领取: 记下, 关闭礼包界面, 显示获得的奖励
    /// </summary>
    void onLevelGift(JsonData msg) {
        // Finds the claimed gift by count: with 2 gifts already claimed, the cache entry keyed 3
        // is the one just received, and its id is added to the claimed list.
        act_level_gift info = (act_level_gift)Cache.ActLevelGiftList[Data.levelGift.list.Length + 1];
        List<JsonData> list = new List<JsonData>(Data.levelGift.list);
        list.Add(info.id);
        Data.levelGift.list = list.ToArray();
        // The gift panel is closed before the award panel shows the reward.
        hideGiftAward1();
        awardGivePanel.show(info.reward);
    }

    /// <summary>
    /// 服务器推送的数据变化: 更新角色(战力提升时提示), 升级时显示升级界面与等级引导
    /// </summary>
    void onChange(JsonData msg) {
        // Treats "change" as a set of named sections. Each section present is applied on its own,
        // in the order role, bag, hero, hero_del.
        IDictionary change = msg["change"];
        if (change.Contains("role")) {
            // Level and cpi are saved before the update so the difference can be shown. For
            // example, 1200 rising to 1350 calls fightUp.show(1350, 150).
            int level = Data.role.level;
            int cpi = Data.role.cpi;
            Data.role.initData(msg["change"]["role"]);
            // Called on every role change, and a zero or negative difference is passed through
            // unchanged.
            fightUp.show(Data.role.cpi, Data.role.cpi - cpi);
            // The level-up panel and the level guide appear only when the level rose.
            if (Data.role.level > level) {
                levelUpPanel.show(true);
                gameGuide.checkShow("level:" + Data.role.level);
            }
            // The index panel is redrawn after any role change, if it exists.
            if (indexPanel != null) {
                indexPanel.show();
            }
        }
        if (change.Contains("bag")) {
            Data.bag.initData(msg["change"]["bag"]);
        }
        if (change.Contains("hero")) {
            Data.hero.heroUpdate(msg["change"]["hero"]);
        }
        if (change.Contains("hero_del")) {
            Data.hero.heroDelete(msg["change"]["hero_del"]);
        }
    }

    public void addShowList(System.Action show) {
        showList.Add(show);
        // Shows the prompt at once only when neither the award panel nor the level-up panel is
        // active. Otherwise it waits until checkShowList is called.
        if (!awardGivePanel.gameObject.activeSelf && !levelUpPanel.gameObject.activeSelf) {
            checkShowList();
        }
    }

    /// <summary>
    /// 显示下一个提示
    /// </summary>
    public void checkShowList() {
        // Shows one queued entry per call, first in first out. Each prompt that finishes has to
        // call this again to continue the queue.
        if (showList.Count > 0) {
            System.Action show = showList[0];
            showList.RemoveAt(0);
            show();
        }
    }

    /// <summary>
    /// 引导只在没有奖励、升级提示时显示
    /// </summary>
    public bool canShowGuide() {
        // A guide is blocked during battle and while either the award panel or the level-up panel
        // is showing.
        return !inBattle && !awardGivePanel.gameObject.activeSelf && !levelUpPanel.gameObject.activeSelf;
    }

    void OnDestroy() {
        // Clears the shared reference only if a newer main has not already replaced it.
        if (GameSocket.main == this) {
            GameSocket.main = null;
        }
    }

    /// <summary>
    /// 打开界面: 加载预设(已打开则复用), 调用它的 show
    /// </summary>
    public GameObject showPanel(string name, object arg = null) {
        GameObject go = openPanel(name);
        // DontRequireReceiver lets a panel with no show method open without an error. The argument
        // is sent even when it is null.
        go.SendMessage("show", arg, SendMessageOptions.DontRequireReceiver);
        return go;
    }

    /// <summary>
    /// 打开界面: 加载预设(已打开则复用)并激活, 界面在 OnEnable 里自己请求数据
    /// </summary>
    public GameObject openPanel(string name) {
        GameObject go;
        // A destroyed instance left in the dictionary compares equal to null, so it is loaded
        // again instead of reused.
        if (!panels.TryGetValue(name, out go) || go == null) {
            // Loads the prefab from "panles/" + name as a child of parent, with the object named
            // after the key.
            go = ToolKit.loadPrefab<Transform>("panles/" + name, parent, name).gameObject;
            panels[name] = go;
        }
        go.SetActive(true);
        // Set every time a panel opens, including when one is reused.
        nowPanel = go;
        return go;
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    private void hidePanel(string name) {
        GameObject go;
        if (panels.TryGetValue(name, out go)) {
            // The entry is removed before Destroy so the name can be opened again right away.
            // Unity destroys the object at the end of the frame, so it may still exist briefly.
            panels.Remove(name);
            if (go != null) {
                Destroy(go);
            }
        }
    }

    public void showTapLight() {
        // Takes the mouse position as screen pixels. Deactivating and then activating makes the
        // light's components run OnEnable again, even if it was already showing.
        tapLight.transform.localPosition = Input.mousePosition;
        tapLight.SetActive(false);
        tapLight.SetActive(true);
    }

    /// <summary>
    /// 回到主界面: 关闭其他打开的界面
    /// </summary>
    public void showIndexPanel() {
        // Iterates over a copy of the keys because hidePanel removes entries from the dictionary.
        foreach (string name in new List<string>(panels.Keys)) {
            if (name != "IndexPanel") {
                hidePanel(name);
            }
        }
        // IndexPanel stays cached, so going back reuses it and sends show again.
        showPanel("IndexPanel");
    }

    public void showChatPanel() {
        chatPanel.gameObject.SetActive(true);
        chatPanel.show();
    }

    public void showEmailPanel() {
        // Keeps the opened email panel in emailPanel for other scripts.
        emailPanel = openPanel("EmailPanel").GetComponent<EmailPanel>();
    }

    public void showFirendPanel() {
        openPanel("FirendPanel");
    }

    public void showFriendFightPanel() {
        openPanel("FriendFightPanel");
    }

    public void hideFriendFightPanel() {
        hidePanel("FriendFightPanel");
    }

    public void showExchangePanel() {
        showPanel("ExchangePanel");
    }

    public void showSharePanel() {
        openPanel("SharePanel");
    }

    public void showLuckySharePanel(ActivityData.ShareInfo info) {
        showPanel("LuckySharePanel", info);
    }

    public void hideLuckySharePanel() {
        hidePanel("LuckySharePanel");
    }

    public void showHeadPicturePanel() {
        openPanel("HeadPicturePanel");
    }

    /// <summary>
    /// 宝物阵法与档案: 其中的阵法页(MagicPanel)激活时自己取阵法信息
    /// </summary>
    public void showMagicAndProfilePanel() {
        openPanel("MagicAndProfilePanel").GetComponentInChildren<MagicPanel>(true);
    }

    public void hideMagicAndProfile() {
        hidePanel("MagicAndProfilePanel");
    }

    public void showMagicDetailPanel(string id) {
        // show is called straight after the panel is activated, so its OnEnable has already run.
        openPanel("MagicDetailPanel").GetComponent<MagicDetailPanel>().show(id);
    }

    public void hideMagicDetail() {
        hidePanel("MagicDetailPanel");
    }

    public void showMergePanel1(int count = 0) {
        // count goes straight to MergyPanel.show and defaults to 0.
        openPanel("MergyPanel").GetComponent<MergyPanel>().show(count);
    }

    public void hideMergePanel1() {
        hidePanel("MergyPanel");
    }

    public void showMergyGuidePanel(string str) {
        showPanel("MergyGuidePanel", str);
    }

    public void hideMergyGuidePanel() {
        hidePanel("MergyGuidePanel");
    }

    public void hideAdventureGuidePanel() {
        hidePanel("AdventureGuidePanel");
    }

    public void showTavernPanel() {
        showPanel("TavernPanel");
    }

    public void showEquipPanel() {
        showPanel("EquipPanel");
    }

    public void showEquipInfoPanel(ItemInfo info) {
        showPanel("EquipInfoPanel", info);
    }

    /// <summary>
    /// 宝石、觉醒石有变化: 主界面重新检查提示
    /// </summary>
    public void checkGemTip() {
        if (indexPanel != null) {
            indexPanel.show();
        }
    }

    public void checkHeroStone() {
        checkGemTip();
    }

    public void hideMajor() {
        hidePanel("HeroMajorPanel1");
    }

    public void showMysteryPanel(int index) {
        openPanel("MysteryPanel").GetComponent<MysteryPanel>().enter(index);
    }

    public void showEquipExchangePanel() {
        openPanel("EquipExchangePanel");
    }

    public void showNewEquipMergePanel() {
        openPanel("NewEquipMergePanel");
    }

    public void showMergyStonePanel() {
        openPanel("MergyStonePanel");
    }

    public void showProfilePanel() {
        openPanel("ProfilePanel");
    }

    public void hideEquipExchangePanel() {
        hidePanel("EquipExchangePanel");
    }

    public void showCallPanel() {
        showPanel("CallPanel");
    }

    public void hideCallPanel() {
        hidePanel("CallPanel");
    }

    public void showRechargePanel() {
        showPanel("RechargePanel");
    }

    public void hideRechargePanel() {
        hidePanel("RechargePanel");
    }

    public void showRechargeReturn() {
        openPanel("RechargeReturnPanel");
    }

    public void hideRechargeReturn() {
        hidePanel("RechargeReturnPanel");
    }

    public void hideLuckCardPanel() {
        hidePanel("LuckCardPanel");
    }

    /// <summary>
    /// 英雄列表: 英雄界面的第一页
    /// </summary>
    public void showHeroListPanel() {
        // Tab 0 is the hero list page.
        showHerosPanel(0);
    }

    /// <summary>
    /// 打开着的新英雄界面, 没有为 null
    /// </summary>
    public NewHeroPanel getNewHeroPanel() {
        GameObject go;
        // Returns null both when the panel was never opened and when its cached object has been
        // destroyed.
        return panels.TryGetValue("NewHeroPanel", out go) && go != null ? go.GetComponent<NewHeroPanel>() : null;
    }

    public void showArenaPanel() {
        openPanel("ArenaPanel");
    }

    public void hideArenaPanel() {
        hidePanel("ArenaPanel");
    }

    public void showArena2Panel() {
        openPanel("Arena2Panel");
    }

    public void hideArena2Panel() {
        hidePanel("Arena2Panel");
    }

    /// <summary>
    /// 排名奖励(1: 天梯)
    /// </summary>
    public void showAwardPanel(int type) {
        showPanel("AwardPanel", type);
    }

    public void showKnightPanel() {
        openPanel("KnightPanel");
    }

    public void hideKnightPanel() {
        hidePanel("KnightPanel");
    }

    public void showKnightApplyPanel() {
        openPanel("KnightApplyPanel");
    }

    public void hideKnightApplyPanel() {
        hidePanel("KnightApplyPanel");
    }

    public void showKnightDuelPanel() {
        openPanel("KnightDuelPanel");
    }

    public void hideKnightDuelPanel() {
        hidePanel("KnightDuelPanel");
    }

    public void hideKnightWarPanel() {
        hidePanel("KnightWarPanel");
    }

    /// <summary>
    /// 联盟(type 1: 直接打开荣誉职位)
    /// </summary>
    public void showLeaguePanel(int type) {
        showPanel("LeaguePanel", type);
    }

    /// <summary>
    /// 没有联盟时选择联盟(界面自己显示加入奖励)
    /// </summary>
    public void showLeagueSelectPanel() {
        openPanel("LeagueSelectPanel");
    }

    public void showLeagueMemberPanel() {
        openPanel("LeagueMemberPanel");
    }

    public void showLeagueMessagePanel() {
        openPanel("LeagueMessagePanel");
    }

    public void showLeagueWarLandAwardPanel() {
        showPanel("LeagueWarLandAwardPanel");
    }

    /// <summary>
    /// 主城: 在线的好友与路人走动
    /// </summary>
    public void showCityPanel() {
        openPanel("CityPanel");
    }

    public void showLeagueWar() {
        // Keeps the opened object so other scripts can reach the league war.
        leagueWar = openPanel("LeagueWar");
    }

    public void hideLeagueWar() {
        hidePanel("LeagueWar");
    }

    public void showLandWarFirstPanel() {
        showPanel("LandWarFirstPanel");
    }

    public void hideLandWarFirstPanel() {
        hidePanel("LandWarFirstPanel");
    }

    /// <summary>
    /// 军团战地图(send: 向服务器取地图信息)
    /// </summary>
    public void showLandListPanel(bool send) {
        showPanel("LandWarList", send);
    }

    public void hideLandWarListPanel() {
        hidePanel("LandWarList");
    }

    /// <summary>
    /// 进入的地块: 界面在 Start 里按 Data.landWar.landInfo 显示
    /// </summary>
    public void showLandWarPanel() {
        openPanel("LandWarPanel");
    }

    public void hideLandWarPanel() {
        hidePanel("LandWarPanel");
    }

    public void showLandEndPanel() {
        // Passes the stored report data to the panel's show.
        showPanel("LandWarEndPanel", Data.landWar.reportInfo);
    }

    public void hideLandWarEndPanel() {
        hidePanel("LandWarEndPanel");
    }

    public void showKnightWarPanel() {
        _knightWarPanel = showPanel("KnightWarPanel").GetComponent<KnightWarPanel>();
    }

    public void hideMagicGirlPanel() {
        hidePanel("MagicGirlPanel");
    }

    public void hideActGoldheroPanel() {
        hidePanel("ActGoldheroPanel");
    }

    public void hideActFourPanel() {
        hidePanel("ActFourPanel");
    }

    public void hideCardCollectPanel() {
        hidePanel("CardCollectPanel");
    }

    public void hideColorDiamond() {
        hidePanel("ColorDiamonWelfarePanel");
    }

    public void hideActFestivalPanel() {
        hidePanel("ActFestivalPanel");
    }

    public void hidAnniversaryPanel() {
        hidePanel("AnniversaryPanel");
    }

    public void hideActGoldPanel() {
        hidePanel("ActGoldPanel");
    }

    public void showSignIn() {
        showPanel("SignInPanel");
    }

    public void showDailyPanel() {
        openPanel("DailyPanel");
    }

    public void hideSignIn() {
        hidePanel("SignInPanel");
    }

    public void hideDailyPanel() {
        hidePanel("DailyPanel");
    }

    public void hideMonsterPanel() {
        hidePanel("MonsterAttackPanel");
    }

    public void showCollectPanel() {
        showPanel("CollectPanel");
    }

    public void showCollectRewardPanel(int chapter) {
        showPanel("CollectRewardPanel", chapter);
    }

    public void showBagPanel() {
        showPanel("Bag");
    }

    public void showCardPanel(object card) {
        showPanel("CardPanel", card);
    }

    public void showBBSPanel(hero_info info) {
        openPanel("BBSPanel").GetComponent<BBSPanel>().show(info);
    }

    /// <summary>
    /// 关闭英雄卡片后继续显示排队的提示
    /// </summary>
    public void checkNewHeroShow() {
        checkShowList();
    }

    public void showVipWarningPanel(int vipLevel) {
        showPanel("VipWarningPanel", vipLevel);
    }

    public void showPlayerInfoPanel(string uid) {
        showPanel("PlayerInfoPanel", uid);
    }

    public void showGiftAward1Panel(act_level_gift info, bool isShowNow, bool isShow1) {
        // The info's reward is passed on together with the two display flags.
        showPanel("GiftAward1Panel").GetComponent<GiftAward1Panel>().show(info.reward, isShowNow, isShow1);
    }

    public void hideGiftAward1() {
        hidePanel("GiftAward1Panel");
    }

    public void showNewChangeMajorPanel(weapon_type_change info) {
        showPanel("NewChangeMajorPanel", info);
    }


    public void hideChestPanel() {
        hidePanel("ChestPanel");
    }

    public void hideTalkPanel() {
        hidePanel("TalkPanel");
    }

    public void showOpenMoviePanel() {
        showPanel("OpenMoviePanel");
    }

    public void hideOpenMovie() {
        hidePanel("OpenMoviePanel");
    }

    public void hideFirstMovie() {
        hidePanel("FirstMoviePanel");
    }

    public void hideNewFirstMovie() {
        hidePanel("NewFirstMoviePanel");
    }

    public void hideNewHeroOpen() {
        hidePanel("NewHeroPanel");
    }

    public void showHerosPanel(int tab) {
        herosPanel = showPanel("HerosPanel", tab).GetComponent<HerosPanel>();
    }

    public void hideHero() {
        hidePanel("HerosPanel");
    }

    public void hideTavernPanel() {
        hidePanel("TavernPanel");
    }

    public void hideActHeroLimitPanel() {
        hidePanel("ActHeroLimitPanel");
    }

    /// <summary>
    /// 活动列表(showShop: 打开商店页)
    /// </summary>
    public void showActivityPanel(bool showShop) {
        GameObject go;
        // The tab setup below runs only when the panel is loaded, i.e. on the first open or after
        // it was destroyed. This keeps tabs from being bound twice.
        if (!panels.TryGetValue("ActivityPanel", out go) || go == null) {
            go = openPanel("ActivityPanel");
            activityPanel = go.GetComponent<ActivityPanel>();
            // 预设里的页签: 菜单(parent 为 ActivityPanel)的 btn<order> 打开菜单名的页, 精彩活动与排行活动的页签打开它们的页
            foreach (menus info in Cache.MenusList.Values) {
                // Only menu entries whose parent is "ActivityPanel" become pages. Each page is
                // found by the entry's id, and gets a component of the type named by that id if it
                // does not have one yet.
                if (info.parent == "ActivityPanel") {
                    GameObject page = go.transform.Find(info.id).gameObject;
                    page.SetActive(false);
                    if (page.GetComponent(info.id) == null) page.AddComponent(System.Type.GetType(info.id));
                    // The tab button is named "btn" plus the order, e.g. order 3 uses "btn3".
                    bindTab(go.transform.Find("btn" + info.order).gameObject, page);
                }
            }
            bindTab(activityPanel.btn2, activityPanel.wonderfulPanel.gameObject);
            bindTab(activityPanel.btn12, activityPanel.wonderRankPanel.gameObject);
        }
        // show is sent with showShop on the first open and on every later one.
        activityPanel = showPanel("ActivityPanel", showShop).GetComponent<ActivityPanel>();
    }

    /// <summary>
    /// 页签: 选中时显示它的页, 同组的其他页签与页关闭
    /// </summary>
    private void bindTab(GameObject tab, GameObject page) {
        page.SetActive(false);
        // All tabs share group 1, so selecting one turns the others off and its UIToggledObjects
        // shows only its own page.
        tab.GetComponent<UIToggle>().group = 1;
        // Adds a new component on each call. The caller runs this only when the panel is first
        // loaded.
        tab.AddComponent<UIToggledObjects>().activate.Add(page);
    }

    public void showLimitwelfare() {
        openPanel("LimitWelfarePanel");
    }

    public void hideLimitwelfare() {
        hidePanel("LimitWelfarePanel");
    }

    public void showFirstwelfare() {
        openPanel("FirstWelfarePanel");
    }

    public void hideFirstwelfare() {
        hidePanel("FirstWelfarePanel");
    }

    public void showQuickRisePanel() {
        openPanel("QuickRisePanel");
    }

    public void hideQuickRisePanel() {
        hidePanel("QuickRisePanel");
    }

    public void showActForeverPanel() {
        openPanel("ActForeverPanel");
    }

    public void hideActForeverPanel() {
        hidePanel("ActForeverPanel");
    }

    public void showActSpecialPanel() {
        openPanel("ActSpecialPanel");
    }

    public void hideActSpecialPanel() {
        hidePanel("ActSpecialPanel");
    }

    public void showColorDiamond() {
        openPanel("ColorDiamonWelfarePanel");
    }

    public void showMagicGirlPanel() {
        openPanel("MagicGirlPanel");
    }

    public void showActFestivalPanel() {
        openPanel("ActFestivalPanel");
    }

    public void showActGoldPanel() {
        openPanel("ActGoldPanel");
    }

    /// <summary>
    /// 四个活动之一(type: 1 累充, 2 单充, 3 商城, 4 英雄基金, 5 特惠商城), 预设按 _type 注册它的消息
    /// </summary>
    public void showActFourPanel(int type) {
        // The panel is opened and then deactivated so _type can be set while it is inactive. The
        // showPanel call below activates it again, so its OnEnable sees the new type before show
        // receives it.
        openPanel("ActFourPanel").SetActive(false);
        panels["ActFourPanel"].GetComponent<ActFourPanel>()._type = type;
        showPanel("ActFourPanel", type);
    }

    public void showLuckCardPanel() {
        openPanel("LuckCardPanel");
    }

    public void showAnniversaryPanel() {
        openPanel("AnniversaryPanel");
    }

    public void showCardCollectPanel() {
        openPanel("CardCollectPanel");
    }

    public void showActGoldheroPanel() {
        openPanel("ActGoldheroPanel");
    }

    public void showActRedpacketPanel() {
        openPanel("ActRedpacketPanel");
    }

    public void hideActRedpacketPanel() {
        hidePanel("ActRedpacketPanel");
    }

    public void showActTimedgfitPanel() {
        openPanel("ActTimedgfitPanel");
    }

    public void hidActTimedgfitPanel() {
        hidePanel("ActTimedgfitPanel");
    }

    public void showUpdateWelfarePanel() {
        openPanel("UpdateWelfarePanel");
    }

    public void hideUpdateWelfarePanel() {
        hidePanel("UpdateWelfarePanel");
    }

    public void showQuestionnairePanel() {
        openPanel("QuestionnairePanel");
    }

    public void hideQuestionnairePanel() {
        hidePanel("QuestionnairePanel");
    }

    public void showSevenDaysPanel() {
        openPanel("SevenDaysPanel");
    }

    public void hideSevenDaysPanel() {
        hidePanel("SevenDaysPanel");
    }

    public void showActHeroLimitPanel() {
        openPanel("ActHeroLimitPanel");
    }

    public void showAdventureGuidePanel() {
        openPanel("AdventureGuidePanel");
    }

    public void showAllStrategyPanel() {
        openPanel("AllStrategyPanel");
    }

    public void hideAllStrategyPanel() {
        hidePanel("AllStrategyPanel");
    }

    public void hideExchangePanel() {
        hidePanel("ExchangePanel");
    }

    public void hideMystery() {
        hidePanel("MysteryPanel");
    }

    public void showQuestAndHeroPanel() {
        // 只有这里要的任务列表才打开任务界面 (ProfilePanel 也要它)
        Socket.addCallBack(CMD.Quest_getinfo, onQuestList);
        Socket.Send(CMD.Quest_getinfo);
    }

    public void showMazePanel() {
        openPanel("MazePanel");
    }

    public void hideMazePanel() {
        hidePanel("MazePanel");
    }

    /// <summary>
    /// 回到主界面的音乐
    /// </summary>
    public void playIndexMusic() {
        SoundManager.PlayConnection("Index", false, 0);
    }

    public void showTalkPanel(string showStr, string modelLeft, string model, System.Action back) {
        openPanel("TalkPanel").GetComponent<TalkPanel>().show(showStr, modelLeft, model, back);
    }

    public void showBanlance() {
        showPanel("BalancePanel");
    }

    public void hideBanlance() {
        hidePanel("BalancePanel");
    }

    public void hideHerosPanel() {
        hidePanel("HerosPanel");
    }

    public void showMajorPanel() {
        openPanel("HeroMajorPanel1");
    }

    public void showHeroStoryPanel() {
        openPanel("HeroStoryPanel");
    }

    public void showHeroSharePanel() {
        openPanel("HeroSharePanel").GetComponent<HeroSharePanel>().initData();
    }

    /// <summary>
    /// 世界战争主界面(地图)
    /// </summary>
    public void showWorldWarPanel() {
        _worldWarPanel = showPanel("WorldWarPanel").GetComponent<WorldWarPanel>();
    }

    public void hideWorldWarPanel() {
        hidePanel("WorldWarPanel");
    }

    /// <summary>
    /// 世界战争的兵营(征兵、治疗、护盾、休整), 兵力在 OnEnable 里请求
    /// </summary>
    public void showWorldWarArmyPanel() {
        openPanel("WorldWarArmyPanel");
    }

    /// <summary>
    /// 世界战争的行军(背包、资源、商店)
    /// </summary>
    public void showWorldWarMarchPanel() {
        showPanel("WorldWarMarchPanel", 1);
    }

    /// <summary>
    /// 世界战争的外交(成员、外交)
    /// </summary>
    public void showWorldWarDiplomacyPanel() {
        showPanel("WorldWarDiplomacyPanel", 1);
    }

    /// <summary>
    /// 世界战争的结婚, 婚姻信息在 OnEnable 里请求
    /// </summary>
    public void showWorldWarMarriagePanel() {
        openPanel("WorldWarMarriagePanel");
    }

    /// <summary>
    /// 世界战争的排行
    /// </summary>
    public void showWorldWarRankPanel() {
        showPanel("WorldWarRankPanel", 1);
    }

    // 世界战争的旧界面(部队、攻击、召回、侦查、采集、宣战、任命、军事、详情、将领与各类详情): 只打开, 界面本身不请求也不显示数据
    public void showWorldWarTroopPanel() {
        openPanel("WorldWarTroopPanel");
    }

    public void showWorldWarAttackPanel() {
        openPanel("WorldWarAttackPanel");
    }

    public void showWorldWarRecallPanel() {
        openPanel("WorldWarRecallPanel");
    }

    public void showWorldWarSpyPanel() {
        openPanel("WorldWarSpyPanel");
    }

    public void showWorldWarCollectresPanel() {
        openPanel("WorldWarCollectresPanel");
    }

    public void showWorldWarDeclarationPanel() {
        openPanel("WorldWarDeclarationPanel");
    }

    public void showWorldWarAppointmentPanel() {
        openPanel("WorldWarAppointmentPanel");
    }

    public void showWorldWarMilitaryPanel() {
        openPanel("WorldWarMilitaryPanel");
    }

    public void showWorldWarDetailsPanel() {
        openPanel("WorldWarDetailsPanel");
    }

    public void showWorldWarGenPanel() {
        openPanel("WorldWarGenPanel");
    }

    public void showWorldWarDetdefendPanel() {
        openPanel("WorldWarDetdefendPanel");
    }

    public void showWorldWarDetdselfPanel() {
        openPanel("WorldWarDetdselfPanel");
    }

    public void showWorldWarDetenemyPanel() {
        openPanel("WorldWarDetenemyPanel");
    }

    public void showWorldWarDetprivatePanel() {
        openPanel("WorldWarDetprivatePanel");
    }

    public void showWorldWarDetresourcesPanel() {
        openPanel("WorldWarDetresourcesPanel");
    }

    public void showWorldWarUpPanel() {
        showPanel("WorldWarUpPanel");
    }

    public void showWorldWarWritePanel() {
        openPanel("WorldWarWritePanel");
    }

    /// <summary>
    /// 战斗演示: 两队固定的英雄, testBtn 轮流攻击
    /// </summary>
    public void showFightPanel() {
        openPanel("FightPanel");
    }

    /// <summary>
    /// 世界战争地图移到坐标(x, y)
    /// </summary>
    public void showWorldWarPos(int x, int y) {
        // Opens or reuses the world war panel first, so _worldWarPanel is set before the map
        // moves.
        showWorldWarPanel();
        _worldWarPanel.map.showPos(x, y);
    }

    /// <summary>
    /// 完成世界战争目标的提示
    /// </summary>
    public void showTargetDone(int id) {
        // The tip is shown only when the cache has an entry for this id.
        wow_mission_info info = (wow_mission_info)Cache.WowMissonList[id];
        if (info != null) {
            Tip.show(string.Format(Manager.Language.GetString("IndexMain.targetDone"), info.desc));
        }
    }

    public void showRunePanel(int panelId) {
        // Passes the current world war panel reference on to the rune panel, together with the
        // page id.
        openPanel("RunePanel").GetComponent<RunePanel>().show(_worldWarPanel, panelId);
    }

    public void hideRunePanel() {
        hidePanel("RunePanel");
    }

    public void showWorkShopPanel() {
        showPanel("Wow3WorkshopPanel");
    }

    public void hideWorkShopPanel() {
        hidePanel("Wow3WorkshopPanel");
    }

    /// <summary>
    /// 世界战争主城: 科技、部队与任务
    /// </summary>
    public void showWow3MainPanel() {
        showPanel("Wow3MainPanel");
    }

    public void showWow3ArmyPanel() {
        // Opens the same panel as showWow3MainPanel.
        showWow3MainPanel();
    }

    /// <summary>
    /// 主城的科技页: 第 tab 页, 框出科技 id
    /// </summary>
    public void skip2Wow3SciencePanel(int tab, int id) {
        Wow3SciencePanel science = openPanel("Wow3MainPanel").GetComponent<Wow3MainPanel>().sciencePanel;
        // skipId is set before showScience runs. Then tab 1 selects tabBtn1, tab 2 selects
        // tabBtn2, and any other value selects tabBtn3.
        science.skipId = id;
        science.showScience();
        (tab == 1 ? science.tabBtn1 : tab == 2 ? science.tabBtn2 : science.tabBtn3).value = true;
    }

    /// <summary>
    /// 出征: 目标地块、资源地信息与出征类型
    /// </summary>
    public void showWow3BattlePanel(WorldWarData.TileInfo tileInfo, wow_personal_building_info resInfo, int type) {
        Wow3BattlePanel panel = openPanel("Wow3BattlePanel").GetComponent<Wow3BattlePanel>();
        // The panel is already active when these fields are assigned, so its OnEnable sees their
        // earlier values.
        panel.tileInfo = tileInfo;
        panel.resInfo = resInfo;
        panel.type = type;
    }

    /// <summary>
    /// 世界战争聊天, 输入框中填入 text
    /// </summary>
    public void showWow3ChatPanel(Wow3MainUpPanel upPanel, string text) {
        // The chat panel is handed to the upper panel before showChatPanel fills in the text.
        upPanel.setChatPanel(openPanel("Wow3ChatPanel").GetComponent<Wow3ChatPanel>());
        upPanel.showChatPanel(text);
    }

    /// <summary>
    /// 世界战争邮件, 三个页签的未读数
    /// </summary>
    public void showWow3EmailPanel(int msg1, int msg2, int msg3) {
        openPanel("Wow3EmailPanel").GetComponent<Wow3EmailPanel>().show(msg1, msg2, msg3);
    }

    /// <summary>
    /// 写完邮件后刷新邮件列表
    /// </summary>
    public void show2Wow3EmailPanel() {
        openPanel("Wow3EmailPanel").GetComponent<Wow3EmailPanel>().onshow();
    }

    public void hideWow3EmailPanel() {
        hidePanel("Wow3EmailPanel");
    }

    /// <summary>
    /// 世界战争的联系人与黑名单(界面自己请求数据)
    /// </summary>
    public void showWow3FirendPanel() {
        openPanel("Wow3FirendPanel");
    }

    /// <summary>
    /// 要塞: 其部队与空位(空位出征到要塞, 用地图菜单的地块)
    /// </summary>
    public void showWow3FortPanel(Wow3FortressPanel fortressPanel) {
        Wow3FortPanel panel = openPanel("Wow3FortPanel").GetComponent<Wow3FortPanel>();
        // The map is assigned before show is sent, so it is already in place when show runs.
        panel.map = _worldWarPanel.map;
        panel.SendMessage("show", fortressPanel);
    }

    /// <summary>
    /// 世界战争中一个玩家的信息
    /// </summary>
    public void showWow3InformationPanel(string uid, int type) {
        openPanel("Wow3InformationPanel").GetComponent<Wow3InformationPanel>().show(uid, type);
    }

    public void showWow3RankingPanel() {
        showPanel("Wow3RankingPanel");
    }

    public void showWow3ReportPanel() {
        openPanel("Wow3ReportPanel");
    }

    public void showWow3RolePanel() {
        showPanel("Wow3RolePanel");
    }

    public void showWow3SiegeAnimationPanel(int siege) {
        showPanel("Wow3SiegeAnimationPanel", siege);
    }

    public void showWow3TargetPanel(WorldWarPanel panel) {
        showPanel("Wow3TargetPanel", panel);
    }

    public void hideWow3TargetPanel() {
        hidePanel("Wow3TargetPanel");
    }

    public void showWow3UnionApplyPanel() {
        openPanel("Wow3UnionApplyPanel");
    }

    /// <summary>
    /// 联盟: id 为空时是自己的联盟
    /// </summary>
    public void showWow3UnionPanel(string id) {
        Wow3UnionPanel panel = openPanel("Wow3UnionPanel").GetComponent<Wow3UnionPanel>();
        // Only an exact empty string selects the player's own union. null is not equal to
        // string.Empty, so it goes to startshow.
        if (id == string.Empty) {
            panel.startshow2();
        } else {
            panel.startshow(id);
        }
    }

    public void hideWow3UnionPanel() {
        hidePanel("Wow3UnionPanel");
    }

    public void showMonsterPanel(main_event info) {
        showPanel("MonsterAttackPanel", info);
    }

    public void showGivePanel(main_event info) {
        showPanel("GivePanel", info);
    }

    public void showChestPanel(main_event info) {
        showPanel("ChestPanel", info);
    }

    public void showSettingPanel() {
        openPanel("SettingPanel");
    }

    public void hideSettingPanel() {
        hidePanel("SettingPanel");
    }

    public void showWorldPanel() {
        openPanel("WorldPanel");
    }
}
