/*
 * Drives the client end to end through the activity screens. Each test logs in with
 * IndexTests.LoginToIndex, handing it canned server answers as a JSON fragment keyed by request
 * name. It then clicks, types and reads UI objects by hierarchy path through Play. Results are
 * checked on label text and sprites, on the tips under TipsManager, and on server.Requests. Those
 * entries read as the request name, followed by a space and a compact JSON body when the request
 * has parameters. Checks that depend on a server answer are wrapped in Play.Until, and all tests
 * here end by asserting that UnityEngine.Engine.Errors is empty.
 */
using System.Linq;
using Xunit;

/// <summary>Activities II: the activity list and its pages, the welfare and seven-day screens, hero limit, adventure guide, each opened from Index.</summary>
public class ActivityTests
{
    /// <summary>
    /// Canned ActSplendid.getinfo answer with one activity; its order 20 names the grid button
    /// btn20 and its short text labels that button. The string ends without a separator, so callers
    /// append ", " before the next answer. Tests that open the activity list pair it with an
    /// ActRank.getinfo answer, since the first test shows that opening the list sends both
    /// requests.
    /// </summary>
    private const string Wonder = "\"ActSplendid.getinfo\": {\"list\": [{\"id\": \"w1\", \"start_time\": 1796083200, \"end_time\": 1796688000, \"close_time\": 1796688000, \"short\": \"累计充值\", \"title\": \"累计充值送好礼\", \"desc\": \"活动期间累计充值\", \"icon\": \"\", \"daily\": 0, \"order\": 20, \"state\": 1, " +
        "\"box\": [{\"id\": \"b1\", \"desc\": \"累计充值100钻石\", \"res\": \"3:1001:10\", \"num\": 0, \"max\": 100, \"done\": 0, \"order\": 1}]}]}";

    /// <summary>
    /// True when any label under TipsManager.Instance currently reads exactly text. A direct call
    /// sees only tips already raised, so tips that follow a server answer are polled through
    /// Play.Until instead.
    /// </summary>
    private static bool Tipped(string text)
    {
        return System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == text);
    }

    /// <summary>The n-th (from 1) of the same-named rows at path (Play.Find takes the last), and its child at sub.</summary>
    private static UnityEngine.GameObject Row(string path, int n, string sub)
    {
        // Splits the path at its last slash; for ".../list/grid/itemObject(Clone)" the parent path
        // is ".../list/grid" and the row name is "itemObject(Clone)".
        int cut = path.LastIndexOf('/');
        UnityEngine.Transform parent = Play.Find(path.Substring(0, cut)).transform, row = null;
        // Counts matches down from n and stops at the n-th, so n = 1 gives the first matching row,
        // the opposite end from Play.Find. If fewer than n rows match, row stays null and the next
        // line throws, so callers may ask only for rows that exist.
        for (int i = 0; i < parent.childCount && n > 0; i++)
            if (parent.GetChild(i).name == path.Substring(cut + 1) && --n == 0) row = parent.GetChild(i);
        UnityEngine.Transform at = row.Find(sub);
        // A missing child and an inactive one both give null, which the tests use to assert that a
        // row has no claim button.
        return at != null && at.gameObject.activeSelf ? at.gameObject : null;
    }

    [Fact]
    public void J47TheActivityListShowsTheServersActivitiesOpensEachPageAndSendsATypedKey()
    {
        // No ActMeal.getinfo answer is supplied, yet the request list checked at the end expects
        // that request to be sent when the list opens.
        GameServer server = IndexTests.LoginToIndex(5, Wonder + ", \"ActRank.getinfo\": {\"ranks\": {}}, \"ActGift.fetch\": {}");
        Play.Click("IndexMain/parent/IndexPanel/activityBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/ActivityPanel/grid/btn20/Animation/Label") == "累计充值"));
        Assert.Equal("兑换码", Play.Text("IndexMain/parent/ActivityPanel/btn9/Animation/Label"));
        Play.Click("IndexMain/parent/ActivityPanel/grid/btn20");
        Assert.Equal("累计充值送好礼", Play.Text("IndexMain/parent/ActivityPanel/wonderfulPanel/titleTxt"));
        Assert.Equal("累计充值100钻石", Play.Text("IndexMain/parent/ActivityPanel/wonderfulPanel/list/grid/itemObject(Clone)/titleTxt"));

        Play.Click("IndexMain/parent/ActivityPanel/btn9");
        // After switching to the key page, Play.Find no longer returns the splendid page.
        Assert.Null(Play.Find("IndexMain/parent/ActivityPanel/wonderfulPanel"));
        Play.Type("IndexMain/parent/ActivityPanel/InputKeyPanel/cdkeyTxt", "ABC123");
        Play.Click("IndexMain/parent/ActivityPanel/InputKeyPanel/keyBtn");
        Assert.True(Play.Until(() => Tipped("兑换成功, 奖励已发放")));
        // The order is exact: the three info requests come from opening the list, and the key page
        // sends the typed text as its id field.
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
        // The text pairs ticket_discount 10 with ticket_origin 20 from the answer.
        Assert.Equal("10/20", Play.Text(H + "/ticketTxt"));
        Play.Click(H + "/ticketBtn");
        // The role's ticket count from login does not reach the price, so the tip appears at once
        // and no search request goes out, as the request list below confirms.
        Assert.True(Tipped("门票不足"));
        // Raising the count to 10, the discounted price, is enough for the search to be sent.
        UnitySingleton<DataManager>.Instance.role.ticket = 10;
        Play.Click(H + "/ticketBtn");
        Assert.True(Play.Until(() => Play.Text(H + "/logsTxt") == "勇者小明 搜寻到 艾伦"));
        // The search from the ticket button carries type 1; the log text shown above comes from
        // the search answer's logs.
        Assert.Equal(new[] { "ActHeroLimit.getinfo", "ActHeroLimit.search {\"type\":1}" }, server.Requests.FindAll(r => r.StartsWith("ActHeroLimit")));
        Play.Click(H + "/heroBtn");
        // The hero button removes bg and reveals heroPanel.
        Assert.Null(Play.Find(H + "/bg"));
        Assert.True(Play.Find(H + "/heroPanel").activeSelf);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J48SevenDaysShowsTheDaysTasksInOrderClaimsOneAndBuysTheDaysOffer()
    {
        // Day 1 with task 1 finished (num equals max, state 1) and task 2 at 0 of 1; task_tips
        // lists task 1.
        GameServer server = IndexTests.LoginToIndex(5, "\"ActCrazy7.getinfo\": {\"day\": 1, \"done\": 0, \"list\": [{\"id\": 1, \"num\": 1, \"max\": 1, \"state\": 1}, {\"id\": 2, \"num\": 0, \"max\": 1, \"state\": 0}], " +
            "\"item_tips\": [], \"task_tips\": [1]}, \"ActCrazy7.reward\": {}, \"ActCrazy7.buy\": {}");
        const string S = "IndexMain/parent/SevenDaysPanel";
        Play.Click("IndexMain/parent/IndexPanel/sevenDaysBtn");
        Assert.True(Play.Until(() => Play.Text(S + "/itemNameTxt") == "经验书礼包"));
        Assert.Equal("50", Play.Text(S + "/newPriceTxt"));
        // The (0/1) matches num 0 and max 1 of the second task in the answer.
        Assert.Equal("(0/1)", Play.Text(S + "/list/grid/2002/countGreenTxt"));
        // Claiming this row sends ActCrazy7.reward with id 1, the finished task.
        Play.Click(S + "/list/grid/1001/getBtn");
        Assert.Equal("登录游戏", Play.Text(S + "/list/grid/3001/titleTxt"));
        // Buying opens DiamondsDialog first; ActCrazy7.buy is sent only from its okBtn, after
        // which getedTxt replaces the buy button.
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
        // Only the reward answer is canned; the hero icon, box text and disabled button all appear
        // without any info request.
        GameServer server = IndexTests.LoginToIndex(5, "\"ActCountdown.reward\": {}");
        const string F = "IndexMain/parent/FirstWelfarePanel";
        Play.Click("IndexMain/parent/IndexPanel/giftBtn7");
        Assert.Equal("hero101", Play.Find(F + "/heroItem/hero/icon").GetComponent<UISprite>().spriteName);
        Assert.Equal("[00FF00]体力药水[-]*10\n", Play.Text(F + "/descBoxTxt"));
        // The claim button starts disabled while the countdown runs.
        Assert.False(Play.Find(F + "/getBtn").GetComponent<UIButton>().isEnabled);
        // 72 * 60 + 1 = 4321, one past 4320; once the role's local_time passes that point, the
        // test expects the button to become enabled.
        UnitySingleton<DataManager>.Instance.role.local_time = 72 * 60 + 1;
        Assert.True(Play.Until(() => Play.Find(F + "/getBtn").GetComponent<UIButton>().isEnabled));
        Play.Click(F + "/getBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("ActCountdown.reward")));
        // The claim closes the whole panel once the reward request has gone out.
        Assert.Null(Play.Find(F));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J48TheFirstPayLimitedAndUpdateWelfaresShowTheirRewardsAndClaimThem()
    {
        // One login serves three welfare screens. FirstPay state 1 makes the first-day reward
        // claimable, and the update answer's res lists two rewards separated by a semicolon.
        GameServer server = IndexTests.LoginToIndex(5, Wonder + ", \"ActRank.getinfo\": {\"ranks\": {}}, \"ActFirstPay.getinfo\": {\"state\": 1, \"expire\": 1796688000}, \"ActFirstPay.reward\": {}, " +
            "\"ActTimeLimit.getinfo\": {\"card\": 1, \"done\": 0, \"gift\": 0, \"firstpay\": 1}, \"ActTimeLimit.reward\": {}, " +
            "\"ActUpdate.getinfo\": {\"title\": \"新版本\", \"content\": \"新增活动\", \"res\": \"3:1001:10;3:1002:5\", \"version\": 2, \"state\": 1}, \"ActUpdate.reward\": {}");
        const string A = "IndexMain/parent/ActivityPanel", L = "IndexMain/parent/LimitWelfarePanel", U = "IndexMain/parent/UpdateWelfarePanel";

        Play.Click("IndexMain/parent/IndexPanel/activityBtn");
        Play.Click(A + "/btn6");
        Assert.Equal("x100", Play.Text(A + "/FirstDayPanel/item2/countTxt"));
        // The button's label changes to the claim text only after the ActFirstPay answer with
        // state 1 has arrived, hence the wait.
        Assert.True(Play.Until(() => Play.Text(A + "/FirstDayPanel/getBtn") == "领取"));
        Play.Click(A + "/FirstDayPanel/getBtn");
        Assert.True(Play.Until(() => Play.Find(A + "/FirstDayPanel/getTxt") != null));
        // After the claim, getTxt replaces getBtn.
        Assert.Null(Play.Find(A + "/FirstDayPanel/getBtn"));
        Play.Click(A + "/returnBtn");

        Play.Click("IndexMain/parent/IndexPanel/giftBtn6");
        Assert.True(Play.Until(() => Play.Text(L + "/nowPrice") == "30元"));
        Assert.Equal("multiple3", Play.Find(L + "/oldPrice/num1").GetComponent<UISprite>().spriteName);
        Assert.Equal("x20", Play.Text(L + "/item1/yellowCountTxt"));
        Play.Click(L + "/item1/getBtn");
        // item1's claimed marker is checked straight after the click, without waiting for the
        // ActTimeLimit.reward answer.
        Assert.NotNull(Play.Find(L + "/item1/getTxt"));
        Play.Click(L + "/closeBtn");

        Play.Click("IndexMain/parent/IndexPanel/updateWelfareBtn");
        // The title is built from version 2 in the answer, not from its title field.
        Assert.True(Play.Until(() => Play.Text(U + "/titleTxt") == "版本2更新奖励"));
        // ItemBox2 shows the second res entry, 3:1002:5, whose last field gives x5.
        Assert.Equal("x5", Play.Text(U + "/grid/ItemBox2/countTxt"));
        Play.Click(U + "/getBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("ActUpdate.reward")));
        // All three rewards are claimed without parameters, in the order the screens were visited.
        Assert.Equal(new[] { "ActFirstPay.reward", "ActTimeLimit.reward", "ActUpdate.reward" }, server.Requests.FindAll(r => r.EndsWith(".reward")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J48TheRechargeWelfareOpensFromTheLimitedWelfareAndClaimsTheBoughtCardsGift()
    {
        // done 1 on the limited welfare sends item2's button to the recharge screen. Card 1 has
        // expire 25 and an unclaimed gift; cards 2 and 3 have neither.
        GameServer server = IndexTests.LoginToIndex(5, "\"ActTimeLimit.getinfo\": {\"card\": 1, \"done\": 1, \"gift\": 0, \"firstpay\": 1}, " +
            "\"Vip.getinfo\": {\"logs\": {}, \"cards\": [{\"id\": 1, \"expire\": 25, \"gift\": 1, \"daily\": 0}, {\"id\": 2, \"gift\": 0}, {\"id\": 3, \"gift\": 0}]}, \"Vip.gift\": {\"id\": 1}");
        const string W = "IndexMain/parent/RechargePanel/panel";
        Play.Click("IndexMain/parent/IndexPanel/giftBtn6");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/LimitWelfarePanel/nowPrice") == "30元"));
        Play.Click("IndexMain/parent/LimitWelfarePanel/item2/getBtn");
        // One pending gift, matching card 1 as the only card with gift 1.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/RechargePanel/tipNum/numTxt") == "1"));
        // The welfare sub-panel stays closed until welfareBtn is clicked.
        Assert.Null(Play.Find(W));
        // Card 1 shows its expire of 25 as days left, while card 2, which has no expire, reads as
        // not bought.
        Assert.Equal("剩余 25 天", Play.Text("IndexMain/parent/RechargePanel/weekGet/remainTxt"));
        Assert.Equal("未购买", Play.Text("IndexMain/parent/RechargePanel/monthGet/remainTxt"));
        Play.Click("IndexMain/parent/RechargePanel/welfareBtn");
        Assert.Equal("月卡福利", Play.Text(W + "/titleTxt"));
        Assert.Equal("x10", Play.Text(W + "/cardWelfareSp/bg/Grid/ItemBox1/countTxt"));
        Play.Click(W + "/getBtn");
        // The claim sends Vip.gift for card 1 and swaps the button for gotTxt.
        Assert.True(Play.Until(() => Play.Find(W + "/gotTxt") != null));
        Assert.Null(Play.Find(W + "/getBtn"));
        Assert.Contains("Vip.gift {\"id\":1}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J48TheMainScreensLevelGiftPreviewsTheNextGiftWithoutClaimingIt()
    {
        // Login at 2, which the level gift echoes as Lv.2. Only the reward answer is canned, and
        // the test asserts that it is never requested.
        GameServer server = IndexTests.LoginToIndex(2, "\"ActLevelGift.reward\": {}");
        Assert.Equal("Lv.2", Play.Text("IndexMain/parent/IndexPanel/levelGift/levelTxt"));
        Assert.Equal("x5", Play.Text("IndexMain/parent/IndexPanel/levelGift/itembox/countTxt"));
        Play.Click("IndexMain/parent/IndexPanel/levelGift");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/GiftAward1Panel/itembox2") != null));
        Assert.Equal("x5", Play.Text("IndexMain/parent/GiftAward1Panel/itembox1/countTxt"));
        Play.Click("IndexMain/parent/GiftAward1Panel/okBtn");
        // The panel's absence is checked without Play.Until, so a short fixed wait comes first.
        Play.Wait(0.2f);
        Assert.Null(Play.Find("IndexMain/parent/GiftAward1Panel"));
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("ActLevelGift.reward"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J49TheVipPageShowsTheGiftOfTheRolesVipLevelAndClaimsIt()
    {
        GameServer server = IndexTests.LoginToIndex(5, Wonder + ", \"ActRank.getinfo\": {\"ranks\": {}}, \"ActVip.reward\": {\"vip\": 1}");
        // Both values are set after login and before the page opens, so the page lists the VIP1
        // gift as claimable.
        UnitySingleton<DataManager>.Instance.role.vip = 1;
        UnitySingleton<DataManager>.Instance.role.vip_gift = 1;
        const string V = "IndexMain/parent/ActivityPanel/VipPanel/list/grid/itemObject(Clone)";
        Play.Click("IndexMain/parent/IndexPanel/activityBtn");
        Play.Click("IndexMain/parent/ActivityPanel/btn8");
        Assert.Equal("VIP1", Play.Text(V + "/titleTxt"));
        Assert.Equal("x10", Play.Text(V + "/item2/countTxt"));
        Play.Click(V + "/getBtn");
        // Claiming removes the row, and the role's vip_gift drops to 0.
        Assert.True(Play.Until(() => Play.Find(V) == null));
        Assert.Contains("ActVip.reward", server.Requests);
        Assert.Equal(0, UnitySingleton<DataManager>.Instance.role.vip_gift);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J49TargetsVersionsAndWonderRanksShowTheirRowsAndClaimWhatIsDone()
    {
        // The role is at rank 3 in r1, whose box has rows starting at 1 and 3. Target 1 is at 5 of
        // 10 and target 2 is done. The target reward answer replaces finished id 2 (oldid) with id
        // 3.
        GameServer server = IndexTests.LoginToIndex(5, Wonder + ", \"ActRank.getinfo\": {\"act\": {\"start_time\": 1796083200, \"end_time\": 1796688000, \"box\": {\"r1\": [" +
            "{\"start\": 1, \"res\": \"3:1002:50\", \"first\": \"路人甲\"}, {\"start\": 3, \"res\": \"3:1001:20\", \"first\": \"勇者小明\"}]}}, " +
            "\"ranks\": {\"r1\": {\"rank\": 3, \"state\": 1, \"desc\": \"战力排名前十得奖励\", \"enable\": 1, \"order\": 21, \"title\": \"战力排行\", \"title_short\": \"战力榜\"}}}, \"ActRank.reward\": {}, " +
            "\"ActTarget.getinfo\": {\"list\": [{\"id\": 1, \"num\": 5, \"max\": 10}, {\"id\": 2, \"num\": 1, \"max\": 1}], \"end_time\": 1796688000}, " +
            "\"ActTarget.reward\": {\"id\": 3, \"num\": 1, \"max\": 10, \"oldid\": 2}, \"ActVersion.getinfo\": {\"list\": [1]}, \"ActVersion.reward\": {\"id\": 2}");
        const string A = "IndexMain/parent/ActivityPanel", T = A + "/TargetPanel/list/grid/itemObject(Clone)", V = A + "/VersionPanel/list/table/itemObject(Clone)";
        Play.Click("IndexMain/parent/IndexPanel/activityBtn");
        Play.Click(A + "/btn4");
        // T resolves through Play.Find to the last row, the finished target 2.
        Assert.True(Play.Until(() => Play.Text(T + "/countTxt") == "[00ff00]1 / 1[-]"));
        // The first row, target 1 at 5 of 10, has no active claim button.
        Assert.Null(Row(T, 1, "getBtn"));
        Play.Click(T + "/getBtn");
        // After the reward, the same row shows the next target given by id 3 in the answer.
        Assert.True(Play.Until(() => Play.Text(T + "/titleTxt") == "[ffffff]进行十次召唤[-]"));

        Play.Click(A + "/btn10");
        // The last version row has no claim button; the wait covers both conditions together.
        Assert.True(Play.Until(() => Play.Text(V + "/titleTxt") == "版本1.0.0 (2026-11-01)" && Play.Find(V + "/getBtn") == null));
        // SendMessage reaches the first row directly, because a path click would hit the last row.
        // This claim sends id 2.
        Row(V, 1, "getBtn").SendMessage("OnClick");
        Assert.True(Play.Until(() => Row(V, 1, "getBtn") == null));

        // btn21 takes its number from order 21 of the r1 entry and is waited for, since it depends
        // on the rank answer.
        Assert.True(Play.Until(() => Play.Find(A + "/grid/btn21") != null));
        Play.Click(A + "/grid/btn21");
        const string R = A + "/wonderRankPanel/list/grid/itemObject(Clone)";
        Assert.Equal("我的排名: 3", Play.Text(A + "/wonderRankPanel/rankTxt"));
        // At rank 3, the first box row (start 1) is shown but disabled.
        Assert.False(Row(R, 1, "getBtn").GetComponent<UIButton>().isEnabled);
        Assert.Equal("勇者小明", Play.Text(R + "/countTxt"));
        // The last row (start 3) is claimable. Its button goes at once, before the request is
        // seen, and the request is polled next with type r1.
        Play.Click(R + "/getBtn");
        Assert.Null(Play.Find(R + "/getBtn"));
        Assert.True(Play.Until(() => server.Requests.Contains("ActRank.reward {\"type\":\"r1\"}")));
        Assert.Equal(new[] { "ActTarget.reward {\"id\":2}", "ActVersion.reward {\"id\":2}" }, server.Requests.FindAll(r => r.StartsWith("ActTarget.reward") || r.StartsWith("ActVersion.reward")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J50QuickRiseOpensFromTheCatchUpEntryTheServerShowsAndBuysAfterTheDiamondDialog()
    {
        GameServer server = IndexTests.LoginToIndex(5, "\"ActCatchup.do\": {}");
        // The entry is absent until the server pushes ActCatchup.info.
        Assert.Null(Play.Find("IndexMain/parent/IndexPanel/giftBtn10"));
        server.Push("ActCatchup.info", "{\"level_hi\": 50, \"level\": 30}");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/IndexPanel/giftBtn10") != null));
        Play.Click("IndexMain/parent/IndexPanel/giftBtn10");
        // The high level comes from level_hi 50 and the button text from level 30.
        Assert.Equal("服务器最高等级: 50", Play.Text("IndexMain/parent/QuickRisePanel/highTxt"));
        Assert.Equal("升到30级", Play.Text("IndexMain/parent/QuickRisePanel/btnGoToTxt"));
        Play.Click("IndexMain/parent/QuickRisePanel/goToBtn");
        // goToBtn alone sends nothing; the purchase waits for the dialog's okBtn.
        Assert.Empty(server.Requests.FindAll(r => r.StartsWith("ActCatchup.do")));
        Play.Click("DiamondsDialog/okBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/QuickRisePanel") == null));
        // After the purchase, both the panel and its main-screen entry are gone.
        Assert.Null(Play.Find("IndexMain/parent/IndexPanel/giftBtn10"));
        Assert.Contains("ActCatchup.do", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J50MealExchangeAndQuestionnaireSendTheirRequestsAndShowTheResults()
    {
        // The FriendWar list is built with six members, ids 30001 to 30006, from
        // Enumerable.Range(1, 6). The exchange answer's change sets friendship to 80.
        GameServer server = IndexTests.LoginToIndex(5, Wonder + ", \"ActRank.getinfo\": {\"ranks\": {}}, \"ActMeal.getinfo\": {\"list\": {}, \"online\": 10, \"tips\": 1}, \"ActMeal.reward\": {\"id\": 2}, " +
            "\"FriendWar.getinfo\": {\"expire\": 1765040000, \"list\": [" + string.Join(", ", System.Linq.Enumerable.Range(1, 6).Select(i => "{\"id\": \"3000" + i + "\", \"name\": \"剑士\", \"level\": 10, \"cpi\": 2000, \"quality\": 2}")) + "]}, \"FriendWar.exchange\": {\"data\": {}, \"change\": {\"role\": {\"friendship\": 80}}}, " +
            "\"ActVote.getinfo\": {\"title\": \"玩家问卷\", \"info\": \"你最喜欢哪位英雄?\", \"state\": 1, \"end_time\": 1796688000}, \"ActVote.vote\": {}");
        const string M = "IndexMain/parent/ActivityPanel/MealPanel/list/grid/itemObject(Clone)", E = "IndexMain/parent/ExchangePanel", Q = "IndexMain/parent/QuestionnairePanel";
        Play.Click("IndexMain/parent/IndexPanel/activityBtn");
        Play.Click("IndexMain/parent/ActivityPanel/btn3");
        // M resolves to the last meal row. The first row, reached through Row, holds the time
        // window and the claim button.
        Assert.True(Play.Until(() => Play.Text(M + "/titleTxt") == "在线30分钟"));
        Assert.Equal("18:00-20:00", Row(M, 1, "titleTxt").GetComponent<UILabel>().text);
        // The click is sent to the first row directly because a path click would reach the last
        // one; it claims id 2.
        Row(M, 1, "getBtn").SendMessage("OnClick");
        Assert.True(Play.Until(() => Row(M, 1, "getBtn") == null));
        Play.Click("IndexMain/parent/ActivityPanel/returnBtn");

        Play.Click("IndexMain/parent/IndexPanel/friendFightBtn");
        Play.Click("IndexMain/parent/FriendFightPanel/exchangeBtn");
        Assert.Equal("[00C0FF]经验书[-] X 5", Play.Text(E + "/scroll/grid/itemObject(Clone)/nameTxt"));
        // The price is red at 0 friendship and turns green once the exchange answer sets 80, which
        // covers the 50 needed.
        Assert.Equal("[ff0000]0[-]/50友情点", Play.Text(E + "/scroll/grid/itemObject(Clone)/prizeTxt1"));
        Play.Click(E + "/scroll/grid/itemObject(Clone)/okBtn");
        Assert.True(Play.Until(() => Play.Text(E + "/bg1/firend/firendTxt") == "80"));
        Assert.Equal("[00ff00]80[-]/50友情点", Play.Text(E + "/scroll/grid/itemObject(Clone)/prizeTxt1"));
        Play.Click(E + "/returnBtn");

        Play.Click("IndexMain/parent/IndexPanel/questionnaireBtn");
        Assert.True(Play.Until(() => Play.Text(Q + "/describeTxt2") == "你最喜欢哪位英雄?"));
        // The eight-character answer is refused with the five-character tip and sends nothing.
        Play.Type(Q + "/Sprite/dialogTxt", "艾伦和莉娜都喜欢");
        Play.Click(Q + "/gotoBtn");
        Assert.True(Tipped("答案不能超过5个字"));
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("ActVote.vote"));
        // A two-character answer passes and is sent as the vote field, after which the submit
        // button goes.
        Play.Type(Q + "/Sprite/dialogTxt", "艾伦");
        Play.Click(Q + "/gotoBtn");
        Assert.True(Play.Until(() => Play.Find(Q + "/gotoBtn") == null));
        Assert.Equal(new[] { "ActMeal.reward {\"id\":2}", "FriendWar.exchange {\"id\":1}", "ActVote.vote {\"vote\":\"艾伦\"}" },
            server.Requests.FindAll(r => r.StartsWith("ActMeal.reward") || r.StartsWith("FriendWar.exchange") || r.StartsWith("ActVote.vote")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J50TheMerchantBuysForCoinsAtOnceAndForDiamondsAfterTheDialogAndMarksTheGoodsBought()
    {
        // ActGoblin.buy gets two answers in call order: the first serves the coin purchase and
        // sets coins to 13000, the second serves the diamond purchase.
        GameServer server = IndexTests.LoginToIndex(5, Wonder + ", \"ActRank.getinfo\": {\"ranks\": {}}, \"ActGoblin.getinfo\": {\"num\": 1, \"buy\": 0, \"list\": {\"1\": \"1\", \"2\": \"1\"}}, " +
            "\"ActGoblin.buy\": [{\"data\": {\"id\": 1}, \"change\": {\"role\": {\"coin\": 13000}}}, {\"id\": 2}]");
        const string G = "IndexMain/parent/ActivityPanel/MerchantPanel/grid";
        Play.Click("IndexMain/parent/IndexPanel/activityBtn");
        Play.Click("IndexMain/parent/ActivityPanel/btn1");
        Assert.True(Play.Until(() => Play.Text(G + "/item1/nameTxt") == "[00FF00]体力药水[-] x20"));
        // The coin purchase is sent at once, with no dialog.
        Play.Click(G + "/item1/useBtn");
        Assert.True(Play.Until(() => Play.Text(G + "/item1/getTxt") == "已购买"));
        Assert.Equal("13000", Play.Text("IndexMain/parent/IndexPanel/resPanel/coinTxt"));
        Play.Click(G + "/item2/sellBtn");
        Assert.Equal("确定花费50钻石购买[00C0FF]经验书[-]吗?", Play.Text("DiamondsDialog/context"));
        // While the dialog is open, only the coin purchase has been sent.
        Assert.Equal(new[] { "ActGoblin.buy {\"id\":1}" }, server.Requests.FindAll(r => r.StartsWith("ActGoblin.buy")));
        Play.Click("DiamondsDialog/okBtn");
        // Confirming sends id 2 and replaces sellBtn with getTxt.
        Assert.True(Play.Until(() => Play.Find(G + "/item2/getTxt") != null));
        Assert.Null(Play.Find(G + "/item2/sellBtn"));
        Assert.Equal(new[] { "ActGoblin.buy {\"id\":1}", "ActGoblin.buy {\"id\":2}" }, server.Requests.FindAll(r => r.StartsWith("ActGoblin.buy")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J51TheAdventureGuideShowsThePowerAndTheArenaLevelAndOpensTheStrategies()
    {
        GameServer server = IndexTests.LoginToIndex(5, "\"Guide.getinfo\": {\"arena_id\": 1, \"arena_rank\": 12, \"cpi\": 5000}");
        Play.Click("IndexMain/parent/IndexPanel/guideBtn");
        // The power comes from cpi 5000 in the Guide.getinfo answer.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/AdventureGuidePanel/descTxt") == "战力: 5000"));
        Assert.Equal("竞技场: 10", Play.Text("IndexMain/parent/AdventureGuidePanel/arenaTxt"));
        Play.Click("IndexMain/parent/AdventureGuidePanel/strategyBtn");
        const string S = "IndexMain/parent/AllStrategyPanel";
        Assert.Equal("下一篇: 竞技场阵容", Play.Text(S + "/nextTxt"));
        Assert.Equal("竞技场阵容", Play.Text(S + "/allStrategyScrollView/grid/itemObject(Clone)/titleTxt"));
        // Opening an article shows its title and formation answers, and removes the next-article
        // link.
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
        // Template for the RoleExplore.start answer. CROSS becomes 0 for the start itself, and 1,
        // 2 and 3 in the pushes that come with the three event answers, one per event step.
        const string Start = "{\"id\": 1, \"openid\": 1, \"cross\": CROSS, \"first\": 0, \"startTime\": 0, \"point\": 100, \"boxPoint\": 0, \"boxTime\": 0}";
        GameServer server = IndexTests.LoginToIndex(5, "\"RoleExplore.start\": " + Start.Replace("CROSS", "0") + ", \"RoleExplore.event\": [" +
            "{\"data\": {}, \"push\": {\"RoleExplore.start\": " + Start.Replace("CROSS", "1") + "}}, {\"data\": {}, \"push\": {\"RoleExplore.start\": " + Start.Replace("CROSS", "2") + "}}, " +
            "{\"data\": {}, \"push\": {\"RoleExplore.start\": " + Start.Replace("CROSS", "3") + "}}]");
        // The right button first shows fightNotenoughPanel, whose goBtn carries on into the
        // adventure.
        Play.Click("IndexMain/adventrue/newRightBtn");
        Assert.Equal("翡翠平原", Play.Text("IndexMain/fightNotenoughPanel/title"));
        Play.Click("IndexMain/fightNotenoughPanel/goBtn");
        // the stage the role logged in on shows until the start's answer brings its first event
        Assert.True(Play.Until(() => Play.Text("IndexMain/adventrue/mapNameTxt") == "1-1 新手村" && Play.Find("IndexMain/adventrue/eventBtn").GetComponent<UISprite>().spriteName == "Eventall"));
        Play.Click("IndexMain/adventrue/eventBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/TalkPanel/talkTxt") == "勇者, 前面的森林里有怪物出没"));
        Play.Click("IndexMain/parent/TalkPanel/okBtn");
        Assert.Equal("我这就去看看", Play.Text("IndexMain/parent/TalkPanel/talkTxt"));
        Play.Click("IndexMain/parent/TalkPanel/okBtn");
        // Finishing the talk marks stone1 done after the first event answer.
        Assert.True(Play.Until(() => Play.Find("IndexMain/adventrue/stone1").GetComponent<UISprite>().spriteName == "Eventpointfinsh"));
        Play.Click("IndexMain/adventrue/eventBtn");
        Assert.Equal("能给我一些金币吗?", Play.Text("IndexMain/parent/GivePanel/talkTxt"));
        Play.Click("IndexMain/parent/GivePanel/giveBtn1");
        // The gift choice completes the second event and marks stone2.
        Assert.True(Play.Until(() => Play.Find("IndexMain/adventrue/stone2").GetComponent<UISprite>().spriteName == "Eventpointfinsh"));
        Play.Click("IndexMain/adventrue/eventBtn");
        Assert.Equal("发现了一个宝箱", Play.Text("IndexMain/parent/ChestPanel/talkTxt"));
        Play.Click("IndexMain/parent/ChestPanel/bigChest");
        // After the chest, the event button turns to the next-world sprite.
        Assert.True(Play.Until(() => Play.Find("IndexMain/adventrue/eventBtn").GetComponent<UISprite>().spriteName == "Eventnextworld"));
        // getinfo comes before the start, and the event index rises by one for each step.
        Assert.Equal(new[] { "RoleExplore.getinfo", "RoleExplore.start {\"id\":1}", "RoleExplore.event {\"index\":1}", "RoleExplore.event {\"index\":2}", "RoleExplore.event {\"index\":3}" }, server.Requests.FindAll(r => r.StartsWith("RoleExplore")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
