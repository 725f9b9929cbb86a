using Xunit;

/// <summary>Activities II: the activity list and its pages, the welfare and seven-day screens, hero limit, adventure guide, each opened from Index.</summary>
public class ActivityTests
{
    private const string Wonder = "\"ActSplendid.getinfo\": {\"list\": [{\"id\": \"w1\", \"start_time\": 1796083200, \"end_time\": 1796688000, \"close_time\": 1796688000, \"short\": \"累计充值\", \"title\": \"累计充值送好礼\", \"desc\": \"活动期间累计充值\", \"icon\": \"\", \"daily\": 0, \"order\": 20, \"state\": 1, " +
        "\"box\": [{\"id\": \"b1\", \"desc\": \"累计充值100钻石\", \"res\": \"3:1001:10\", \"num\": 0, \"max\": 100, \"done\": 0, \"order\": 1}]}]}";

    private static bool Tipped(string text)
    {
        return System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == text);
    }

    [Fact]
    public void J47TheActivityListShowsTheServersActivitiesOpensEachPageAndSendsATypedKey()
    {
        GameServer server = IndexTests.LoginToIndex(5, Wonder + ", \"ActRank.getinfo\": {\"ranks\": {}}, \"ActGift.fetch\": {}");
        Play.Click("IndexMain/parent/IndexPanel/activityBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/ActivityPanel/grid/btn20/Animation/Label") == "累计充值"));
        Assert.Equal("兑换码", Play.Text("IndexMain/parent/ActivityPanel/btn9/Animation/Label"));
        Play.Click("IndexMain/parent/ActivityPanel/grid/btn20");
        Assert.Equal("累计充值送好礼", Play.Text("IndexMain/parent/ActivityPanel/wonderfulPanel/titleTxt"));
        Assert.Equal("累计充值100钻石", Play.Text("IndexMain/parent/ActivityPanel/wonderfulPanel/list/grid/itemObject(Clone)/titleTxt"));

        Play.Click("IndexMain/parent/ActivityPanel/btn9");
        Assert.Null(Play.Find("IndexMain/parent/ActivityPanel/wonderfulPanel"));
        Play.Type("IndexMain/parent/ActivityPanel/InputKeyPanel/cdkeyTxt", "ABC123");
        Play.Click("IndexMain/parent/ActivityPanel/InputKeyPanel/keyBtn");
        Assert.True(Play.Until(() => Tipped("兑换成功, 奖励已发放")));
        Assert.Equal(new[] { "ActSplendid.getinfo", "ActRank.getinfo", "ActMeal.getinfo", "ActGift.fetch {\"id\":\"ABC123\"}" }, server.Requests.FindAll(r => r.StartsWith("Act")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J47HeroLimitShowsTheActivityAndSearchesOnlyWithTicketsEnough()
    {
        GameServer server = IndexTests.LoginToIndex(5, "\"ActHeroLimit.getinfo\": {\"id\": 1, \"start_time\": 1796083200, \"end_time\": 1796688000, \"name\": \"限时英雄\", \"quality\": 5, \"show_list\": [101], \"hero_list\": [101, 102], " +
            "\"combine_list\": [], \"ticket_origin\": 20, \"ticket_discount\": 10, \"gold_origin\": 300, \"gold_discount\": 200, \"logs\": []}, \"ActHeroLimit.search\": {\"logs\": [\"勇者小明 搜寻到 艾伦\"]}");
        const string H = "IndexMain/parent/ActHeroLimitPanel";
        Play.Click("IndexMain/parent/IndexPanel/heroLimitBtn");
        Assert.True(Play.Until(() => Play.Text(H + "/nameTxt") == "限时英雄"));
        Assert.Equal("10/20", Play.Text(H + "/ticketTxt"));
        Play.Click(H + "/ticketBtn");
        Assert.True(Tipped("门票不足"));
        UnitySingleton<DataManager>.Instance.role.ticket = 10;
        Play.Click(H + "/ticketBtn");
        Assert.True(Play.Until(() => Play.Text(H + "/logsTxt") == "勇者小明 搜寻到 艾伦"));
        Assert.Equal(new[] { "ActHeroLimit.getinfo", "ActHeroLimit.search {\"type\":1}" }, server.Requests.FindAll(r => r.StartsWith("ActHeroLimit")));
        Play.Click(H + "/heroBtn");
        Assert.Null(Play.Find(H + "/bg"));
        Assert.True(Play.Find(H + "/heroPanel").activeSelf);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J48SevenDaysShowsTheDaysTasksInOrderClaimsOneAndBuysTheDaysOffer()
    {
        GameServer server = IndexTests.LoginToIndex(5, "\"ActCrazy7.getinfo\": {\"day\": 1, \"done\": 0, \"list\": [{\"id\": 1, \"num\": 1, \"max\": 1, \"state\": 1}, {\"id\": 2, \"num\": 0, \"max\": 1, \"state\": 0}], " +
            "\"item_tips\": [], \"task_tips\": [1]}, \"ActCrazy7.reward\": {}, \"ActCrazy7.buy\": {}");
        const string S = "IndexMain/parent/SevenDaysPanel";
        Play.Click("IndexMain/parent/IndexPanel/sevenDaysBtn");
        Assert.True(Play.Until(() => Play.Text(S + "/itemNameTxt") == "经验书礼包"));
        Assert.Equal("50", Play.Text(S + "/newPriceTxt"));
        Assert.Equal("(0/1)", Play.Text(S + "/list/grid/2002/countGreenTxt"));
        Play.Click(S + "/list/grid/1001/getBtn");
        Assert.Equal("登录游戏", Play.Text(S + "/list/grid/3001/titleTxt"));
        Play.Click(S + "/buyBtn");
        Play.Click("DiamondsDialog/okBtn");
        Assert.True(Play.Until(() => Play.Find(S + "/getedTxt") != null));
        Assert.Null(Play.Find(S + "/buyBtn"));
        Assert.Equal(new[] { "ActCrazy7.getinfo", "ActCrazy7.reward {\"id\":1}", "ActCrazy7.buy {\"id\":3}" }, server.Requests.FindAll(r => r.StartsWith("ActCrazy7")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J48TheFirstWelfareShowsItsHeroAndBoxAndClaimsOnlyOnceTheCountdownIsOver()
    {
        GameServer server = IndexTests.LoginToIndex(5, "\"ActCountdown.reward\": {}");
        const string F = "IndexMain/parent/FirstWelfarePanel";
        Play.Click("IndexMain/parent/IndexPanel/giftBtn7");
        Assert.Equal("hero101", Play.Find(F + "/heroItem/hero/icon").GetComponent<UISprite>().spriteName);
        Assert.Equal("[00FF00]体力药水[-]*10\n", Play.Text(F + "/descBoxTxt"));
        Assert.False(Play.Find(F + "/getBtn").GetComponent<UIButton>().isEnabled);
        UnitySingleton<DataManager>.Instance.role.local_time = 72 * 60 + 1;
        Assert.True(Play.Until(() => Play.Find(F + "/getBtn").GetComponent<UIButton>().isEnabled));
        Play.Click(F + "/getBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("ActCountdown.reward")));
        Assert.Null(Play.Find(F));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J48TheMainScreensLevelGiftPreviewsTheNextGiftWithoutClaimingIt()
    {
        GameServer server = IndexTests.LoginToIndex(2, "\"ActLevelGift.reward\": {}");
        Assert.Equal("Lv.2", Play.Text("IndexMain/parent/IndexPanel/levelGift/levelTxt"));
        Assert.Equal("x5", Play.Text("IndexMain/parent/IndexPanel/levelGift/itembox/countTxt"));
        Play.Click("IndexMain/parent/IndexPanel/levelGift");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/GiftAward1Panel/itembox2") != null));
        Assert.Equal("x5", Play.Text("IndexMain/parent/GiftAward1Panel/itembox1/countTxt"));
        Play.Click("IndexMain/parent/GiftAward1Panel/okBtn");
        Play.Wait(0.2f);
        Assert.Null(Play.Find("IndexMain/parent/GiftAward1Panel"));
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("ActLevelGift.reward"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J49TheVipPageShowsTheGiftOfTheRolesVipLevelAndClaimsIt()
    {
        GameServer server = IndexTests.LoginToIndex(5, Wonder + ", \"ActRank.getinfo\": {\"ranks\": {}}, \"ActVip.reward\": {\"vip\": 1}");
        UnitySingleton<DataManager>.Instance.role.vip = 1;
        UnitySingleton<DataManager>.Instance.role.vip_gift = 1;
        const string V = "IndexMain/parent/ActivityPanel/VipPanel/list/grid/itemObject(Clone)";
        Play.Click("IndexMain/parent/IndexPanel/activityBtn");
        Play.Click("IndexMain/parent/ActivityPanel/btn8");
        Assert.Equal("VIP1", Play.Text(V + "/titleTxt"));
        Assert.Equal("x10", Play.Text(V + "/item2/countTxt"));
        Play.Click(V + "/getBtn");
        Assert.True(Play.Until(() => Play.Find(V) == null));
        Assert.Contains("ActVip.reward", server.Requests);
        Assert.Equal(0, UnitySingleton<DataManager>.Instance.role.vip_gift);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J50QuickRiseOpensFromTheCatchUpEntryTheServerShowsAndBuysAfterTheDiamondDialog()
    {
        GameServer server = IndexTests.LoginToIndex(5, "\"ActCatchup.do\": {}");
        Assert.Null(Play.Find("IndexMain/parent/IndexPanel/giftBtn10"));
        server.Push("ActCatchup.info", "{\"level_hi\": 50, \"level\": 30}");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/IndexPanel/giftBtn10") != null));
        Play.Click("IndexMain/parent/IndexPanel/giftBtn10");
        Assert.Equal("服务器最高等级: 50", Play.Text("IndexMain/parent/QuickRisePanel/highTxt"));
        Assert.Equal("升到30级", Play.Text("IndexMain/parent/QuickRisePanel/btnGoToTxt"));
        Play.Click("IndexMain/parent/QuickRisePanel/goToBtn");
        Assert.Empty(server.Requests.FindAll(r => r.StartsWith("ActCatchup.do")));
        Play.Click("DiamondsDialog/okBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/QuickRisePanel") == null));
        Assert.Null(Play.Find("IndexMain/parent/IndexPanel/giftBtn10"));
        Assert.Contains("ActCatchup.do", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J51TheAdventureGuideShowsThePowerAndTheArenaLevelAndOpensTheStrategies()
    {
        GameServer server = IndexTests.LoginToIndex(5, "\"Guide.getinfo\": {\"arena_id\": 1, \"arena_rank\": 12, \"cpi\": 5000}");
        Play.Click("IndexMain/parent/IndexPanel/guideBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/AdventureGuidePanel/descTxt") == "战力: 5000"));
        Assert.Equal("竞技场: 10", Play.Text("IndexMain/parent/AdventureGuidePanel/arenaTxt"));
        Play.Click("IndexMain/parent/AdventureGuidePanel/strategyBtn");
        const string S = "IndexMain/parent/AllStrategyPanel";
        Assert.Equal("下一篇: 竞技场阵容", Play.Text(S + "/nextTxt"));
        Assert.Equal("竞技场阵容", Play.Text(S + "/allStrategyScrollView/grid/itemObject(Clone)/titleTxt"));
        Play.Click(S + "/allStrategyScrollView/grid/itemObject(Clone)");
        Assert.Equal("竞技场阵容", Play.Text(S + "/titleTxt"));
        Assert.Null(Play.Find(S + "/nextTxt"));
        Assert.Equal("先手控制对方的输出", Play.Text(S + "/strategyFormationScrollView/grid/itemObject(Clone)/answerTxt"));
        Assert.Contains("Guide.getinfo", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J51TheAdventureMovieStepsThroughItsTalkGiftAndChestEvents()
    {
        const string Start = "{\"id\": 1, \"openid\": 1, \"cross\": CROSS, \"first\": 0, \"startTime\": 0, \"point\": 100, \"boxPoint\": 0, \"boxTime\": 0}";
        GameServer server = IndexTests.LoginToIndex(5, "\"RoleExplore.start\": " + Start.Replace("CROSS", "0") + ", \"RoleExplore.event\": [" +
            "{\"data\": {}, \"push\": {\"RoleExplore.start\": " + Start.Replace("CROSS", "1") + "}}, {\"data\": {}, \"push\": {\"RoleExplore.start\": " + Start.Replace("CROSS", "2") + "}}, " +
            "{\"data\": {}, \"push\": {\"RoleExplore.start\": " + Start.Replace("CROSS", "3") + "}}]");
        Play.Click("IndexMain/adventrue/newRightBtn");
        Assert.Equal("翡翠平原", Play.Text("IndexMain/fightNotenoughPanel/title"));
        Play.Click("IndexMain/fightNotenoughPanel/goBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/adventrue/mapNameTxt") == "1-1 新手村"));
        Play.Click("IndexMain/adventrue/eventBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/TalkPanel/talkTxt") == "勇者, 前面的森林里有怪物出没"));
        Play.Click("IndexMain/parent/TalkPanel/okBtn");
        Assert.Equal("我这就去看看", Play.Text("IndexMain/parent/TalkPanel/talkTxt"));
        Play.Click("IndexMain/parent/TalkPanel/okBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/adventrue/stone1").GetComponent<UISprite>().spriteName == "Eventpointfinsh"));
        Play.Click("IndexMain/adventrue/eventBtn");
        Assert.Equal("能给我一些金币吗?", Play.Text("IndexMain/parent/GivePanel/talkTxt"));
        Play.Click("IndexMain/parent/GivePanel/giveBtn1");
        Assert.True(Play.Until(() => Play.Find("IndexMain/adventrue/stone2").GetComponent<UISprite>().spriteName == "Eventpointfinsh"));
        Play.Click("IndexMain/adventrue/eventBtn");
        Assert.Equal("发现了一个宝箱", Play.Text("IndexMain/parent/ChestPanel/talkTxt"));
        Play.Click("IndexMain/parent/ChestPanel/bigChest");
        Assert.True(Play.Until(() => Play.Find("IndexMain/adventrue/eventBtn").GetComponent<UISprite>().spriteName == "Eventnextworld"));
        Assert.Equal(new[] { "RoleExplore.start {\"id\":1}", "RoleExplore.event {\"index\":1}", "RoleExplore.event {\"index\":2}", "RoleExplore.event {\"index\":3}" }, server.Requests.FindAll(r => r.StartsWith("RoleExplore")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
