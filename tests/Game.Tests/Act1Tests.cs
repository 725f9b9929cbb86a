/*
 * UI tests that log in to the Index screen with canned server replies keyed by request name, open
 * activity panels by clicking hierarchy paths, and check the labels and button states built from
 * those replies. Play.Until polls a condition and returns whether it came true, so each
 * Assert.True around it waits for asynchronous replies. GameServer records every request as its
 * name plus any JSON body, and most tests compare the filtered list of these strings to pin both
 * which requests were sent and their order. Most tests end by requiring Engine.Errors to be empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Activities I: festival, gold activities, act four, luck cards, fortune cat, magic girl, anniversary,
/// colour diamond and card collect, each opened from Index.</summary>
public class Act1Tests
{
    /// <summary>
    /// Hierarchy prefix under which the Index panel and every activity panel opened from it are
    /// found; each test builds its own panel path on top of it.
    /// </summary>
    private const string P = "IndexMain/parent/";

    /// <summary>
    /// Returns true when any UILabel under the TipsManager instance has exactly this text, so a tip
    /// is only detected if its wording matches character for character.
    /// </summary>
    private static bool Tipped(string text)
    {
        return System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == text);
    }

    [Fact]
    public void J43TheFestivalShowsItsCalendarGiftShopAndPrayInfoAndSendsTheirRequests()
    {
        // Each key is a request name and its value is the reply for that request. The calendar
        // reply gives a prayer total of 3, the day 12.10 already done, counter box 1 claimed and
        // box 3 reached but unclaimed, and the shop item allows 0 of 3 exchanges so far.
        GameServer server = IndexTests.LoginToIndex(5, "\"ActFestival.getinfo\": {\"id\": \"f1\", \"title\": \"春节祈福\", \"desc\": \"新春佳节\", \"start_time\": \"2026-12-01\", \"end_time\": \"2026-12-31\"}, " +
            "\"ActFestival.calendar\": {\"title\": \"十二月\", \"today\": \"12.11\", \"space\": 0, \"calendar\": [\"12.10\", \"12.11\"], \"daily\": {\"12.10\": \"3:1001:1\", \"12.11\": \"3:1001:2\"}, " +
            "\"counter\": {\"1\": \"3:1001:1\", \"3\": \"3:1001:2\", \"5\": \"3:1001:3\", \"7\": \"3:1001:4\", \"10\": \"3:1001:5\"}, \"daily_done\": [\"12.10\"], \"counter_done\": [1], \"total\": 3, \"list\": {\"12.10\": 1, \"12.11\": 2}}, \"ActFestival.dailyRes\": {\"date\": \"12.11\", \"force\": 0}, " +
            "\"ActFestival.gift\": {\"list\": [\"3:1001:1\", \"3:1001:2\", \"3:1001:3\", \"3:1001:4\"], \"cards\": [], \"done\": []}, \"ActFestival.giftres\": {\"type\": 0}, " +
            "\"ActFestival.shop\": {\"list\": [{\"id\": 7, \"desc\": \"祈福券换体力药水\", \"req\": \"3:1001:2\", \"res\": \"3:1001:5\", \"num\": 0, \"max\": 3, \"discount\": 0, \"total\": 0}]}, " +
            "\"ActFestival.exchange\": {\"id\": 7}, \"ActFestival.prayinfo\": {\"logs\": [\"路人甲 祈福获得 体力药水\"]}, \"ActFestival.pray\": {\"text\": \"\", \"daily\": 0}");
        const string F = P + "ActFestivalPanel/";
        Play.Click(P + "IndexPanel/festivalBtn");
        Assert.True(Play.Until(() => Play.Text(F + "mainPanel/titleTxt") == "春节祈福"));
        Assert.Equal("活动时间: 2026-12-01 ~ 2026-12-31", Play.Text(F + "mainPanel/timeTxt"));

        Play.Click(F + "mainPanel/calendarBtn");
        Assert.True(Play.Until(() => Play.Text(F + "calendarPanel/monthTxt") == "十二月"));
        // The count here is the calendar reply's total of 3.
        Assert.Equal("累计祈福 3 次", Play.Text(F + "calendarPanel/prayNumTxt"));
        // Box 1 is in counter_done, so it shows as claimed, while box 2 is reached by the total of
        // 3 but not yet claimed, so it is lit.
        Assert.NotNull(Play.Find(F + "calendarPanel/boxBtn1/getedTxt"));
        Assert.NotNull(Play.Find(F + "calendarPanel/boxBtn2/roundLight"));
        // Item (1) is 12.10, which is in daily_done, so its box is already open. Item (2) is
        // today, 12.11, whose daily reward 3:1001:2 ends in 2, giving the x2 label.
        Assert.Equal("case-open", Play.Find(F + "calendarPanel/Grid/item (1)/boxSp").GetComponent<UISprite>().spriteName);
        Assert.Equal("Prayer\ntime  x2", Play.Text(F + "calendarPanel/Grid/item (2)/prayTxt"));
        // Clicking today's day sends dailyRes with that date, and the reply reopens its box.
        Play.Click(F + "calendarPanel/Grid/item (2)");
        Assert.True(Play.Until(() => Play.Find(F + "calendarPanel/Grid/item (2)/boxSp").GetComponent<UISprite>().spriteName == "case-open"));
        Play.Click(F + "calendarPanel/closeBtn");

        Play.Click(F + "mainPanel/gifBtn");
        Assert.True(Play.Until(() => Play.Find(F + "giftPanel/item1/getBtn1") != null));
        // The second gift entry, 3:1001:2, ends in a count of 2, shown here as x2.
        Assert.Equal("x2", Play.Text(F + "giftPanel/item2/Grid2/ItemBox1/countTxt"));
        Assert.NotNull(Play.Find(F + "giftPanel/item2/rechargeBtn2"));
        Play.Click(F + "giftPanel/item1/getBtn1");
        Assert.True(Play.Until(() => Play.Find(F + "giftPanel/item1/getedTxt1") != null));
        Play.Click(F + "giftPanel/closeBtn");

        Play.Click(F + "mainPanel/exchangeBtn");
        const string Item = F + "shopPanel/scrollView/grid/itemObject(Clone)/";
        // With max 3 and num 0, all 3 exchanges remain. After the exchange reply below, one is
        // used and the label reads 2/3.
        Assert.True(Play.Until(() => Play.Text(Item + "countTxt") == "[00FF00]剩余 3/3"));
        Play.Click(Item + "exchangeBtn");
        // The confirmation cost of 2 is the count field of the shop item's req, 3:1001:2. The
        // request is only sent after the dialog's ok button is pressed.
        Assert.Equal("花费 2 体力药水 兑换, 确定吗?", Object.FindObjectOfType<DiamondsDialog>().context.text);
        Play.Click("DiamondsDialog/okBtn");
        Assert.True(Play.Until(() => Play.Text(Item + "countTxt") == "[00FF00]剩余 2/3"));
        Play.Click(F + "shopPanel/closeBtn");

        Play.Click(F + "mainPanel/prayBtn");
        Assert.True(Play.Until(() => Play.Text(F + "prayPanel/tipsGrid/tipTxt1") == "路人甲 祈福获得 体力药水"));
        Play.Click(F + "prayPanel/wish1/buttonBtn1");
        // Waits for the request itself, since the pray reply has an empty text and there is no
        // label to check.
        Assert.True(Play.Until(() => server.Requests.Contains("ActFestival.pray {\"type\":1}")));
        // The filter drops every request whose text contains info or pray, so getinfo, prayinfo
        // and pray are left out and only the steps clicked above are compared, in the order they
        // were clicked.
        Assert.Equal(new[] { "ActFestival.calendar", "ActFestival.dailyRes {\"date\":\"12.11\"}", "ActFestival.gift", "ActFestival.giftres {\"type\":0}", "ActFestival.shop", "ActFestival.exchange {\"id\":7}" },
            server.Requests.FindAll(r => r.StartsWith("ActFestival.") && !r.Contains("info") && !r.Contains("pray")));
        // The failure message joins the logged engine errors, so a failing run shows what went
        // wrong.
        Assert.True(UnityEngine.Engine.Errors.Count == 0, string.Join("\n", UnityEngine.Engine.Errors));
    }

    /// <summary>
    /// Shared gold-activity replies. The wish list is built with ten entries, ids 1 to 10, each
    /// rewarding 3:1001 with a count equal to its id. Sign day 1 and day 2 differ only in state and
    /// reward.
    /// </summary>
    private static readonly string GoldSign = "\"ActGoldSign.getinfo\": {\"id\": \"g1\", \"start_time\": 1796774400, \"end_time\": 1797379200, \"day\": 2, \"kind\": 1, \"wish_num\": 0, \"wish_req\": \"9:gold:20\", " +
        "\"wish_list\": [" + string.Join(", ", System.Linq.Enumerable.Range(1, 10).Select(i => "{\"id\": " + i + ", \"res\": \"3:1001:" + i + "\", \"done\": 0}")) + "], " +
        "\"sign\": [{\"day\": 1, \"req\": \"9:gold:10\", \"res\": \"3:1001:1\", \"state\": 4}, {\"day\": 2, \"req\": \"9:gold:10\", \"res\": \"3:1001:2\", \"state\": 2}], \"pro_sign\": [], " +
        "\"pro_gift\": [{\"id\": 1, \"type\": 1, \"num\": 1, \"max\": 1, \"req\": \"9:gold:30\", \"res\": \"3:1002:1\", \"state\": 1}, {\"id\": 2, \"type\": 2, \"num\": 1, \"max\": 3, \"req\": \"\", \"res\": \"3:1002:2\", \"state\": 0}, {\"id\": 3, \"type\": 2, \"num\": 1, \"max\": 5, \"req\": \"\", \"res\": \"3:1002:3\", \"state\": 0}], " +
        "\"active\": [{\"id\": 1, \"desc\": \"登录 3 天\", \"res\": \"3:1001:5\", \"num\": 3, \"max\": 3, \"state\": 1}], \"recharge\": [{\"id\": 1, \"pay_id\": 4, \"amount\": 60, \"state\": 0, \"res\": \"3:1001:10\"}]}, " +
        "\"ActGoldSign.sign\": {\"day\": 2}, \"ActGoldSign.prosign\": {\"day\": 2, \"num\": 2}, \"ActGoldSign.gift\": {}, \"ActGoldSign.wish\": {\"id\": 2, \"num\": 1, \"req\": \"9:gold:20\"}, " +
        "\"ActGoldSign.shop\": {\"list\": [{\"id\": 1, \"req\": \"3:1001:10\", \"res\": \"3:1002:1\", \"total\": 0, \"num\": 0, \"max\": 5, \"discount\": 0, \"des\": \"体力药水换经验书\"}]}, \"ActGoldSign.exchange\": {\"id\": 1, \"num\": 1}";

    [Fact]
    public void J44TheGoldActivitiesShowSignLuxAimWishAndExchangeAndSendEachRequest()
    {
        GameServer server = IndexTests.LoginToIndex(5, GoldSign);
        const string G = P + "ActGoldPanel/";
        Play.Click(P + "IndexPanel/goldBtn");
        // Waits for the sign list to be built from getinfo before reading the panel title.
        Assert.True(Play.Until(() => Play.Text(G + "signPanel/scrollView/grid/1002/titleTxt") == "12月10日 签到"));
        Assert.Equal("金币福利", Play.Text(G + "title"));
        Play.Click(G + "signPanel/scrollView/grid/1002/getBtn");
        // The sign reply for day 2 makes the list redraw that row as claimed.
        Assert.True(Play.Until(() => Play.Find(G + "signPanel/scrollView/grid/4002/getedTxt") != null));

        Play.Click(G + "tabBtn2");
        // The second luxury gift has num 1 of max 3. After the first gift is claimed, the reply's
        // num of 2 makes it read 2/3.
        Assert.Equal("[40F3FF](1/3)", Play.Text(G + "luxPanel/item2/numTxt2"));
        Play.Click(G + "luxPanel/item1/getBtn");
        Assert.True(Play.Until(() => Play.Text(G + "luxPanel/item2/numTxt2") == "[40F3FF](2/3)"));

        Play.Click(G + "tabBtn3");
        // The active task has num 3 of max 3, so it shows as complete and can be claimed.
        Assert.Equal("[00FF00]3/3", Play.Text(G + "aimPanel/scrollView/grid/1001/numTxt"));
        Play.Click(G + "aimPanel/scrollView/grid/1001/getBtn");
        Assert.True(Play.Until(() => Play.Find(G + "aimPanel/scrollView/grid/3001/getedTxt") != null));

        Play.Click(G + "tabBtn5");
        // The amount 20 is the count field of wish_req, 9:gold:20.
        Assert.Equal("需要 20 钻石", Play.Text(G + "wishPanel/needTxt"));
        Play.Click(G + "wishPanel/wishBtn");
        Play.Click("DiamondsDialog/okBtn");
        // The wish reply names id 2, so only the second wish item gets the obtained sign.
        Assert.True(Play.Until(() => Play.Find(G + "wishPanel/items/item2/getSign") != null));

        Play.Click(G + "exchangeBtn");
        const string Item = G + "exchangePanel/scrollView/grid/itemObject(Clone)/";
        Assert.True(Play.Until(() => Play.Text(Item + "titleTxt") == "体力药水换经验书"));
        Play.Click(Item + "exchangeBtn");
        Play.Click("DiamondsDialog/okBtn");
        // The exchange item has max 5 and num 0; one exchange leaves 4 of 5.
        Assert.True(Play.Until(() => Play.Text(Item + "countTxt") == "[00FF00]剩余 4/5"));
        // Pins the exact bodies. prosign sends only the day, gift sends an int field of 1, and
        // wish and shop go out with no body at all.
        Assert.Equal(new[] { "ActGoldSign.getinfo", "ActGoldSign.sign {\"day\":2}", "ActGoldSign.prosign {\"day\":2}", "ActGoldSign.gift {\"int\":1}", "ActGoldSign.wish", "ActGoldSign.shop", "ActGoldSign.exchange {\"id\":1}" },
            server.Requests.FindAll(r => r.StartsWith("ActGoldSign.")));
        Assert.True(UnityEngine.Engine.Errors.Count == 0, string.Join("\n", UnityEngine.Engine.Errors));
    }

    [Fact]
    public void J44TheGoldHeroShowsItsHeroAndClaimsOnlyADoneTarget()
    {
        // The first hero target has state 0 and the second has state 1, so only the second can be
        // claimed.
        GameServer server = IndexTests.LoginToIndex(5, "\"ActGoldenHero.getinfo\": {\"end_time\": 1797379200, \"list\": [{\"index\": 0, \"name\": \"艾伦\", \"title\": \"集齐骑士艾伦\", \"heroid\": 101, \"desc\": \"获得艾伦即可领取\", \"res\": \"3:1001:10\", \"state\": 0}, " +
            "{\"index\": 1, \"name\": \"莉娜\", \"title\": \"集齐精灵莉娜\", \"heroid\": 102, \"desc\": \"获得莉娜即可领取\", \"res\": \"3:1002:5\", \"state\": 1}]}, \"ActGoldenHero.reward\": {}");
        const string H = P + "ActGoldheroPanel/";
        Play.Click(P + "IndexPanel/giftBtn14");
        Assert.True(Play.Until(() => Play.Text(H + "nameTxt") == "集齐骑士艾伦"));
        // The first target's state 0 produces the unfinished suffix and disables the claim button.
        Assert.Equal("获得 [E040FF]艾伦[-] (未完成)", Play.Text(H + "targetTxt"));
        Assert.False(Play.Find(H + "getBtn").GetComponent<UIButton>().isEnabled);
        Play.Click(H + "tabBtn2");
        Assert.Equal("集齐精灵莉娜", Play.Text(H + "nameTxt"));
        // Clicking the disabled button on the first tab is never tried. The request list below
        // still shows that only index 1 was ever claimed.
        Play.Click(H + "getBtn");
        Assert.True(Play.Until(() => Play.Find(H + "getTxt") != null));
        Assert.Equal(new[] { "ActGoldenHero.getinfo", "ActGoldenHero.reward {\"index\":1}" }, server.Requests.FindAll(r => r.StartsWith("ActGoldenHero.")));
        Assert.True(UnityEngine.Engine.Errors.Count == 0, string.Join("\n", UnityEngine.Engine.Errors));
    }

    /// <summary>
    /// Shared luck-card replies. The start reply carries a push of LuckCard.notify inside it, so
    /// the card result reaches the panel as a pushed message rather than as the start reply's own
    /// data. Exploring costs the 50 in req_1 for a single try.
    /// </summary>
    private const string LuckCard = "\"LuckCard.getinfo\": {\"req\": \"3:1001:1\", \"id\": 1, \"pay_id\": 4, \"res\": \"9:gold:60\", \"res_extra\": \"\", \"count\": 100, \"logs\": [], \"wish\": []}, " +
        "\"LuckCard.start\": {\"data\": {}, \"push\": {\"LuckCard.notify\": {\"req\": \"3:1001:1\", \"type\": 1, \"level\": 3, \"id\": 2, \"multi\": 2, \"desc\": \"三条! 积分翻倍\", \"res\": \"9:gold:120\", \"pay_id\": 4, \"next_res\": \"9:gold:60\", \"res_extra\": \"\", \"count\": 220}}}, " +
        "\"LuckCard.shop\": {\"num\": 2, \"req_1\": \"9:gold:50\", \"req_2\": \"9:gold:450\", \"reqnum\": 10, \"ensure\": \"3:1002:1\"}, \"LuckCard.search\": {\"type\": 1, \"reslist\": [\"3:1001:2\"]}";

    [Fact]
    public void J45ActFourAndTheLuckCardsShowTheirAnswersAndSendAfterTheirChecks()
    {
        // The first argument is 12 here against 5 in the other luck-card test, and this clears the
        // explore level limit that test trips on. RoleItem.list gives 5 of item 1001, which covers
        // the draw's req of 3:1001:1.
        GameServer server = IndexTests.LoginToIndex(12, LuckCard + ", \"RoleItem.list\": {\"list\": [{\"id\": 1, \"sysid\": \"1001\", \"num\": 5}]}, " +
            "\"ActMall.getinfo\": {\"start_time\": 1796774400, \"end_time\": 1797379200, \"title\": \"\", \"desc\": \"\", \"icon\": \"\", \"list\": [{\"id\": 1, \"req\": \"9:gold:100\", \"res\": \"3:1002:5\", \"total\": 0, \"num\": 0, \"max\": 3, \"discount\": 0, \"desc\": \"钻石换经验书\"}]}, " +
            "\"ActMall.exchange\": {\"count\": 1}");
        const string A = P + "ActFourPanel/";
        Play.Click(P + "IndexPanel/actFourBtn");
        Assert.True(Play.Until(() => Play.Text(A + "scrollView/grid/itemObject(Clone)/titleTxt") == "钻石换经验书"));
        Assert.Equal("水晶商城", Play.Text(A + "titleTxt"));
        Play.Click(A + "scrollView/grid/itemObject(Clone)/exchangeBtn");
        // The price 100 comes from the mall item's req of 9:gold:100.
        Assert.Equal("花费 100 钻石 兑换, 确定吗?", Object.FindObjectOfType<DiamondsDialog>().context.text);
        Play.Click("DiamondsDialog/cancelBtn");
        // Waits a short while after cancelling so that a wrongly sent exchange request would have
        // time to show up in the list checked next.
        Play.Wait(0.3f);
        Assert.DoesNotContain("ActMall.exchange {\"id\":1}", server.Requests);
        Play.Click(A + "scrollView/grid/itemObject(Clone)/exchangeBtn");
        Play.Click("DiamondsDialog/okBtn");
        // The exchange reply's count of 1 against max 3 gives 2/3.
        Assert.True(Play.Until(() => Play.Text(A + "scrollView/grid/itemObject(Clone)/countTxt") == "[00FF00]2/3"));
        Play.Click(A + "closeBtn");

        const string L = P + "LuckCardPanel/";
        Play.Click(P + "IndexPanel/luckCardBtn");
        Assert.True(Play.Until(() => Play.Text(L + "package1Txt") == "积分 90 可领"));
        Assert.Equal("¥6", Play.Text(L + "priceTxt"));
        Play.Click(L + "choseBtn");
        // The second argument of 10 gives this wait a longer limit, since the card result comes
        // through the pushed notify after the draw.
        Assert.True(Play.Until(() => Play.Text(L + "cardPanel/contentTxt") == "三条! 积分翻倍", 10));
        Assert.Equal("第一次选牌", Play.Text(L + "cardPanel/titileTxt"));
        Play.Click(L + "exploreBtn");
        Assert.True(Play.Until(() => Play.Text(L + "explorePanel/descTxt3") == "今日探索 2/20"));
        Play.Click(L + "explorePanel/onceBtn");
        Assert.Equal("花费 50 钻石探索, 确定吗?", Object.FindObjectOfType<DiamondsDialog>().context.text);
        Play.Click("DiamondsDialog/okBtn");
        // Waits for the search request, since exploring is confirmed through the diamond dialog
        // before it is sent.
        Assert.True(Play.Until(() => server.Requests.Contains("LuckCard.search {\"type\":1}")));
        // Only the first four luck-card requests are compared, so any later requests do not fail
        // the test.
        Assert.Equal(new[] { "LuckCard.getinfo", "LuckCard.start {\"id\":1}", "LuckCard.shop", "LuckCard.search {\"type\":1}" }, server.Requests.FindAll(r => r.StartsWith("LuckCard.")).GetRange(0, 4));
        Assert.True(UnityEngine.Engine.Errors.Count == 0, string.Join("\n", UnityEngine.Engine.Errors));
    }

    [Fact]
    public void J45TheLuckCardsExploreNeedsTheLevelAndTheDrawWithoutATicketGoesToTheUnpaidBilling()
    {
        // Logs in with no RoleItem list, so the role holds none of the 3:1001 ticket the draw
        // needs.
        GameServer server = IndexTests.LoginToIndex(5, LuckCard);
        const string L = P + "LuckCardPanel/";
        Play.Click(P + "IndexPanel/luckCardBtn");
        Assert.True(Play.Until(() => Play.Text(L + "limitTxt") == "10 级开放"));
        Play.Click(L + "exploreBtn");
        // The level check fails before any request is made, so explore shows a tip and sends
        // nothing.
        Assert.True(Tipped("等级不足, 暂不能探索"));
        Play.Click(L + "choseBtn");
        // Without a ticket the draw goes to billing, which ends with the unpaid tip instead of
        // sending LuckCard.start; the single getinfo in the request list below confirms this.
        Assert.True(Play.Until(() => Tipped("支付未完成")));
        Assert.Equal(new[] { "LuckCard.getinfo" }, server.Requests.FindAll(r => r.StartsWith("LuckCard.")));
    }

    [Fact]
    public void J45TheFortuneCatKnocksFreeThenForDiamondsAndItsLevelUpShowsCatLevelUpPanel()
    {
        // ActNeko.knock is given a list of two replies, and the test expects exactly two knock
        // requests. The first reply raises the level from 1 to 2 with crit 2, and the second keeps
        // level 2.
        GameServer server = IndexTests.LoginToIndex(5, "\"ActSplendid.getinfo\": {\"list\": []}, \"ActRank.getinfo\": {\"ranks\": {}}, \"ActNeko.getinfo\": {\"level\": 1, \"exp\": 40, \"num\": 2, \"crit\": 1}, \"ActNeko.knock\": [{\"level\": 2, \"exp\": 10, \"num\": 3, \"crit\": 2}, {\"level\": 2, \"exp\": 30, \"num\": 4, \"crit\": 1}]");
        const string C = P + "ActivityPanel/FortuneCatPanel/";
        Play.Click(P + "IndexPanel/activityBtn");
        Play.Click(P + "ActivityPanel/btn13");
        Assert.True(Play.Until(() => Play.Text(C + "freeTxt") == "免费次数: 1"));
        Assert.Equal("x1000", Play.Text(C + "nowTxt"));
        // The level-up panel must not exist before the first knock, so its appearance later is
        // caused by the level going from 1 to 2.
        Assert.Null(Play.Find(C + "levelUpPanel"));
        Play.Click(C + "dagu");
        Assert.True(Play.Until(() => Play.Text(C + "levelTxt") == "Lv.2"));
        Assert.True(Play.Until(() => Play.Find(C + "levelUpPanel") != null));
        Assert.Equal("2", Play.Text(C + "levelUpPanel/tipTxt"));
        Assert.Equal("5000", Play.Text(C + "levelUpPanel/moneyTxt"));
        Assert.Equal("2 倍暴击!", Play.Text(C + "showTxt"));
        // After the free knock is used, the next knock costs diamonds and goes through a
        // confirmation dialog.
        Assert.Equal("花费 20 钻石", Play.Text(C + "freeTxt"));
        Play.Click(C + "dagu");
        Assert.Equal("花费 20 钻石敲鼓, 确定吗?", Object.FindObjectOfType<DiamondsDialog>().context.text);
        Play.Click("DiamondsDialog/okBtn");
        // Waits for both the label and the second knock request, so the check covers the reply to
        // the paid knock and not just the dialog.
        Assert.True(Play.Until(() => Play.Text(C + "freeTxt") == "花费 40 钻石" && server.Requests.FindAll(r => r == "ActNeko.knock").Count == 2));
        Assert.True(UnityEngine.Engine.Errors.Count == 0, string.Join("\n", UnityEngine.Engine.Errors));
    }

    /// <summary>
    /// Builds the getinfo reply. items is spliced in as the body of the word-count object, num is
    /// the number of challenges left, and buy is how many challenges were already bought at the
    /// first level that day.
    /// </summary>
    private static string MagicGirl(string items, int num, int buy)
    {
        return "\"ActMagicalGirl.getinfo\": {\"id\": \"m1\", \"name\": \"\", \"type\": 1, \"skin\": \"\", \"start_time\": 0, \"end_time\": 600000, \"close_time\": 700000, \"chars\": {\"1\": \"魔\", \"2\": \"法\", \"3\": \"少\", \"4\": \"女\"}, " +
            "\"exchange_req\": \"1:1;2:1;3:1;4:1\", \"exchange_res\": \"3:1002:10\", \"res_1\": \"3:1001:1;3:1001:2;3:1001:3\", \"res_2\": \"3:1002:1;3:1002:2\", \"res_3\": \"3:1002:3;3:1002:4\", " +
            "\"npc_1\": \"\", \"npc_2\": \"\", \"npc_3\": \"\", \"cpi_1\": 1000, \"cpi_2\": 2000, \"cpi_3\": 3000, \"items\": {" + items + "}, \"girls\": [2], \"num\": " + num + ", \"buy\": {\"1\": " + buy + ", \"2\": 0, \"3\": 0}}";
    }

    [Fact]
    public void J46TheMagicGirlShowsItsWordsFightsAndExchangesTheWholeWord()
    {
        // All four characters are held once each, so the whole word can be exchanged. Seven buys
        // already made means the next purchases are the 8th and 9th of the day. The exchange reply
        // sets every count back to 0.
        GameServer server = IndexTests.LoginToIndex(5, MagicGirl("\"1\": 1, \"2\": 1, \"3\": 1, \"4\": 1", 3, 7) + ", \"ActMagicalGirl.fire\": {\"succ\": 1, \"level\": 1, \"num\": 1, \"res\": [\"3:1001:1\"], \"item\": {\"3\": 1}}, " +
            "\"ActMagicalGirl.exchange\": {\"items\": {\"1\": 0, \"2\": 0, \"3\": 0, \"4\": 0}}");
        const string M = P + "MagicGirlPanel/";
        Play.Click(P + "IndexPanel/giftBtn11");
        Assert.True(Play.Until(() => Play.Text(M + "word/wordTxt3") == "少"));
        Assert.Equal("[00FF00]1", Play.Text(M + "have/haveTxt4"));
        Assert.Equal("剩余次数: 3", Play.Text(M + "bottomTxt1"));
        Assert.NotNull(Play.Find(M + "magicGirlItem2/pillageBtn1"));
        Assert.True(Play.Find(M + "awardPanel") == null && Play.Find(M + "buyPanel") == null);
        // the 8th and 9th buys of the day cost 80 and 90 diamonds, more than the role has
        Play.Click(M + "addNumBtn1");
        Play.Click(M + "buyPanel/okBtn");
        // Pressing ok with no quantity chosen only shows a tip.
        Assert.True(Tipped("请先选择购买数量"));
        Play.Click(M + "buyPanel/addBtn");
        Play.Click(M + "buyPanel/addBtn");
        // Two adds make 2 buys, and 80 + 90 = 170, which is shown in red and leaves ok disabled.
        Assert.Equal("购买 2 次, 花费 [FF0000]170", Play.Text(M + "buyPanel/descTxt"));
        Assert.False(Play.Find(M + "buyPanel/okBtn").GetComponent<UIButton>().isEnabled);
        Play.Click(M + "buyPanel/cancelBtn");
        Play.Click(M + "magicGirlItem1/challengeBtn1");
        // The fire reply with succ 1 opens the award panel. Its item field of 3 matches the
        // character shown on the next line.
        Assert.True(Play.Until(() => Play.Text(M + "awardPanel/names/nameTxt1") == "[00FF00]体力药水[-]"));
        Assert.Equal("少", Play.Text(M + "awardPanel/wordGrid/wordItem1/wordTxt"));
        Play.Click(M + "exchangeBtn");
        Assert.True(Play.Until(() => Play.Text(M + "have/haveTxt1") == "[FF0000]0"));
        Assert.False(Play.Find(M + "exchangeBtn").GetComponent<UIButton>().isEnabled);
        // getinfo appears twice, with the second one after fire, so the panel reloads its data
        // after a fight and before the exchange.
        Assert.Equal(new[] { "ActMagicalGirl.getinfo", "ActMagicalGirl.fire {\"level\":1}", "ActMagicalGirl.getinfo", "ActMagicalGirl.exchange" }, server.Requests.FindAll(r => r.StartsWith("ActMagicalGirl.")));
        Assert.True(UnityEngine.Engine.Errors.Count == 0, string.Join("\n", UnityEngine.Engine.Errors));
    }

    [Fact]
    public void J46WithoutChallengesTheMagicGirlBuysOneThroughTheDiamondDialogUpToItsDailyLimit()
    {
        // num 0 with buy 0 means a challenge has to be bought first, and the first buy costs 10.
        // The buy reply's buy of 100 then puts the role at the daily limit. fire replies with succ
        // 0, so no award panel opens.
        GameServer server = IndexTests.LoginToIndex(5, MagicGirl("\"1\": 1", 0, 0) + ", \"ActMagicalGirl.buy\": {\"level\": 1, \"num\": 1, \"buy\": 100, \"from\": \"1:1\"}, \"ActMagicalGirl.fire\": {\"succ\": 0}");
        const string M = P + "MagicGirlPanel/";
        Play.Click(P + "IndexPanel/giftBtn11");
        Assert.True(Play.Until(() => Play.Text(M + "bottomTxt1") == "剩余次数: 0"));
        Assert.False(Play.Find(M + "exchangeBtn").GetComponent<UIButton>().isEnabled);
        Play.Click(M + "magicGirlItem1/challengeBtn1");
        Assert.Equal("花费 10 钻石购买 1 次挑战, 确定吗?", Object.FindObjectOfType<DiamondsDialog>().context.text);
        Play.Click("DiamondsDialog/okBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("ActMagicalGirl.fire {\"level\":1}")));
        // After the buy reply reports 100 buys, the add button is disabled.
        Assert.False(Play.Find(M + "addNumBtn1").GetComponent<UIButton>().isEnabled);
        // Zeroes the remaining challenges directly in DataManager so that the next click takes the
        // buy path again, where the daily limit now stops it.
        UnitySingleton<DataManager>.Instance.activity.actMagicGirl.num = 0;
        Play.Click(M + "magicGirlItem1/challengeBtn1");
        Assert.True(Tipped("今日购买挑战次数已达上限"));
        // The buy request carries level, num and from, but not the buy count.
        Assert.Equal(new[] { "ActMagicalGirl.getinfo", "ActMagicalGirl.buy {\"level\":1,\"num\":1,\"from\":\"1:1\"}", "ActMagicalGirl.fire {\"level\":1}" }, server.Requests.FindAll(r => r.StartsWith("ActMagicalGirl.")));
    }

    [Fact]
    public void J46TheAnniversaryShowsTheDaysTasksAndTheExchangeAndClaimsThem()
    {
        // lastDay 2 is the last open day. Task 101 is done and claimable, while task 102 stands at
        // 1 of 3. redTip marks day 2 with state 0, and the exchange item has already been used
        // twice.
        GameServer server = IndexTests.LoginToIndex(5, "\"ActAnniversary.getDayInfo\": {\"lastDay\": 2, \"day\": 1, \"actId\": \"1\", \"list\": [{\"id\": 101, \"num\": 1, \"max\": 1, \"state\": 1}, {\"id\": 102, \"num\": 1, \"max\": 3, \"state\": 0}]}, " +
            "\"ActAnniversary.redTip\": {\"list\": [{\"day\": 2, \"state\": 0}]}, \"ActAnniversary.reward\": {}, \"ActAnniversary.getExchangeInfo\": {\"list\": [{\"id\": 1, \"num\": 2}]}, \"ActAnniversary.exchange\": {\"id\": 1, \"num\": 3}");
        const string A = P + "AnniversaryPanel/";
        Play.Click(P + "IndexPanel/anniversaryBtn");
        Assert.True(Play.Until(() => Play.Text(A + "descTxt") == "周年庆: 每日任务领纪念币, 纪念币兑换好礼"));
        // Day 3 is past lastDay, so its button is disabled.
        Assert.False(Play.Find(A + "day3").GetComponent<UIButton>().isEnabled);
        Assert.True(Play.Until(() => Play.Find(A + "dayTip2") == null && Play.Find(A + "dayTip3") == null && Play.Find(A + "mallBtntip") == null));
        // Rows are reached by child index rather than by path, since they are looked up
        // positionally; child 0 is task 101 and child 1 is task 102.
        Transform grid = Play.Find(A + "Anniversarylist/grid").transform;
        Assert.Equal("[FFFFFFFF]1/3", grid.GetChild(1).Find("countTxt").GetComponent<UILabel>().text);
        Assert.False(grid.GetChild(1).Find("exchangeBtn").GetComponent<UIButton>().isEnabled);
        // Sends OnClick straight to the row's button, because the row is reached by index rather
        // than through a Play.Click path.
        grid.GetChild(0).Find("exchangeBtn").gameObject.SendMessage("OnClick");
        Assert.True(Play.Until(() => grid.GetChild(0).Find("alreadyTxt").gameObject.activeSelf && !grid.GetChild(0).Find("exchangeBtn").gameObject.activeSelf));
        Play.Click(A + "mallBtn");
        Assert.True(Play.Until(() => Play.Text(A + "Anniversarylist/grid/itemObject(Clone)/titleTxt") == "50 纪念币换经验书"));
        // The exchange info's num of 2 is shown against a limit of 3.
        Assert.Equal("2/3", Play.Text(A + "Anniversarylist/grid/itemObject(Clone)/countTxt"));
        Play.Click(A + "Anniversarylist/grid/itemObject(Clone)/exchangeBtn");
        Assert.True(Play.Until(() => Play.Text(A + "Anniversarylist/grid/itemObject(Clone)/alreadyTxt") != null));
        Assert.Null(Play.Find(A + "Anniversarylist/grid/itemObject(Clone)/exchangeBtn"));
        // getDayInfo is sent with day 0 rather than a day number, and reward carries only the task
        // id.
        Assert.Equal(new[] { "ActAnniversary.getDayInfo {\"day\":0}", "ActAnniversary.redTip", "ActAnniversary.reward {\"id\":101}", "ActAnniversary.getExchangeInfo", "ActAnniversary.exchange {\"id\":1}" },
            server.Requests.FindAll(r => r.StartsWith("ActAnniversary.")));
        Assert.True(UnityEngine.Engine.Errors.Count == 0, string.Join("\n", UnityEngine.Engine.Errors));
    }

    [Fact]
    public void J46TheColourDiamondWelfareShowsTheDaysAndClaimsTodaysFreeReward()
    {
        // The getinfo reply gives 2 login days and vip 0.
        GameServer server = IndexTests.LoginToIndex(5, "\"ActManyGold.getinfo\": {\"vip\": 0, \"days\": 2, \"list\": {\"1\": \"3\"}}, \"ActManyGold.reward\": {}");
        const string C = P + "ColorDiamonWelfarePanel/";
        Play.Click(P + "IndexPanel/giftBtn1");
        Assert.True(Play.Until(() => Play.Text(C + "daysTxt") == "已登录 2 天"));
        Assert.Equal("彩钻卡", Play.Text(C + "cardTxt"));
        Assert.Equal("x80", Play.Text(C + "list/grid/1002/goldBox/countTxt"));
        // The monthly-card button stays disabled because vip is 0.
        Assert.False(Play.Find(C + "list/grid/1002/monthSignBtn").GetComponent<UIButton>().isEnabled);
        Assert.False(Play.Find(C + "list/grid/3003/freeSignBtn").GetComponent<UIButton>().isEnabled);
        Play.Click(C + "list/grid/1002/freeSignBtn");
        // Claiming sends the login day and type 1, and the button is removed once the reply
        // arrives.
        Assert.True(Play.Until(() => server.Requests.Contains("ActManyGold.reward {\"day\":2,\"type\":1}")));
        Assert.Null(Play.Find(C + "list/grid/1002/freeSignBtn"));
        Assert.True(UnityEngine.Engine.Errors.Count == 0, string.Join("\n", UnityEngine.Engine.Errors));
    }

    [Fact]
    public void J46TheCardCollectShowsTheCardsDaysAndClaimsTodayAndAMissedDayForDiamonds()
    {
        // The show block is on day 3 with only day 1 claimed, so day 2 is missed and day 3 is
        // today. The two gift replies are returned in order: the first adds day 2 after the
        // make-up claim, and the second adds day 3.
        GameServer server = IndexTests.LoginToIndex(5, "\"ActCollectCard.getinfo\": {\"list\": [{\"id\": 51001, \"urgent\": 0, \"tips\": 1, \"end_time\": 600000}], \"show\": {\"id\": 51001, \"day\": 3, \"daily\": 1, \"done\": 0, \"list\": {\"1\": 1}}}, " +
            "\"ActCollectCard.gift\": [{\"id\": 51001, \"day\": 3, \"daily\": 1, \"done\": 0, \"list\": {\"1\": 1, \"2\": 1}}, {\"id\": 51001, \"day\": 3, \"daily\": 1, \"done\": 0, \"list\": {\"1\": 1, \"2\": 1, \"3\": 1}}]");
        const string G = P + "CardCollectPanel/cardSelect/scrollView/grid/";
        Play.Click(P + "IndexPanel/cardCollectBtn");
        Assert.True(Play.Until(() => Play.Text(P + "CardCollectPanel/titleTxt") == "骑士艾伦"));
        Assert.Equal("[00FF00]1月7日 截止", Play.Text(P + "CardCollectPanel/endTimeTxt"));
        Assert.Equal("第 1 天", Play.Text(G + "202/titleTxt"));
        Assert.NotNull(Play.Find(G + "201/getTxt"));
        // Claiming the missed day costs 20 diamonds and needs confirmation, while today's claim
        // further down goes straight to the server.
        Play.Click(G + "103/signBtn");
        Assert.Equal("花费 20 钻石补签, 确定吗?", Object.FindObjectOfType<DiamondsDialog>().context.text);
        Play.Click("DiamondsDialog/okBtn");
        Assert.True(Play.Until(() => Play.Find(G + "203/getTxt") != null));
        Play.Click(G + "104/getBtn");
        Assert.True(Play.Until(() => Play.Find(G + "204/getTxt") != null));
        // The make-up claim sends day 2, and today's claim sends day 0 instead of its day number.
        Assert.Equal(new[] { "ActCollectCard.getinfo", "ActCollectCard.gift {\"id\":51001,\"day\":2}", "ActCollectCard.gift {\"id\":51001,\"day\":0}" }, server.Requests.FindAll(r => r.StartsWith("ActCollectCard.")));
        Assert.True(UnityEngine.Engine.Errors.Count == 0, string.Join("\n", UnityEngine.Engine.Errors));
    }
}
