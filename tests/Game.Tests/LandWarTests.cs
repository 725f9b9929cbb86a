/*
 * Follows the order war from the knight panel. ToFirstPanel logs in at level 20 with an order and
 * a UnionWar.getinfo answer, then opens the preparation panel. ToLand opens the war, enters the
 * map and then enters land 2. Tests click mines, cards and rank buttons. They also use server.Push
 * to deliver unrequested messages (push, balance, close, sync, kill) that the open panels react
 * to. Answers are assembled from the Union, Info, Land and Enter constants, with OPEN replaced to
 * pick a closed or an open war.
 */
using UnityEngine;
using Xunit;

public class LandWarTests
{
    /// <summary>
    /// Union is a complete getinfo entry ending in ", ", so further answers can be appended to it.
    /// When it is used alone, that ending has to be trimmed.
    /// </summary>
    private const string Union = "\"Union.getinfo\": {\"id\": \"u1\", \"name\": \"晨星骑士团\", \"short_name\": \"晨星\", \"level\": 3, \"exp\": 120, \"next_exp\": 500, " +
        "\"num\": 2, \"max\": 20, \"owner\": \"10001\", \"owner_name\": \"勇者小明\", \"notice\": \"集合\", \"check\": 0, \"lands\": {}}, ";

    /// <summary>
    /// OPEN is a placeholder. held marks land 1 as held by this order, and relation holds one order
    /// at pos 4.
    /// </summary>
    private const string Info = "{\"open\": OPEN, \"open_time\": 7200, \"agree\": 1, \"step\": 2, \"add\": 10, \"zone\": 0, " +
        "\"held\": [{\"id\": 1, \"uname\": \"晨星骑士团\", \"uname_short\": \"晨星\"}], \"top\": [], \"relation\": [{\"pos\": 4, \"name\": \"白鹰骑士团\", \"alive\": 1}]}";

    /// <summary>
    /// Holds two answers. enterland has a mine at pos 1 owned by 暗影 with hp 800 of 1000, an unowned
    /// mine at pos 2 with hp 0, and a log of type 2 from u2 with num 1. ahead is the second answer.
    /// </summary>
    private const string Land = "\"UnionWar.enterland\": {\"id\": 2, \"speed\": 0, \"first\": \"☆暗影☆\", \"first_gem\": 500, \"first_score\": 800, \"my\": \"☆晨星☆\", " +
        "\"my_rank\": 2, \"my_gem\": 300, \"my_score\": 600, \"limit\": 0, \"card_id\": 1, \"card_expire\": 600, \"card_used\": 0, \"fire_cd\": 0, \"gems\": [" +
        "{\"id\": 2, \"pos\": 1, \"gem\": 100, \"quality\": 3, \"owner\": \"暗影骑士团\", \"uname\": \"暗影\", \"rname\": \"黑骑士\", \"rmod\": \"hero1\", \"rquality\": 3, \"hp\": 800, \"hp_max\": 1000}, " +
        "{\"id\": 2, \"pos\": 2, \"gem\": 100, \"quality\": 2, \"owner\": \"\", \"hp\": 0, \"hp_max\": 1000}], " +
        "\"logs\": [{\"id\": \"u2\", \"name\": \"暗影骑士团\", \"type\": 2, \"num\": 1}]}, " +
        "\"UnionWar.ahead\": {\"first\": \"☆暗影☆\", \"first_gem\": 520, \"first_score\": 820, \"my\": \"☆晨星☆\", \"my_rank\": 2, \"my_gem\": 310, \"my_score\": 640}";

    private const string First = "IndexMain/parent/LandWarFirstPanel";
    private const string Map = "IndexMain/parent/LandWarList";
    private const string War = "IndexMain/parent/LandWarPanel";

    /// <summary>From the main screen's knight button to the knights, whose first big button opens the preparation.</summary>
    private static GameServer ToFirstPanel(string info, string more)
    {
        // The more == "" check keeps the joined object free of a dangling comma.
        GameServer server = IndexTests.LoginToIndex(20, Union + "\"UnionWar.getinfo\": " + info + (more == "" ? "" : ", " + more));
        Play.Click("IndexMain/parent/IndexPanel/knightBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/KnightPanel/bigBtn1") != null));
        Play.Click("IndexMain/parent/KnightPanel/bigBtn1");
        // Waiting on perTxt confirms the preparation panel has applied the getinfo answer.
        Assert.True(Play.Until(() => Play.Text(First + "/perTxt") == "备战等级: 2"));
        return server;
    }

    /// <summary>
    /// Map answer with myrank 3, land 1 owned by this order and land 2 unowned.
    /// </summary>
    private const string Enter = "\"UnionWar.enter\": {\"remain\": 3600, \"myrank\": 3, \"list\": [{\"id\": 1, \"owner\": \"晨星骑士团\", \"owner_short\": \"晨星\"}, {\"id\": 2, \"owner\": \"\"}]}";

    /// <summary>From the preparation to the map, then into the land 银月谷.</summary>
    private static GameServer ToLand(string more)
    {
        GameServer server = ToFirstPanel(Info.Replace("OPEN", "1"), Enter + ", " + Land + (more == "" ? "" : ", " + more));
        Play.Click(First + "/enterBtn");
        Assert.True(Play.Until(() => Play.Text(Map + "/myRankTxt") == "3"));
        // Entering LandWarCity_2 sends enterland with id "2" as a string.
        Play.Click(Map + "/LandWarCity_2");
        Assert.True(Play.Until(() => Play.Text(War + "/titleTxt") == "银月谷"));
        return server;
    }

    [Fact]
    public void J29TheLandWarShowsItsPreparationMapAndLandWhereAMineIsFiredOnAndACardUsed()
    {
        GameServer server = ToFirstPanel(Info.Replace("OPEN", "0"), "\"UnionWar.select\": {\"list\": [{\"id\": \"u2\", \"short_name\": \"暗影\", \"num\": 18, \"state\": 0}]}, \"UnionWar.relation\": {}, " + Enter + ", " + Land + ", " +
            "\"UnionWar.fire\": {\"held\": 0, \"score\": 20, \"hurt\": 300, \"win\": 1, \"fire_cd\": 60}, " +
            "\"UnionWar.cardinfo\": {\"relation\": 1, \"add\": 10, \"cards\": {\"1\": 2}, \"list\": [{\"id\": \"u3\", \"name\": \"白鹰骑士团\", \"short_name\": \"白鹰\", \"league\": \"S1\", \"buff\": 1, \"debuff\": 0, \"cards\": {\"1\": 1}}]}");
        Assert.Equal("晨星", Play.Text(First + "/map/shortNameTxt1"));
        // The relation entry at pos 4 shows under Grid2 child 3.
        Assert.Equal("白鹰骑士团", Play.Text(First + "/downFormation/startState/Grid2/3/shortName"));
        // add 10 is shown as 加成10%.
        Assert.Equal("宿敌0 盟友1 加成10%", Play.Text(First + "/effectTxt"));

        Play.Click(First + "/downFormation/startState/Grid1/0");
        Assert.True(Play.Until(() => Play.Text(First + "/LandWarChoicePanel/scrollView/grid/itemObject(Clone)/shortNameTxt") == "☆暗影☆"));
        Assert.Equal("选择宿敌", Play.Text(First + "/LandWarChoicePanel/titleTxt"));
        // Ticks the toggle by setting its value directly instead of clicking it.
        Play.Find(First + "/LandWarChoicePanel/scrollView/grid/itemObject(Clone)/toggle1").GetComponent<UIToggle>().value = true;
        Play.Click(First + "/LandWarChoicePanel/okBtn");
        // The relation request carries pos 1 for slot Grid1/0 and the chosen order u2.
        Assert.True(Play.Until(() => server.Requests.Contains("UnionWar.relation {\"pos\":1,\"unionid\":\"u2\"}")));

        Play.Click(First + "/enterBtn");
        Assert.True(Play.Until(() => Play.Text(Map + "/myRankTxt") == "3"));
        // Land 1, held by this order, is shown in green as ☆short☆name.
        Assert.Equal("[00ff00]☆晨星☆晨星骑士团[-]", Play.Text(Map + "/LandWarCity_1/occupyTxt"));
        Play.Click(Map + "/LandWarCity_2");
        Assert.True(Play.Until(() => Play.Text(War + "/titleTxt") == "银月谷"));
        // leftScoreTxt shows first_score 800, the score of the leading order.
        Assert.Equal("积分: 800", Play.Text(War + "/leftScoreTxt"));
        Assert.Equal("[ffff00]援军[-]", Play.Text(War + "/cardNameTxt"));
        Assert.Equal("暗影骑士团", Play.Text(War + "/noticeItem1/shortNameTxt"));

        // mineral10 is the mine at pos 1, so firing sends id 2 and pos 1. The answer's score 20
        // and win 1 become 积分+20 and 击退了对手.
        Play.Click(War + "/minerals/mineral10");
        Assert.True(Play.Until(() => Play.Text(War + "/_firePanel/scoreTxt") == "积分+20"));
        Assert.Equal("击退了对手", Play.Text(War + "/_firePanel/winTxt"));

        Play.Click(War + "/detailBtn");
        Assert.True(Play.Until(() => Play.Text(War + "/LandWarCardPanel/effectTxt1") == "援军 x2[00ff00] +15%[-]"));
        // The single row's useBtn sends usecard for u3.
        Play.Click(War + "/LandWarCardPanel/list/grid/itemObject(Clone)/useBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("UnionWar.usecard {\"id\":\"u3\"}")));
        Assert.Contains("UnionWar.select {\"type\":1}", server.Requests);
        Assert.Contains("UnionWar.enterland {\"id\":\"2\"}", server.Requests);
        Assert.Contains("UnionWar.fire {\"id\":2,\"pos\":1}", server.Requests);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J5AMessageThatTheServerPushesInALandShowsInItsMessageBar()
    {
        GameServer server = ToLand("");
        // A pushed message, with no request behind it, reaches the land's message bar.
        server.Push("UnionWar.push", "{\"msg\": \"晨星骑士团占领了银月谷的矿点\"}");
        Assert.True(Play.Until(() => Play.Text(War + "/_msgPanel/msgLabel") == "晨星骑士团占领了银月谷的矿点"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AChoiceWithNoKnightTickedSendsNothingAndOnceTheWarIsOpenNoEnemyCanBeChosen()
    {
        // getinfo is answered with an array, closed first and open second. Saving a relation
        // fetches getinfo again, which is why the count reaches 2 and the panel then treats the
        // war as open.
        GameServer server = ToFirstPanel("[" + Info.Replace("OPEN", "0") + ", " + Info.Replace("OPEN", "1") + "]",
            "\"UnionWar.select\": {\"list\": [{\"id\": \"u2\", \"short_name\": \"暗影\", \"num\": 18, \"state\": 0}]}, \"UnionWar.relation\": {}");
        const string Choice = First + "/LandWarChoicePanel";
        Play.Click(First + "/downFormation/startState/Grid1/0");
        Assert.True(Play.Until(() => Play.Find(Choice + "/scrollView/grid/itemObject(Clone)") != null));
        // With nothing ticked, okBtn sends no relation request.
        Play.Click(Choice + "/okBtn");
        Play.Wait(0.3f);
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("UnionWar.relation"));

        Play.Find(Choice + "/scrollView/grid/itemObject(Clone)/toggle1").GetComponent<UIToggle>().value = true;
        Play.Click(Choice + "/okBtn");
        Assert.True(Play.Until(() => server.Requests.FindAll(r => r == "UnionWar.getinfo").Count == 2 && Play.Find(Choice) == null));
        Play.Wait(0.3f);
        // Once the war is open, clicking a relation slot only shows a tip, and no second select
        // request is sent.
        Play.Click(First + "/downFormation/startState/Grid1/1");
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "军团战已开始, 不能再更改宿敌与盟友");
        Assert.Single(server.Requests.FindAll(r => r.StartsWith("UnionWar.select")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheLandsRanksSpeedUpsCardLogsAndBalanceThenTheMapsRanksAwardsAndTheWarsEndShowTheirAnswers()
    {
        GameServer server = ToLand("\"UnionWar.unionranks\": {\"id\": 2, \"rank\": 1, \"list\": [{\"rank\": 1, \"id\": \"u1\", \"name\": \"晨星骑士团\", \"short_name\": \"晨星\", \"score\": 600, \"gem\": 300, \"score_percent\": 40}]}, " +
            "\"UnionWar.roleranks\": {\"rank\": 5, \"list\": [{\"rank\": 5, \"uid\": \"10001\", \"mod\": \"hero1\", \"role_name\": \"勇者小明\", \"quality\": 2, \"score\": 1200, \"union_name\": \"晨星\"}]}, \"UnionWar.buyspeed\": {}");
        Play.Click(War + "/knightRankBtn");
        // unionranks rank 1 for land 2 becomes 我方排名: 1 (领地2), and score_percent 40 becomes 40%.
        Assert.True(Play.Until(() => Play.Text(War + "/LandWarGradePanel2/rankTxt") == "我方排名: 1 (领地2)"));
        Assert.Equal("积分占比: 40%", Play.Text(War + "/LandWarGradePanel2/scrollView/grid/itemObject(Clone)/percentTxt2"));
        Play.Click(War + "/addBtn");
        // The buy panel offers 10 speed-ups for 20 diamonds. okBtn sends buyspeed with num "10" as
        // a string.
        Assert.Equal("购买10次加速, 花费20钻石", Play.Text(War + "/LandWarBuyPanel/descTxt"));
        Play.Click(War + "/LandWarBuyPanel/okBtn");
        // revengeBtn on the first notice opens the reply panel. The role holds no debuff card, so
        // backBtn is disabled.
        Play.Click(War + "/noticeItem1/revengeBtn");
        Assert.Equal("暗影骑士团对我方使用了减益卡 x[ff0000]1", Play.Text(War + "/LandWarReplyPanel/msgTxt"));
        Assert.Equal("手中没有可用的减益卡", Play.Text(War + "/LandWarReplyPanel/tipTxt"));
        Assert.False(Play.Find(War + "/LandWarReplyPanel/backBtn").GetComponent<UIButton>().isEnabled);

        // A balance push of type 2 names the land. Its okBtn leaves the land with leaveland and
        // returns to the map.
        server.Push("UnionWar.balance", "{\"type\": 2, \"name\": \"银月谷\"}");
        Assert.True(Play.Until(() => Play.Text(War + "/LandWarTipPanel/descTxt") == "银月谷已被占领, 立即获得50%的积分"));
        Play.Click(War + "/LandWarTipPanel/okBtn");
        Assert.True(Play.Until(() => Play.Find(War) == null && Play.Text(Map + "/myRankTxt") == "3"));
        Play.Click(Map + "/gradeRankBtn");
        // roleranks gives rank 5 and a score of 1200.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/LandWarGradePanel/rankTxt") == "我的排名: 5"));
        Assert.Equal("1200", Play.Text("IndexMain/parent/LandWarGradePanel/scrollView/grid/itemObject(Clone)/gradeTxt"));
        Play.Click(Map + "/rankAwardBtn");
        Assert.True(Play.Until(() => Play.Find(Map + "/LandWarAwardPanel/scrollView/grid/itemObject(Clone)") != null));
        Play.Click(Map + "/landAwardBtn");
        Assert.Equal("银月谷", Play.Text(Map + "/LandWarAwardPanel2/Grid/awardItem2/nameTxt"));

        // A close push lists the winner and opens the end panel, while the preparation panel stays
        // in place.
        server.Push("UnionWar.close", "{\"list\": [{\"id\": 1, \"name\": \"晨星骑士团\", \"short_name\": \"晨星\"}]}");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/LandWarEndPanel/Grid/nameTxt1") == "☆晨星☆晨星骑士团"));
        Assert.Equal("下次军团战: 周六 20:00", Play.Text("IndexMain/parent/LandWarEndPanel/tipTxt"));
        Assert.NotNull(Play.Find(First));
        Assert.Contains("UnionWar.unionranks {\"id\":2}", server.Requests);
        Assert.Contains("UnionWar.buyspeed {\"num\":\"10\"}", server.Requests);
        Assert.Contains("UnionWar.leaveland", server.Requests);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BelowTheLandWarsMenuLevelTheKnightsLandWarButtonIsDisabledAndShowsTheLevel()
    {
        // Level 14 is below the 15 the label names. Union is trimmed because it is the only answer
        // passed.
        IndexTests.LoginToIndex(14, Union.TrimEnd(' ', ','));
        Play.Click("IndexMain/parent/IndexPanel/knightBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/KnightPanel/limitLevelTxt") == "15 级开放领地战"));
        Assert.False(Play.Find("IndexMain/parent/KnightPanel/bigBtn1").GetComponent<UIButton>().isEnabled);
        Assert.NotNull(Play.Find("IndexMain/parent/KnightPanel/bigBtn1limitSign"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AMineTakenByTheRoleFollowsTheLandsSyncsAndHurtsAndAnEmptiedMineShowsSo()
    {
        // The occupy answer puts this order on pos 2 at full hp, 1000 of 1000.
        GameServer server = ToLand("\"UnionWar.occupy\": {\"id\": 2, \"pos\": 2, \"gem\": 100, \"quality\": 2, \"owner\": \"晨星骑士团\", \"uname\": \"晨星\", " +
            "\"rname\": \"勇者小明\", \"rmod\": \"hero1\", \"rquality\": 2, \"hp\": 1000, \"hp_max\": 1000, \"fly\": 0}");
        const string Mine = War + "/minerals/mineral11";
        Play.Click(Mine);
        Assert.True(Play.Until(() => Play.Text(Mine + "/occupy/ShortNameTxt") == "晨星"));
        Assert.Contains("UnionWar.occupy {\"id\":2,\"pos\":2}", server.Requests);

        // In the sync, pos 2 drops to hp 600 of 1000, giving a fill of 0.6, and its score 15
        // floats as 积分+15. pos 1 has gem 0, so mineral10 shows 已采空 and loses its avatar.
        server.Push("UnionWar.sync", "{\"gems\": [{\"pos\": 1, \"hp\": 800, \"gem\": 0, \"score\": 0}, {\"pos\": 2, \"hp\": 600, \"gem\": 90, \"score\": 15}]}");
        Assert.True(Play.Until(() => Play.Text(Mine + "/textPrefab(Clone)") == "积分+15"));
        // The third argument compares the fill amounts to 3 decimal places.
        Assert.Equal(0.6f, Play.Find(Mine + "/occupy/hpProgress").GetComponent<UISprite>().fillAmount, 3);
        Assert.Equal("已采空", Play.Text(War + "/minerals/mineral10/noneTxt"));
        Assert.Null(Play.Find(War + "/minerals/mineral10/occupy/Avatar"));

        // The kill push lowers hp from 600 to 450, so the label reads 黑骑士 -150 (600 - 450) and the
        // fill becomes 0.45.
        server.Push("UnionWar.kill", "{\"pos\": 2, \"hp\": 450, \"role_name\": \"黑骑士\"}");
        Assert.True(Play.Until(() => System.Array.Exists(Play.Find(Mine).GetComponentsInChildren<UILabel>(), l => l.text == "黑骑士 -150")));
        Assert.Equal(0.45f, Play.Find(Mine + "/occupy/hpProgress").GetComponent<UISprite>().fillAmount, 3);
        Assert.Empty(Engine.Errors);
    }
}
