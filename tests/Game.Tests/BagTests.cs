/*
 * Drives the bag, equipment, treasure formation, summon, arena and ladder screens through Play,
 * with canned JSON answers given to IndexTests.LoginToIndex with first argument 12. Tests check
 * screen text and the order and bodies of server.Requests. Several answers come from one template
 * string whose placeholders (NUM, EQUIP, ATK, RANK, FIGHTS, CHANGE, REST) are filled with
 * string.Replace, so one shape serves both the info answer and the changed state after an action.
 * Item finds a bag slot by its icon sprite. The last test tolerates engine errors that mention
 * RechargeWelfarePanel, while the others require none.
 */
using Xunit;

public class BagTests
{
    /// <summary>
    /// Five bag entries. NUM is item 1's count: 5 at login and 4 after a use. The sell answer
    /// removes item 1's whole entry by replacing it with an empty string.
    /// </summary>
    private const string Items = "{\"id\": 1, \"sysid\": \"1001\", \"num\": NUM}, {\"id\": 2, \"sysid\": \"1002\", \"num\": 1}, {\"id\": 3, \"sysid\": \"4101\", \"num\": 1}, " +
        "{\"id\": 4, \"sysid\": \"food_1\", \"num\": 2}, {\"id\": 5, \"sysid\": \"exp_hero_card_1\", \"num\": 1}";

    [Fact]
    public void J14TheBagListsItemsByTabUsesAndSellsThemAndTheCountsFollowButAnItemAboveTheLevelIsNotUsed()
    {
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [" + Items.Replace("NUM", "5") + "]}, " +
            "\"RoleItem.use\": {\"data\": {}, \"change\": {\"bag\": {\"list\": [" + Items.Replace("NUM", "4") + "]}}}, " +
            "\"RoleItem.sell\": {\"data\": {}, \"change\": {\"bag\": {\"list\": [" + Items.Replace("{\"id\": 1, \"sysid\": \"1001\", \"num\": NUM}, ", "") + "]}}}");
        const string B = "IndexMain/parent/Bag";
        Play.Click("IndexMain/parent/IndexPanel/bagBtn");
        // bagText counts entries, not pieces: it reads 5 although the pieces add up to 10.
        Assert.True(Play.Until(() => Play.Text(B + "/bagText") == "5"));
        Play.Click(B + "/itemBtns/tabBtn2");
        // Tab 2 shows only sysid 4101, and no second slot exists.
        Assert.Equal("item4101", Play.Find(B + "/scroll/item0/hero/icon").GetComponent<UISprite>().spriteName);
        Assert.Null(Play.Find(B + "/scroll/item1"));
        Play.Click(B + "/itemBtns/tabBtn4"); // two pieces that compose into nothing
        Assert.NotNull(Play.Find(B + "/scroll/item1"));
        Assert.Null(Play.Find(B + "/scroll/item2"));
        Play.Click(B + "/itemBtns/tabBtn1");
        Play.Click(Item("item1002"));
        Assert.Equal("[00C0FF]经验书[-]", Play.Text(B + "/detail/nameTxt"));
        // At level 12, item 1002 is refused with a tip raised locally; the request list at the end
        // shows that no use was sent for it.
        Play.Click(B + "/detail/useBtn");
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "等级不足, 无法使用");
        Play.Click(Item("item1001"));
        Play.Click(B + "/detail/useBtn");
        // The use answer's bag change lowers item 1 to 4.
        Assert.True(Play.Until(() => Play.Text(Item("item1001") + "/itemCount") == "x 4"));
        Play.Click(Item("item1001"));
        Play.Click(B + "/detail/sellBtn");
        Play.Click("DialogManager/cancelBtn"); // declined: nothing is sold
        Play.Click(B + "/detail/sellBtn");
        // Only the confirmed sell is sent, and it sells the whole remaining stack of 4. The answer
        // drops item 1, leaving four entries.
        Play.Click("DialogManager/okBtn");
        Assert.True(Play.Until(() => Play.Text(B + "/bagText") == "4"));
        // use sends num as the string "1", while sell sends a number.
        Assert.Equal(new[] { "RoleItem.use {\"id\":1,\"num\":\"1\"}", "RoleItem.sell {\"id\":1,\"num\":4}" }, server.Requests.FindAll(r => r.StartsWith("RoleItem.use") || r.StartsWith("RoleItem.sell")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>
    /// Walks item0, item1 and onward with no upper bound until an icon sprite matches. If none
    /// matches, Play.Find eventually returns null and GetComponent throws, so the icon must be in
    /// the current tab.
    /// </summary>
    private static string Item(string icon)
    {
        for (int i = 0; ; i++)
            if (Play.Find("IndexMain/parent/Bag/scroll/item" + i + "/icon").GetComponent<UISprite>().spriteName == icon) return "IndexMain/parent/Bag/scroll/item" + i;
    }

    [Fact]
    public void J18EquipmentIsTakenOffAndWornAndThePropertiesFollow()
    {
        // One team shape: with item 2 worn in s1 the attack is 170, with nothing worn it is 150.
        string team = "{\"list\": [{\"type\": 1, \"equip\": EQUIP, \"effect\": {\"atk\": ATK}, \"cpi\": 980}]}";
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [{\"id\": 2, \"sysid\": \"2001\", \"num\": 1}]}, " +
            "\"RoleTeam.getinfo\": " + team.Replace("EQUIP", "{\"s1\": \"2\"}").Replace("ATK", "170") + ", " +
            "\"RoleTeam.takeoff2\": " + team.Replace("EQUIP", "{}").Replace("ATK", "150") + ", \"RoleTeam.takeon2\": " + team.Replace("EQUIP", "{\"s1\": \"2\"}").Replace("ATK", "170"));
        const string E = "IndexMain/parent/EquipPanel";
        Play.Click("IndexMain/parent/IndexPanel/equipBtn");
        Assert.True(Play.Until(() => Play.Text(E + "/atkTxt") == "170"));
        Play.Click(E + "/weapon");
        Play.Click(E + "/selectPanel/scroll/grid/itemObject(Clone)/downBtn");
        Assert.True(Play.Until(() => Play.Text(E + "/atkTxt") == "150"));
        Play.Click(E + "/weapon");
        // The +20 is the gap between the two attack values.
        Assert.Equal("攻击+20", Play.Text(E + "/selectPanel/scroll/grid/itemObject(Clone)/propTxt1"));
        Play.Click(E + "/selectPanel/scroll/grid/itemObject(Clone)/equipBtn");
        Assert.True(Play.Until(() => Play.Text(E + "/atkTxt") == "170"));
        // Slots are named weapon in the requests, and takeon adds the item id.
        Assert.Equal(new[] { "RoleTeam.getinfo", "RoleTeam.takeoff2 {\"type\":1,\"pos\":\"weapon\"}", "RoleTeam.takeon2 {\"type\":1,\"pos\":\"weapon\",\"itemid\":2}" },
            server.Requests.FindAll(r => r.StartsWith("RoleTeam")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J23AFormationWithAllItsTreasuresOpensAndShowsTheNewPowerButNotWithOneMissing()
    {
        // Magic.getinfo gets two answers in call order. The first opening sees only treasure_1, so
        // okBtn stays disabled; the reopening sees both treasures and enables it.
        GameServer server = IndexTests.LoginToIndex(12, "\"Magic.getinfo\": [{\"id\": 1, \"list\": {\"1\": \"treasure_1\"}}, {\"id\": 1, \"list\": {\"1\": \"treasure_1\", \"2\": \"treasure_2\"}}], " +
            "\"Magic.open\": {\"id\": 1, \"oldcpi\": 980, \"newcpi\": 1030}");
        const string G = "IndexMain/parent/MagicAndProfilePanel";
        Play.Click("IndexMain/parent/IndexPanel/magicBtn");
        Assert.True(Play.Until(() => Play.Find(G + "/frame1/balltreasure_1") != null));
        Assert.False(Play.Find(G + "/okBtn").GetComponent<UIButton>().isEnabled);
        Play.Click(G + "/frame1/balltreasure_1");
        Assert.Equal("获取途径: 冒险第 1 关", Play.Text("IndexMain/parent/MagicDetailPanel/getTxt"));
        Play.Click("IndexMain/parent/MagicAndProfilePanel/backBtn");
        Play.Click("IndexMain/parent/IndexPanel/magicBtn");
        Assert.True(Play.Until(() => Play.Find(G + "/frame1/balltreasure_2") != null));
        Assert.True(Play.Find(G + "/okBtn").GetComponent<UIButton>().isEnabled);
        Play.Click(G + "/okBtn");
        // The success text joins oldcpi and newcpi from the open answer.
        Assert.True(Play.Until(() => Play.Text(G + "/success/cpiTxt") == "980 → 1030"));
        Assert.Equal(new[] { "Magic.getinfo", "Magic.getinfo", "Magic.open {\"id\":1}" }, server.Requests.FindAll(r => r.StartsWith("Magic.")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J19ASummonShowsTheHeroItBroughtButAGoldSummonWithoutGoldOnlyOffersTheRecharge()
    {
        GameServer server = IndexTests.LoginToIndex(12, "\"Tavern.getinfo\": {\"freenum_1\": 1, \"freenum_2\": 0, \"expire\": 1765040000, \"all_num\": 40, \"list\": [101, 102]}, " +
            "\"Tavern.start\": {\"type\": 1, \"batch\": 0, \"freenum\": 0, \"list\": {\"102\": 0}}");
        const string C = "IndexMain/parent/CallPanel";
        Play.Click("IndexMain/parent/IndexPanel/callBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("Tavern.getinfo")));
        // A short fixed pause after the info request, before the buttons are clicked.
        Play.Wait(0.2f);
        Play.Click(C + "/goldBtn1");
        // With no diamonds, the gold summon only asks about recharging; no Tavern.start is sent
        // for it.
        Assert.Equal("钻石不足, 是否前往充值?", Play.Text("DialogManager/context"));
        Play.Click(C + "/coinBtn1");
        // The coin summon, with freenum_1 at 1, shows hero 102 from the start answer's list.
        Assert.True(Play.Until(() => Play.Text(C + "/showPanel/hero/heroName") == "[00C0FF]莉娜[-]"));
        Assert.Equal(new[] { "Tavern.start {\"type\":1,\"batch\":0}" }, server.Requests.FindAll(r => r.StartsWith("Tavern.start")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J26AnArena2FightIsSentAndTheNewRankShownButWithoutFreeFightsItAsksForDiamonds()
    {
        // RANK and FIGHTS are filled per answer: 120 and 4 at first, then 98 and 5 after the
        // fight.
        string info = "{\"id\": 1, \"rank\": RANK, \"fight_num\": FIGHTS, \"members\": [{\"uid\": \"20001\", \"role_name\": \"路人甲\", \"cpi\": 3200, \"rank\": 98}], \"reward\": {}}";
        GameServer server = IndexTests.LoginToIndex(12, "\"Arena.getinfo\": " + info.Replace("RANK", "120").Replace("FIGHTS", "4") + ", \"Arena.logs\": {\"list\": []}, " +
            "\"Arena.fight\": " + info.Replace("RANK", "98").Replace("FIGHTS", "5") + ", \"Arena.exchange\": {}, " +
            "\"Arena.shop\": {\"data\": {\"list\": [{\"id\": 1, \"res\": \"3:1001:5\", \"req\": \"9:arena_point:100\", \"num\": 0, \"max\": 3}]}, \"change\": {\"role\": {\"arena_glory\": 300}}}");
        const string A = "IndexMain/parent/Arena2Panel";
        Play.Click("IndexMain/parent/IndexPanel/arenaBtn");
        Assert.True(Play.Until(() => Play.Text(A + "/selfPlayer/rankTxt") == "120"));
        // Logs are fetched only when listBtn is clicked.
        Assert.DoesNotContain("Arena.logs", server.Requests);
        Play.Click(A + "/listBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("Arena.logs")));
        Play.Click(A + "/player1/atkBtn");
        Assert.True(Play.Until(() => Play.Text(A + "/selfPlayer/rankTxt") == "98"));
        Play.Click(A + "/player1/atkBtn");
        // After the fight answer raises fight_num to 5, the second attack opens the 20-diamond
        // dialog instead of sending another fight.
        Assert.True(Play.Until(() => System.Array.Exists(UnityEngine.Object.FindObjectsOfType<DiamondsDialog>(), d => d.context.text == "今日免费挑战已用完, 花费 20 钻石再战一次?")));
        Assert.Single(server.Requests.FindAll(r => r.StartsWith("Arena.fight")));
        // The fight sends the opponent's uid as data.
        Assert.Contains("Arena.fight {\"data\":\"20001\"}", server.Requests);
        Play.Click(A + "/shopBtn");
        // needTxt sets arena_glory 300 from the shop answer's change against the 100 at the end of
        // req.
        Assert.True(Play.Until(() => Play.Text(A + "/shopPanel/scrollView/grid/itemObject(Clone)/needTxt") == "需要 [00FF00]300[-]/100"));
        Play.Click(A + "/shopPanel/scrollView/grid/itemObject(Clone)/exchangeBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("Arena.exchange {\"id\":1}")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J24ALadderFightIsSentAndTheRankChangeShownAndACardNeedsCardsLeft()
    {
        // RANK, CHANGE and REST are filled per answer; cardRest is 0 in both answers.
        string info = "{\"id\": 1, \"rank\": RANK, \"gid\": 3, \"last_id\": 1, \"change\": CHANGE, \"cardRest\": REST, \"nowCardId\": 1, " +
            "\"members\": [{\"id\": \"20001\", \"name\": \"路人甲\", \"quality\": 3, \"cpi\": 3200, \"rank\": 1, \"good\": 2}], \"events\": [{\"id\": 7, \"cardid\": 1, \"fromName\": \"路人甲\", \"quality\": 3}]}";
        // The fight answer carries a pushed Ladder.getinfo at rank 1, and that push is what the
        // rank text follows.
        GameServer server = IndexTests.LoginToIndex(12, "\"Ladder.getinfo\": " + info.Replace("RANK", "5").Replace("CHANGE", "0").Replace("REST", "0") + ", \"Ladder.getCardLog\": {\"list\": []}, \"Ladder.getFightLog\": {\"list\": []}, " +
            "\"Ladder.fight\": {\"data\": {}, \"push\": {\"Ladder.getinfo\": " + info.Replace("RANK", "1").Replace("CHANGE", "1").Replace("REST", "0") + "}}");
        const string L = "IndexMain/parent/ArenaPanel";
        Play.Click("IndexMain/parent/IndexPanel/ladderBtn");
        Assert.True(Play.Until(() => Play.Text(L + "/player1/cpiTxt") == "3200"));
        Assert.Equal("青铜天梯 第 3 组", Play.Text(L + "/titleTxt"));
        // Neither log is fetched until its button is clicked.
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("Ladder.get") && r.EndsWith("Log"));
        Play.Click(L + "/hisBtn");
        Play.Click(L + "/cardListBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("Ladder.getFightLog") && server.Requests.Contains("Ladder.getCardLog")));
        Play.Click(L + "/list/grid/itemObject(Clone)");
        Assert.Equal("[00C0FF]路人甲[-]对你用了鼓舞卡", Play.Text(L + "/arenaEventPanel/msgTxt"));
        Play.Click(L + "/player1");
        Play.Click(L + "/player1/menu/cardBtn");
        // With cardRest 0, the card is refused with a tip and nothing is sent.
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "今日卡牌已用完");
        Play.Click(L + "/player1");
        Play.Click(L + "/player1/menu/atkBtn");
        Assert.True(Play.Until(() => Play.Text(L + "/rankTxt") == "第 1 名"));
        // The trailing space in "Ladder.card " matches only card requests with a body; none is
        // expected, leaving the single fight.
        Assert.Equal(new[] { "Ladder.fight {\"id\":\"20001\"}" }, server.Requests.FindAll(r => r.StartsWith("Ladder.fight") || r.StartsWith("Ladder.card ")));

        // J24 rank award (last season's ladder, not yet claimed) and J25 the rank list the server sends
        Play.Click(L + "/boxBtn");
        Assert.Equal("第 1-10 名", Play.Text("IndexMain/parent/AwardPanel/list/grid/itemObject(Clone)/rankTxt"));
        Play.Click("IndexMain/parent/AwardPanel/okBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("Ladder.reward")));
        // After the claim, the award panel's okBtn is gone.
        Assert.Null(Play.Find("IndexMain/parent/AwardPanel/okBtn"));
        // The rank list arrives only as a server push, not as a request.
        server.Push("Ladder.getrank", "{\"list\": [{\"id\": \"20001\", \"name\": \"路人甲\", \"quality\": 3, \"level\": 20, \"win\": 12, \"hurt\": 98000}]}");
        Assert.True(Play.Until(() => Play.Text(L + "/rankPanel/list/grid/itemObject(Clone)/winTxt") == "12"));
        Assert.Equal("青铜天梯: 前 3 名晋级, 后 3 名降级", Play.Text(L + "/rankPanel/tipTxt"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J52WithoutDiamondsTheSummonLeadsToTheRechargeWhosePurchaseTheBillingAnswersUnpaid()
    {
        GameServer server = IndexTests.LoginToIndex(12, "\"Tavern.getinfo\": {\"freenum_1\": 1, \"freenum_2\": 0, \"list\": [101]}, " +
            "\"Vip.getinfo\": {\"logs\": {}, \"cards\": [{\"id\": 1}, {\"id\": 2}, {\"id\": 3}]}");
        Play.Click("IndexMain/parent/IndexPanel/callBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("Tavern.getinfo")));
        Play.Wait(0.2f);
        Play.Click("IndexMain/parent/CallPanel/goldBtn1");
        // Confirming the recharge question closes the summon screen and opens recharge, which
        // requests Vip.getinfo.
        Play.Click("DialogManager/okBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/RechargePanel/list/grid/itemObject(Clone)") != null && server.Requests.Contains("Vip.getinfo")));
        Assert.Null(Play.Find("IndexMain/parent/CallPanel"));
        Play.Click("IndexMain/parent/RechargePanel/list/grid/itemObject(Clone)/getBtn");
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "支付未完成")));
        // The unpaid answer leaves BralezaSDK.paid false. Assert.All also passes on an empty error
        // list, so the errors it checks are tolerated, not required.
        Assert.False(BralezaSDK.paid);
        // RechargeWelfarePanel, a sub-panel the prefab keeps hidden, wakes here before the VIP info has come
        Assert.All(UnityEngine.Engine.Errors, e => Assert.Contains("RechargeWelfarePanel", e.ToString()));
    }
}
