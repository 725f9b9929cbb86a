/*
 * Exercises the knight order screens reached from the index: applying to and creating an order,
 * the leader's member, edit and home-shop actions, the order duel, and the knight war with its
 * sign-up, card duel, rewards and shop. Each test logs in at level 12 through
 * IndexTests.LoginToIndex. Its answers are built from the Order and Info templates and the Race
 * helper. Several tests end by comparing the ordered list of recorded requests with a given
 * prefix, so an extra, missing or reordered request fails them.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>Knights, the knight duel and the knight war, each opened from Index.</summary>
public class KnightTests
{
    /// <summary>
    /// One row of a Union.getlist answer. STATE is a placeholder that is replaced with a number
    /// before use, so the constant on its own is not valid JSON.
    /// </summary>
    private const string Order = "{\"id\": \"u2\", \"name\": \"烈焰骑士团\", \"short_name\": \"烈焰\", \"level\": 2, \"num\": 8, \"max\": 15, \"state\": STATE, \"league\": \"光明\", \"league_id\": 1}";
    /// <summary>
    /// Info is a complete "Union.getinfo": entry, key included. Its owner is the logged-in uid
    /// 10001. A test that needs only the object cuts the key off with Substring.
    /// </summary>
    private const string Info = "\"Union.getinfo\": {\"id\": \"u9\", \"name\": \"星辰骑士团\", \"short_name\": \"星辰\", \"level\": 1, \"exp\": 0, \"next_exp\": 200, \"num\": 1, \"max\": 10, " +
        "\"owner\": \"10001\", \"owner_name\": \"勇者小明\", \"notice\": \"\", \"check\": 1, \"lands\": {}}";

    [Fact]
    public void J30ARoleWithoutAnOrderAppliesToOneAndCreatesItsOwnWithATypedName()
    {
        // Union.getlist is answered with a two-element array. The first answer lists the order
        // with state 0 and the second with state 4, matching the two getlist requests expected
        // below, one before applying and one after.
        GameServer server = IndexTests.LoginToIndex(12, "\"Union.getlist\": [{\"invite_num\": 0, \"list\": [" + Order.Replace("STATE", "0") + "]}, " +
            "{\"invite_num\": 0, \"list\": [" + Order.Replace("STATE", "4") + "]}], \"Union.apply\": {\"succ\": 0}, \"Union.create\": {\"id\": \"u9\"}, " + Info);
        const string A = "IndexMain/parent/KnightApplyPanel";
        Play.Click("IndexMain/parent/IndexPanel/knightApplyBtn");
        // The row name joins the order name with its league in green brackets.
        Assert.True(Play.Until(() => Play.Text(A + "/list/grid/itemObject(Clone)/nameTxt") == "烈焰骑士团 [00ff00][光明]"));
        Assert.Equal("8/15", Play.Text(A + "/list/grid/itemObject(Clone)/numTxt"));
        Play.Click(A + "/list/grid/itemObject(Clone)/applyBtn");
        Assert.True(Play.Until(() => Play.Text(A + "/list/grid/itemObject(Clone)/stateTxt") == "已申请"));
        Play.Click(A + "/createBtn");
        Assert.Equal("200", Play.Text(A + "/KnightCreatePanel/prizeTxt"));
        Play.Type(A + "/KnightCreatePanel/nameTxt", "星辰骑士团");
        Play.Type(A + "/KnightCreatePanel/shortTxt", "星辰");
        Play.Click(A + "/KnightCreatePanel/saveBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/KnightPanel/knightNameTxt") == "骑士团: 星辰骑士团"));
        Assert.Null(Play.Find(A));
        // Create sends the two typed names plus check 1 and invite 1. FindAll keeps only the
        // Union.* requests, in the order they were sent.
        Assert.Equal(new[] { "Union.getlist", "Union.apply {\"id\":\"u2\"}", "Union.getlist", "Union.create {\"name\":\"星辰骑士团\",\"short_name\":\"星辰\",\"check\":1,\"invite\":1}", "Union.getinfo" },
            server.Requests.FindAll(r => r.StartsWith("Union.")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J30TheLeaderMustPickWhatToDoWithAMemberBeforeAnythingIsSentMakesTheOrderInviteOnlyAndBuysAtHome()
    {
        // Substring from the first brace drops the "Union.getinfo": key so the object can be
        // nested under data. check becomes 2, and the change block sets union_pos 1 for the role.
        GameServer server = IndexTests.LoginToIndex(12, "\"Union.getinfo\": {\"data\": " + Info.Substring(Info.IndexOf('{')).Replace("\"check\": 1", "\"check\": 2") + ", \"change\": {\"role\": {\"union_pos\": 1}}}, " +
            "\"Union.home\": {\"my_max\": 60000, \"total_max\": 300000, \"next_member_max\": 25, \"shop_free\": 1, \"shop_buy\": 0, \"shop\": [{\"id\": 9001, \"state\": 0}, {\"id\": 9002, \"state\": 0}]}, \"Union.exchange\": {\"id\": 9002}, " +
            "\"Union.getMemberList\": {\"list\": [{\"uid\": \"20001\", \"role_name\": \"路人甲\", \"quality\": 3, \"level\": 14, \"pos\": 4, \"total\": 120, \"daily\": 0, \"online\": 1}]}, " +
            "\"Union.posamount\": {\"num2\": 1, \"num3\": 0, \"max2\": 2, \"max3\": 4}, \"Union.position\": {}");
        // M is the path of the single member row. Its last segment is the name the client gives
        // that row.
        const string M = "IndexMain/parent/KnightPanel/memberScrollView/grid/10011001";
        Play.Click("IndexMain/parent/IndexPanel/knightBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/KnightPanel/knightNameTxt") == "骑士团: 星辰骑士团"));
        Play.Click("IndexMain/parent/KnightPanel/menberBtn");
        // The member's daily 0 is shown as 今日未贡献.
        Assert.True(Play.Until(() => Play.Text(M + "/todayNumTxt") == "今日未贡献"));
        Play.Click(M + "/opreateBtn");
        // posamount num2 1 and max2 2 are shown as 副团长 1/2.
        Assert.True(Play.Until(() => Play.Text(M + "/knightMemberPanel/KnightTipPanel/pos2Txt") == "副团长 1/2"));
        // Saving with no toggle chosen only raises a dialog. The wait followed by DoesNotContain
        // shows that no Union.position was sent before okBtn closes the dialog.
        Play.Click(M + "/knightMemberPanel/KnightTipPanel/saveBtn");
        Assert.Equal("请选择一项操作", Play.Text("DialogManager/context"));
        Play.Wait(0.2f);
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("Union.position"));
        Play.Click("DialogManager/okBtn");
        // With toggle2 chosen, saving sends pos 2 for uid 20001, and the member list is then
        // requested a second time.
        Play.Click(M + "/knightMemberPanel/KnightTipPanel/toggle2");
        Play.Click(M + "/knightMemberPanel/KnightTipPanel/saveBtn");
        Assert.True(Play.Until(() => server.Requests.FindAll(r => r == "Union.getMemberList").Count == 2));
        Assert.Contains("Union.position {\"uid\":\"20001\",\"pos\":2}", server.Requests);
        Play.Click("IndexMain/parent/KnightPanel/editBtn");
        Play.Wait(0.2f);
        Play.Click("IndexMain/parent/KnightPanel/KnightEditPanel/toggle3");
        Play.Click("IndexMain/parent/KnightPanel/KnightEditPanel/saveBtn");
        Assert.True(Play.Until(() => server.Requests.Exists(r => r.StartsWith("Union.modify"))));
        // Choosing toggle3 in the edit panel shows up as check 3 in the Union.modify parameters.
        Assert.Contains("\"check\":3", server.Requests.Find(r => r.StartsWith("Union.modify")));
        Play.Click("IndexMain/parent/KnightPanel/bigBtn3");
        // bigBtn3 opens the home panel. Item2 stands for shop entry 9002, which its exchangeBtn
        // sends.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/KnightPanel/KnightHomePanel/grid/Item2/priceTxt") == "80勋章"));
        Play.Click("IndexMain/parent/KnightPanel/KnightHomePanel/grid/Item2/exchangeBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/KnightPanel/KnightHomePanel/grid/Item2/exchangedTxt") == "已兑换"));
        Assert.Contains("Union.exchange {\"id\":9002}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J31TheDuelShowsItsMembersAndAwardsAndSendsTheSignUpAndTheAwardsClaim()
    {
        // MEMBERS is a placeholder. getinfo gets an empty list and auto gets a list holding the
        // logged-in role, so the first slot changes from 空缺 to the role's name after onceBtn.
        string duel = "{\"state\": 0, \"next_time\": 0, \"last\": \"烈焰骑士团\", \"race1\": [{\"left\": \"星辰\", \"right\": \"烈焰\", \"self\": 1, \"win\": 0, \"done\": 0}], \"members\": MEMBERS}";
        string me = "{\"uid\": \"10001\", \"name\": \"勇者小明\", \"quality\": 2, \"pos\": 1, \"weapon_type\": 1}";
        GameServer server = IndexTests.LoginToIndex(12, Info + ", \"UnionRace.getinfo\": " + duel.Replace("MEMBERS", "[]") + ", \"UnionRace.auto\": " + duel.Replace("MEMBERS", "[" + me + "]") + ", " +
            "\"UnionRace.getrewardlist\": {\"list\": [{\"id\": 1, \"ename\": \"烈焰骑士团\", \"eshort\": \"烈焰\", \"state\": 1}, {\"id\": 2, \"state\": 0}]}, \"UnionRace.reward\": {\"id\": 1}");
        const string D = "IndexMain/parent/KnightDuelPanel";
        Play.Click("IndexMain/parent/IndexPanel/knightBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/KnightPanel/bigBtn2") != null));
        Play.Click("IndexMain/parent/KnightPanel/bigBtn2");
        Assert.True(Play.Until(() => Play.Text(D + "/stateTxt") == "上次对手: 烈焰骑士团"));
        // KnightBtn1 shows the left side of the race, 星辰, which is this order's short name in
        // green.
        Assert.Equal("[00ff00]星辰", Play.Text(D + "/bg/KnightBtn1/nameTxt"));
        Assert.Equal("空缺", Play.Text(D + "/bg/Sprite/Grid/MemberBtn1/nameTxt"));
        Play.Click(D + "/onceBtn");
        Assert.True(Play.Until(() => Play.Text(D + "/bg/Sprite/Grid/MemberBtn1/nameTxt") == "[00FF00]勇者小明[-]"));
        Assert.Equal("已自动报名", Play.Text("TipsManager/Tip(Clone)"));
        Play.Click(D + "/boxBtn");
        const string Award = D + "/KnightDuelAwardPanel(Clone)/awardItemGrid/awardItem1";
        // The first reward row's title combines eshort and ename as 烈焰☆烈焰骑士团. Its getBtn sends
        // reward id 1, and the row then reads 已领取.
        Assert.True(Play.Until(() => Play.Text(Award + "/nametxt") == "[00FF00]冠军奖励(烈焰☆烈焰骑士团)"));
        Assert.Equal("x20", Play.Text(Award + "/Grid/ItemBox1/countTxt"));
        Play.Click(Award + "/getBtn");
        Assert.True(Play.Until(() => Play.Text(Award + "/getTxt") == "已领取"));
        Assert.Equal(new[] { "UnionRace.getinfo", "UnionRace.auto", "UnionRace.getrewardlist", "UnionRace.reward {\"id\":1}" }, server.Requests.FindAll(r => r.StartsWith("UnionRace.")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>
    /// Builds a KingWar.getRaceInfo answer with 16 members. Index 0 is the logged-in role, uid
    /// 10001. Every other index i gets uid 20000+i, name 骑士i and rank i+1; for example, i=1 gives
    /// 20001, 骑士1 and rank 2.
    /// </summary>
    private static string Race(int cards)
    {
        var members = new List<string>();
        for (int i = 0; i < 16; i++)
            members.Add("{\"uid\": \"" + (i == 0 ? "10001" : (20000 + i).ToString()) + "\", \"role_name\": \"" + (i == 0 ? "勇者小明" : "骑士" + i) + "\", \"quality\": 2, \"cpi\": 1000, \"rank\": " + (i + 1) + "}");
        // Only whether cards is positive matters: any positive count yields the single card 1, and
        // zero or less yields an empty cards array.
        return "{\"areaid\": 1, \"star\": 2, \"name\": \"北风平原\", \"agree\": 1, \"step\": 0, \"cards\": [" + (cards > 0 ? "1" : "") + "], \"events\": [], \"list\": [" + string.Join(", ", members) + "]}";
    }

    [Fact]
    public void J32TheWarSignsUpForALandAndShowsItThenUsesACardAndBuysInTheShop()
    {
        // Unlike the next test, whose getinfo has state 1 and check 1, this state 2 answer makes
        // bottomBtn1 open KnightWarFirstPanel.
        GameServer server = IndexTests.LoginToIndex(12, "\"KingWar.getinfo\": {\"round\": 3, \"state\": 2, \"check\": 0, \"apply_end_time\": 0, \"res1\": \"4:hero_101:1\", \"res2\": \"4:hero_102:1\", \"res3\": \"4:hero_101:1\"}, " +
            "\"KingWar.getAreaInfo\": {\"areaid\": 1, \"lands\": [{\"name\": \"北风平原\", \"num\": 12}]}, \"KingWar.apply\": {}, " +
            "\"KingWar.getLandInfo\": {\"areaid\": 1, \"star\": 1, \"name\": \"北风平原\", \"rank\": 3, \"list\": [{\"id\": \"20001\", \"role_name\": \"路人甲\", \"quality\": 3, \"cpi\": 3200, \"rank\": 1, \"server\": \"A1\", \"union_short\": \"烈焰\"}]}, " +
            "\"KingWar.getRaceInfo\": " + Race(1) + ", \"KingWar.card\": {\"cards\": [], \"uid\": \"20001\", \"good\": 0, \"bad\": 1, \"evid\": 0, \"cardid\": 1}, " +
            "\"KingWar.exchange\": {\"data\": {}, \"change\": {\"role\": {\"crystal\": 400}}}");
        const string W = "IndexMain/parent/KnightWarPanel";
        Play.Click("IndexMain/parent/IndexPanel/knightWarBtn");
        Assert.True(Play.Until(() => Play.Text(W + "/numTxt") == "3"));
        Play.Click(W + "/bottomBtn1");
        // The name shown comes from the default hero answer that LoginToIndex adds.
        Assert.Equal("[E040FF]艾伦[-]", Play.Text(W + "/KnightWarFirstPanel/player1/nameTxt"));
        Play.Click(W + "/KnightWarFirstPanel/btn1");
        Assert.True(Play.Until(() => Play.Text(W + "/KnightWarSignPanel/items/item1/numTxt") == "20 团以内"));
        Play.Click(W + "/KnightWarSignPanel/items/item1/signBtn");
        // signBtn only asks for confirmation. The apply request, with areaid 1 and star 1, is sent
        // after okBtn.
        Assert.Equal("确定报名 北风平原 吗?", Play.Text("DialogManager/context"));
        Play.Click("DialogManager/okBtn");
        Assert.True(Play.Until(() => Play.Text(W + "/KnightWarLandPanel/rankTxt") == "当前排名: 3"));
        // A land row is shown as server.★union_short★role_name inside a colour tag.
        Assert.Equal("[00C0FF]A1.★烈焰★路人甲[-]", Play.Text(W + "/KnightWarLandPanel/scrollView/grid/itemObject(Clone)/nameTxt"));

        Play.Click(W + "/bottomBtn2");
        const string D = W + "/KnightWarDuelPanel";
        // Race(1) gives one card, shown in green. The KingWar.card answer returns an empty cards
        // array, after which the count shows 0 in red.
        Assert.True(Play.Until(() => Play.Text(D + "/restTxt") == "剩余卡牌 [00FF00]1[-]"));
        // DuelPlayer2 is the second member, 骑士1 with uid 20001, so the card request names that uid
        // with type 2 and evid 0.
        Play.Click(D + "/leftGrid/DuelPlayer2");
        Play.Click(D + "/leftGrid/DuelPlayer2/menu/atkBtn");
        Assert.Equal("[00FF00]骑士1[-]", Play.Text(D + "/cardOKPanel/heroNameTxt"));
        Play.Click(D + "/cardOKPanel/okBtn");
        Assert.True(Play.Until(() => Play.Text(D + "/restTxt") == "剩余卡牌 [FF0000]0[-]"));

        Play.Click(W + "/bottomBtn5");
        Play.Click(W + "/KnightWarShopPanel/scrollView/grid/itemObject(Clone)/exchangeBtn");
        // The confirmation here is a DiamondsDialog, found through FindObjectOfType.
        Assert.Equal("花费 100 水晶兑换, 确定吗?", UnityEngine.Object.FindObjectOfType<DiamondsDialog>().context.text);
        Play.Click("DiamondsDialog/okBtn");
        // The crystal value 400 from the exchange answer's change block is what numTxt shows.
        Assert.True(Play.Until(() => Play.Text(W + "/KnightWarShopPanel/numTxt") == "400"));
        Assert.Equal(new[] { "KingWar.getinfo", "KingWar.getAreaInfo {\"areaid\":1}", "KingWar.apply {\"areaid\":1,\"star\":1}", "KingWar.getLandInfo", "KingWar.getRaceInfo",
            "KingWar.card {\"type\":2,\"uid\":\"20001\",\"evid\":0}", "KingWar.exchange {\"id\":1}" }, server.Requests.FindAll(r => r.StartsWith("KingWar.")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J32BeforeTheDuelsTheLandShowsATipAndWithoutCardsNoCardIsSentAndTheRewardRowsShowTheirItems()
    {
        // The same rows serve as land, emperor and area rewards: one row for rank 1 and one for
        // ranks 2 to 3.
        string res = "[{\"id\": 1, \"start_rank\": \"1\", \"end_rank\": \"1\", \"res\": \"3:1001:10;3:1002:1\"}, {\"id\": 2, \"start_rank\": \"2\", \"end_rank\": \"3\", \"res\": \"3:1001:5\"}]";
        GameServer server = IndexTests.LoginToIndex(12, "\"KingWar.getinfo\": {\"round\": 3, \"state\": 1, \"check\": 1}, \"KingWar.getLandRes\": {\"land\": " + res + ", \"emperor\": " + res + "}, " +
            "\"KingWar.areaRank\": {\"areaid\": 1, \"rank\": 2, \"star\": 2, \"list\": []}, \"KingWar.getAreaRes\": {\"list\": " + res + "}, " +
            "\"KingWar.getLandInfo\": {\"areaid\": 1, \"star\": 1, \"name\": \"北风平原\", \"rank\": 3, \"list\": []}, \"KingWar.getRaceInfo\": " + Race(0));
        const string W = "IndexMain/parent/KnightWarPanel";
        Play.Click("IndexMain/parent/IndexPanel/knightWarBtn");
        Assert.True(Play.Until(() => Play.Text(W + "/numTxt") == "3"));
        Play.Click(W + "/bottomBtn1");
        Assert.True(Play.Until(() => Play.Text(W + "/KnightWarLandPanel/rankTxt") == "当前排名: 3"));
        // Before the duels start, lookBtn only shows a tip and leaves the land panel open.
        Play.Click(W + "/KnightWarLandPanel/lookBtn");
        Assert.Equal("对决尚未开始", Play.Text("TipsManager/Tip(Clone)"));
        Assert.NotNull(Play.Find(W + "/KnightWarLandPanel"));
        Play.Click(W + "/bottomBtn2");
        Assert.True(Play.Until(() => Play.Text(W + "/KnightWarDuelPanel/restTxt") == "剩余卡牌 [FF0000]0[-]"));
        // With Race(0) there is no card. Attacking leaves heroNameTxt empty, sends no KingWar.card
        // and does not fetch race info again.
        Play.Click(W + "/KnightWarDuelPanel/leftGrid/DuelPlayer2");
        Play.Click(W + "/KnightWarDuelPanel/leftGrid/DuelPlayer2/menu/atkBtn");
        Play.Wait(0.2f);
        Assert.Equal("", Play.Text(W + "/KnightWarDuelPanel/cardOKPanel/heroNameTxt"));
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("KingWar.card"));
        Assert.Single(server.Requests.FindAll(r => r == "KingWar.getRaceInfo"));
        Play.Click(W + "/KnightWarDuelPanel/rankRewardBtn");
        Assert.True(Play.Until(() => Play.Text(W + "/KnightWarDuelPanel/rewardPanel/scrollView/grid/itemObject(Clone)/Grid/ItemBox1/countTxt") == "x5"));
        Play.Click(W + "/bottomBtn4");
        Play.Click(W + "/KnightWarRankPanel/occupyBtn");
        Assert.True(Play.Until(() => Play.Text(W + "/KnightWarRankPanel/areaRewardPanel/scrollView/grid/areaItemObject(Clone)/Grid/ItemBox1/countTxt") == "x5"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
