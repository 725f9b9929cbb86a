/*
 * Drives the league and league war screens end to end. Each test logs in through
 * IndexTests.LoginToIndex with a number and canned answers keyed by method name, clicks panels
 * found by scene path and waits on labels or data with Play.Until. It then compares the GameServer
 * request log, whose entries are a method name optionally followed by its JSON parameters, and
 * ends by asserting that UnityEngine.Engine.Errors stayed empty. Info and War are shared answers;
 * several tests rewrite the league id in Info to change which league, and so which name, the role
 * sees, and war events are pushed with server.Push.
 */
using Xunit;

/// <summary>League (J27) and league war (J28), each opened from Index.</summary>
public class LeagueTests
{
    /// <summary>
    /// Canned League.getinfo answer for league 2. The text "id": 2 occurs once in it, since
    /// pray_num is a different key, so Info.Replace("\"id\": 2", ...) changes only the league id
    /// and with it the league name the panels are expected to show.
    /// </summary>
    private const string Info = "\"League.getinfo\": {\"id\": 2, \"title\": \"\", \"owner\": \"10001\", \"owner_name\": \"勇者小明\", \"contact\": \"123456\", \"flush_time\": 1765040000, \"pray_num\": 2, \"gift_level\": 1}";
    /// <summary>
    /// League.getWarInfo answer: three cities whose attack and defend fields hold league ids (city
    /// 2 has a defender only), a single member, and owner fields that feed playerNameTxt on the war
    /// panel.
    /// </summary>
    private const string War = "\"League.getWarInfo\": {\"owner_id\": \"10001\", \"owner_name\": \"勇者小明\", \"pos\": 1, \"server_time\": 1765000000, \"reset_time\": 1765040000, " +
        "\"map\": [{\"id\": 1, \"attack\": 2, \"defend\": 1, \"status\": 1}, {\"id\": 2, \"defend\": 1}, {\"id\": 3, \"attack\": 3, \"defend\": 2, \"status\": 1}], " +
        "\"members\": [{\"uid\": \"10001\", \"role_name\": \"勇者小明\", \"mod\": \"head1\", \"quality\": 3, \"position\": 1}]}";
    /// <summary>
    /// Path prefixes for the league info panel and the league war panel; W is also passed to
    /// Play.Find to check that the war panel never opened.
    /// </summary>
    private const string L = "IndexMain/parent/LeaguePanel/info";
    private const string W = "IndexMain/parent/LeagueWar";

    /// <summary>
    /// True when any label currently under TipsManager shows exactly this text; used inside
    /// Play.Until because a tip may only appear after a server answer arrives.
    /// </summary>
    private static bool Tipped(string text)
    {
        return System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == text);
    }

    /// <summary>
    /// A panel that asks before it listens (its OnEnable's order) can miss a quick answer: it is opened again to ask again.
    /// </summary>
    private static bool AskedUntil(string path, System.Func<bool> answered)
    {
        // Found once before any toggling, so the same object is deactivated and reactivated on
        // each retry.
        UnityEngine.GameObject panel = Play.Find(path);
        // At most three Play.Until waits with a limit of 5. Each unanswered wait toggles the panel
        // off and on so its OnEnable asks again. After the third toggle the loop ends without
        // another wait, and answered() alone decides the result.
        for (int i = 0; i < 3 && !Play.Until(answered, 5); i++)
        {
            panel.SetActive(false);
            panel.SetActive(true);
        }
        return answered();
    }

    /// <summary>
    /// Joins league 2 from the select panel, then visits positions, welfare, goddesses and the edit
    /// form in that order. The final assert pins the whole ordered sequence of League requests, so
    /// adding, removing or reordering a step changes the expected list.
    /// </summary>
    [Fact]
    public void J27ARoleWithoutALeagueJoinsOneThenSeesItsInfoPositionsWelfareGoddessesAndEditsIt()
    {
        // Friend.getinfo serves two friends, in leagues 1 and 2. League.pray lowers pray_num from
        // 2 to 1 and sets league_medal to 120. League.donate raises goddess 1 to level 3 and
        // leaves 4 personal and 49 league donations, the numbers the labels are checked against.
        GameServer server = IndexTests.LoginToIndex(12, "\"League.join\": {\"id\": 2}, " + Info + ", " +
            "\"Friend.getinfo\": {\"friend\": [{\"uid\": \"20001\", \"role_name\": \"路人甲\", \"league_id\": 1}, {\"uid\": \"20004\", \"role_name\": \"路人丁\", \"league_id\": 2}]}, " +
            "\"League.getPosList\": {\"rank\": 3, \"list\": [{\"uid\": \"10001\", \"role_name\": \"勇者小明\", \"mod\": \"head1\", \"quality\": 3, \"pos\": 1}]}, " +
            "\"League.pray\": {\"data\": {\"pray_num\": 1, \"crit\": 2}, \"change\": {\"role\": {\"league_medal\": 120}}}, " +
            "\"League.getGoddess\": {\"donate_max\": 50, \"donate_role_max\": 5, \"list\": [{\"id\": 1, \"level\": 1, \"exp\": 40}, {\"id\": 2, \"level\": 3, \"exp\": 0}]}, " +
            "\"League.donate\": {\"id\": 1, \"level\": 3, \"exp\": 0, \"coin\": 1, \"donate_max\": 49, \"donate_role_max\": 4}");
        Play.Click("IndexMain/parent/IndexPanel/leagueBtn");
        Assert.Equal("x100", Play.Text("IndexMain/parent/LeagueSelectPanel/itembox1/countTxt"));
        Play.Click("IndexMain/parent/LeagueSelectPanel/btn2");
        Assert.Equal("确定加入暗影联盟吗?", Play.Text("DialogManager/context"));
        Play.Click("DialogManager/okBtn");
        // The name comes from the League.getinfo answer asked after the join, and role.league_id 2
        // shows that the join answer's id was stored.
        Assert.True(Play.Until(() => Play.Text(L + "/nameTxt") == "暗影联盟"));
        Assert.Equal(2, UnitySingleton<DataManager>.Instance.role.league_id);
        Assert.Equal("盟主: 勇者小明", Play.Text(L + "/kingTxt"));
        Assert.Equal("QQ群：123456", Play.Text(L + "/qqTxt"));

        Play.Click(L + "/btn1");
        Assert.True(Play.Until(() => Play.Text(L + "/honorPanel/rankTxt") == "我的排名: 3"));
        Assert.Equal("[00C0FF]勇者小明[-]", Play.Text(L + "/honorPanel/nameTxt1"));
        Play.Click(L + "/honorPanel/addBtn1");
        Play.Click(L + "/honorPanel/setPanel/selectBtn1");
        const string F = L + "/honorPanel/setPanel/fiendPanel/list/grid/itemObject(Clone)";
        Assert.True(Play.Until(() => Play.Find(F) != null));
        // Of the two friends served, exactly one list item is expected, and the click below
        // targets the friend whose league_id matches the joined league.
        Assert.Single(Play.Find(L + "/honorPanel/setPanel/fiendPanel/list/grid").GetComponentsInChildren<FirendScrollItem>());
        Play.Click(F + "/路人丁");
        Play.Click(L + "/honorPanel/setPanel/saveBtn");
        // Saving sends setManager with the chosen friend on the left and an empty right, then a
        // second getPosList; counting getPosList requests is how the test waits for the refresh.
        Assert.True(Play.Until(() => server.Requests.FindAll(r => r == "League.getPosList").Count == 2));
        Play.Click(L + "/honorPanel/returnBtn");
        Play.Click(L + "/btn2");
        Assert.Equal("今日还可祈福2次", Play.Text(L + "/welfarePanel/countTxt"));
        Play.Click(L + "/welfarePanel/okBtn");
        Assert.True(Play.Until(() => Play.Text(L + "/welfarePanel/countTxt") == "今日还可祈福1次"));
        Assert.Equal("勋章: 120", Play.Text(L + "/welfarePanel/resTxt"));
        Play.Click(L + "/welfarePanel/returnBtn");

        Play.Click(L + "/btn4");
        Assert.True(Play.Until(() => Play.Text(L + "/godnessPanel/descTxt") == "法师攻击+2%"));
        Play.Click(L + "/godnessPanel/coinBtn1");
        Assert.True(Play.Until(() => Play.Text(L + "/godnessPanel/restTxt") == "个人剩余4次, 联盟剩余49次"));
        Assert.Equal("Lv.3", Play.Text(L + "/godnessPanel/levelTxt"));
        // The second donate click must only tip: the final request list holds a single
        // League.donate.
        Play.Click(L + "/godnessPanel/coinBtn1");
        Assert.True(Play.Until(() => Tipped("女神已满级")));
        Play.Click(L + "/godnessPanel/returnBtn");

        Play.Click(L + "/editBtn");
        Play.Type(L + "/editPanel/nameTxt", "星辰联盟");
        Play.Click(L + "/editPanel/selectBtn");
        Play.Click(L + "/editPanel/grid/selectListBtn0");
        Play.Click(L + "/editPanel/saveBtn");
        // The modify request is followed by a second getinfo. Waiting for that count makes the
        // whole edit round trip finish before the request log is compared.
        Assert.True(Play.Until(() => server.Requests.FindAll(r => r == "League.getinfo").Count == 2));
        // The modify payload carries the typed title, an empty short_name and the contact from
        // getinfo, with info and type taken from the form and its first list choice.
        Assert.Equal(new[] { "League.join {\"id\":2}", "League.getinfo", "League.getPosList", "League.setManager {\"left\":\"路人丁\",\"right\":\"\"}", "League.getPosList", "League.pray", "League.getGoddess", "League.donate {\"id\":1,\"type\":1}",
            "League.modify {\"title\":\"星辰联盟\",\"short_name\":\"\",\"info\":\"行走暗影的联盟\",\"type\":\"微信群\",\"contact\":\"123456\"}", "League.getinfo" },
            server.Requests.FindAll(r => r.StartsWith("League.")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>
    /// The random join sends id 0 and is answered with id 3. The success panel must show league 3's
    /// name while LeaguePanel does not yet exist, and the league panel opens only after okBtn.
    /// </summary>
    [Fact]
    public void J27ARandomJoinShowsTheLeagueItGaveBeforeTheLeague()
    {
        // The getinfo answer is rewritten to league 3 so that it matches the join answer.
        GameServer server = IndexTests.LoginToIndex(12, "\"League.join\": {\"id\": 3}, " + Info.Replace("\"id\": 2", "\"id\": 3"));
        Play.Click("IndexMain/parent/IndexPanel/leagueBtn");
        Play.Click("IndexMain/parent/LeagueSelectPanel/autoBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/LeagueSelectPanel/success/descTxt") == "恭喜你加入了自由联盟!"));
        Assert.Null(Play.Find("IndexMain/parent/LeaguePanel"));
        Play.Click("IndexMain/parent/LeagueSelectPanel/success/okBtn");
        Assert.True(Play.Until(() => Play.Text(L + "/nameTxt") == "自由联盟"));
        Assert.Equal(new[] { "League.join {\"id\":0}", "League.getinfo" }, server.Requests.FindAll(r => r.StartsWith("League.")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J27TheLeaguesMembersAndLogListWhatTheServerSends()
    {
        // Both answers are wrapped in an extra array. The member's pos 7, daily_point 30 and
        // online 1 are the values behind the expected position, contribution and online labels.
        GameServer server = IndexTests.LoginToIndex(12, "\"League.getMembers\": [[{\"uid\": \"20001\", \"role_name\": \"路人甲\", \"quality\": 2, \"level\": 10, \"pos\": 7, \"point\": 800, \"daily_point\": 30, \"online\": 1}]], " +
            "\"League.getLogs\": [[{\"time\": \"12-01 10:00\", \"msg\": \"路人甲加入了联盟\"}]], \"RoleHero.getHeros\": {\"list\": {}}");
        Play.Click("IndexMain/parent/IndexPanel/leagueMemberBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/LeagueMemberPanel/list/grid/itemObject(Clone)/posTxt") == "平民"));
        Assert.Equal("今日贡献 30", Play.Text("IndexMain/parent/LeagueMemberPanel/list/grid/itemObject(Clone)/donateTxt"));
        Assert.Equal("在线", Play.Text("IndexMain/parent/LeagueMemberPanel/list/grid/itemObject(Clone)/timeTxt"));
        Play.Click("IndexMain/parent/IndexPanel/leagueMessageBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/LeagueMessagePanel/list/table/itemObject(Clone)/showTxt") == "12-01 10:00   路人甲加入了联盟"));
        Assert.Contains("League.getMembers", server.Requests);
        Assert.Contains("League.getLogs", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>
    /// City 3 is clicked first, and the side-choice panel is expected. City 1 is clicked next, and
    /// the battle panel opens directly; the attack then only tips.
    /// </summary>
    [Fact]
    public void J28TheLeagueWarShowsItsCitiesJoinsABattleAndAnAttackWithoutFlagsSendsNothing()
    {
        // League.getEnterInfo gets two answers, one for each expected request in order: league 0
        // for city 3, then league 1 for city 1.
        GameServer server = IndexTests.LoginToIndex(12, Info.Replace("\"id\": 2", "\"id\": 1") + ", " + War + ", \"League.getEnterInfo\": [{\"league\": 0}, {\"league\": 1}], " +
            "\"League.enterWar\": {\"info\": {\"id\": 1, \"attack\": 2, \"defend\": 1, \"status\": 1, \"attack_kill\": 3, \"defend_kill\": 5}, " +
            "\"attack\": [{\"uid\": \"20002\", \"role_name\": \"路人乙\", \"league_id\": 2}], \"defend\": [], \"league\": 1, \"morale\": 100}, " +
            "\"League.getWarList\": {\"list\": [{\"id\": 1, \"attack\": 2, \"defend\": 1, \"status\": 1, \"attack_per\": 40, \"defend_per\": 60}]}");
        // Role fields are set after login and before the league button is clicked: league_id 1
        // matches the rewritten Info, and glory_level is set to 1 before the war opens.
        UnitySingleton<DataManager>.Instance.role.league_id = 1;
        UnitySingleton<DataManager>.Instance.role.glory_level = 1;
        Play.Click("IndexMain/parent/IndexPanel/leagueBtn");
        Assert.True(Play.Until(() => Play.Text(L + "/nameTxt") == "光明联盟"));
        Play.Click(L + "/btn5");
        Assert.True(Play.Until(() => Play.Text(W + "/playerNameTxt") == "杯主: 勇者小明"));
        Assert.Equal("[ff5a5a]光明[-]", Play.Text(W + "/leagueNameTxt"));
        // War has three cities, two defended by league 1 and one by league 2; the expected 67% and
        // 33% are two thirds and one third, rounded.
        Assert.Equal("67%", Play.Text(W + "/perTxt1"));
        Assert.Equal("33%", Play.Text(W + "/perTxt2"));
        Assert.True(Play.Until(() => Play.Text(W + "/warListPanel/list/grid/itemObject(Clone)/nameTxt2") == "光明战队"));

        Play.Click(W + "/map/point3/clickSign");
        Assert.True(Play.Until(() => Play.Text(W + "/fightOKPanel/descTxt") == "自由联盟正在进攻暗影联盟, 选择加入的一方"));
        Play.Click(W + "/map/point1/clickSign");
        // The enterWar info has defend_kill 5, shown on the second kill label. Morale 100 comes
        // with no hurt field, and the morale text shows 0%.
        Assert.True(Play.Until(() => Play.Text(W + "/LeagueBattleWar/warItem/menTxt2") == "击杀 5"));
        Assert.Equal("士气 100 (0%)", Play.Text(W + "/LeagueBattleWar/moraleTxt"));
        // This enterWar answer has no num field, unlike the one in the combat test, and the attack
        // is expected to tip and send no combatWar.
        Play.Click(W + "/LeagueBattleWar/atkBtn");
        Assert.True(Play.Until(() => Tipped("没有战旗了")));
        // The short wait gives any stray request time to reach the server before the log is
        // filtered.
        Play.Wait(0.2f);
        Assert.Equal(new[] { "League.getEnterInfo {\"id\":3}", "League.getEnterInfo {\"id\":1}", "League.enterWar {\"id\":1,\"league\":1}" },
            server.Requests.FindAll(r => r.StartsWith("League.getEnter") || r.StartsWith("League.enterWar") || r.StartsWith("League.combatWar")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>
    /// The hang panel reads League.getAutoinfo. Starting the hang sends startAutoWar, which has no
    /// canned answer. After that, clicking a city must only tip and send no getEnterInfo.
    /// </summary>
    [Fact]
    public void J28TheHangShowsItsGainsAndOnceStartedACityTipsAndSendsNothing()
    {
        GameServer server = IndexTests.LoginToIndex(15, Info.Replace("\"id\": 2", "\"id\": 1") + ", " + War + ", \"League.getWarList\": {\"list\": []}, \"League.getAutoinfo\": {\"auto\": 0, \"auto_res\": \"3:1001:10\", \"auto_num\": 4, \"paynum\": 1, \"num\": 20}");
        UnitySingleton<DataManager>.Instance.role.league_id = 1;
        UnitySingleton<DataManager>.Instance.role.glory_level = 1;
        Play.Click("IndexMain/parent/IndexPanel/leagueBtn");
        Assert.True(Play.Until(() => Play.Text(L + "/nameTxt") == "光明联盟"));
        Play.Click(L + "/btn5");
        Assert.True(Play.Until(() => Play.Text(W + "/resTxt") == "挂机加成 0%"));
        Play.Click(W + "/hangBtn");
        // The last field of auto_res, 10, is the count shown as x10 in the first item box.
        Assert.True(Play.Until(() => Play.Text(W + "/WarHangPanel/grid/ItemBox1/countTxt") == "x10"));
        Assert.Equal("20%", Play.Text(W + "/WarHangPanel/thumbTxt"));
        Assert.Equal("50", Play.Text(W + "/WarHangPanel/goldTxt"));
        Play.Click(W + "/WarHangPanel/startBtn");
        Assert.True(Play.Until(() => Play.Text(W + "/isHangTxt") == "挂机中"));
        Assert.NotNull(Play.Find(W + "/WarHangPanel/stopBtn"));
        Play.Click(W + "/WarHangPanel/closeBtn");
        Play.Click(W + "/map/point1/clickSign");
        Assert.True(Play.Until(() => Tipped("挂机中不能手动出战")));
        Play.Wait(0.2f);
        // Filtering on "Auto" picks only the two auto requests, in the order they were sent.
        Assert.Equal(new[] { "League.getAutoinfo", "League.startAutoWar" }, server.Requests.FindAll(r => r.StartsWith("League.") && r.Contains("Auto")));
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("League.getEnterInfo"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J28TheLeagueWarIsClosedBelowItsLevelAndALandAwardIsFetchedOnceOnlyWhereEarned()
    {
        // Logs in with 5 and the unchanged Info, so the role is in league 2. getCityInfo marks
        // award 1 as earned (award_1 1) and not yet fetched (get_1 0), and says nothing of award
        // 2.
        GameServer server = IndexTests.LoginToIndex(5, Info + ", " + War + ", \"League.getCityInfo\": {\"award_1\": 1, \"get_1\": 0, \"rank\": {\"h1\": {}, \"h2\": {}, \"h3\": {}, \"h4\": {}}}");
        UnitySingleton<DataManager>.Instance.role.league_id = 2;
        Play.Click("IndexMain/parent/IndexPanel/leagueBtn");
        Assert.True(Play.Until(() => Play.Text(L + "/nameTxt") == "暗影联盟"));
        Play.Click(L + "/btn5");
        // Below the war's level only a tip appears and W is never created, which is also why
        // getWarInfo must be absent at the end.
        Assert.True(Play.Until(() => Tipped("联盟战10级开放")));
        Assert.Null(Play.Find(W));

        Play.Click("IndexMain/parent/IndexPanel/leagueLandAwardBtn");
        const string A = "IndexMain/parent/LeagueWarLandAwardPanel";
        // The land award panel asks before it listens, so AskedUntil reopens it until
        // leagueWar.landAward is filled.
        Assert.True(AskedUntil(A, () => UnitySingleton<DataManager>.Instance.leagueWar.landAward != null));
        Assert.Equal("12:30结算", Play.Text(A + "/btnTxt1"));
        Play.Click(A + "/btn2");
        // Tab 2 has no award in the answer and its button stays disabled; tab 1's button is
        // enabled.
        Assert.False(Play.Find(A + "/okBtn").GetComponent<UIButton>().isEnabled);
        Play.Click(A + "/btn1");
        Assert.True(Play.Find(A + "/okBtn").GetComponent<UIButton>().isEnabled);
        Play.Click(A + "/okBtn");
        // After the claim, tab 1's button turns disabled, so a second click cannot fetch again:
        // exactly one cityAward with h 1 is expected.
        Play.Click(A + "/btn1");
        Assert.False(Play.Find(A + "/okBtn").GetComponent<UIButton>().isEnabled);
        Play.Wait(0.2f);
        Assert.Equal(new[] { "League.cityAward {\"h\":1}" }, server.Requests.FindAll(r => r.StartsWith("League.cityAward")));
        Assert.DoesNotContain("League.getWarInfo", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J28AnAttackSendsItsCombatWhoseWinEventGradeUpAndWarEndShowTheirPanels()
    {
        // Here enterWar has num 1. combatWar answers with point 10, res 3:1001:5, morale 90 and
        // defend_kill 6. League.event answers a failure (success 0) with morale 80 and hurt -5.
        GameServer server = IndexTests.LoginToIndex(12, Info + ", " + War + ", \"League.getEnterInfo\": {\"league\": 1}, \"League.getWarList\": {\"list\": []}, " +
            "\"League.enterWar\": {\"info\": {\"id\": 1, \"attack\": 2, \"defend\": 1, \"status\": 1}, \"league\": 1, \"num\": 1, \"morale\": 100}, " +
            "\"League.combatWar\": {\"point\": 10, \"res\": \"3:1001:5\", \"morale\": 90, \"hurt\": 0, \"type\": 1, \"info\": {\"id\": 1, \"attack\": 2, \"defend\": 1, \"status\": 1, \"defend_kill\": 6}}, " +
            "\"League.event\": {\"choose\": 1, \"success\": 0, \"morale\": 80, \"hurt\": -5}");
        UnitySingleton<DataManager>.Instance.role.league_id = 1;
        UnitySingleton<DataManager>.Instance.role.glory_level = 1;
        Play.Click("IndexMain/parent/IndexPanel/leagueBtn");
        // Waits for both the button and the getinfo request, so the war is opened only after the
        // league info was asked.
        Assert.True(Play.Until(() => Play.Find(L + "/btn5") != null && server.Requests.Contains("League.getinfo")));
        Play.Click(L + "/btn5");
        Assert.True(Play.Until(() => Play.Text(W + "/playerNameTxt") == "杯主: 勇者小明"));
        Play.Click(W + "/map/point1/clickSign");
        Assert.True(Play.Until(() => Play.Find(W + "/LeagueBattleWar") != null));
        Play.Click(W + "/LeagueBattleWar/atkBtn");
        // The attack sends combatWar with batch 1 for city 1.
        Assert.True(Play.Until(() => server.Requests.Contains("League.combatWar {\"batch\":1,\"id\":1}")));
        Assert.True(Play.Until(() => Play.Text(W + "/LeagueBattleWar/winPanel/itemTxt1") == "[00FF00]体力药水[-]"));
        Assert.True(Play.Until(() => Tipped("获得10积分")));
        Assert.Equal("击杀 6", Play.Text(W + "/LeagueBattleWar/warItem/menTxt2"));
        Assert.Equal("士气 90 (0%)", Play.Text(W + "/LeagueBattleWar/moraleTxt"));
        // A second passes before the win panel's background is clicked, which then shows the event
        // panel.
        Play.Wait(1);
        Play.Click(W + "/LeagueBattleWar/winPanel/black");
        Assert.Equal("路边有一队迷路的商人, 要护送他们吗?", Play.Text(W + "/LeagueBattleWar/eventPanel/showTxt"));
        Play.Click(W + "/LeagueBattleWar/eventPanel/okBtn");
        Assert.True(Play.Until(() => Play.Text(W + "/LeagueBattleWar/eventPanel/showTxt") == "中了埋伏, 士气受挫"));
        Assert.Equal("[ff0000]失败: 伤害加成-5%[-]", Play.Text(W + "/LeagueBattleWar/eventPanel/descTxt"));
        // The event's hurt of -5 appears as -5% beside the new morale of 80.
        Assert.Equal("士气 80 (-5%)", Play.Text(W + "/LeagueBattleWar/moraleTxt"));
        Assert.Contains("League.event {\"id\":1,\"choose\":1}", server.Requests);

        // gloryUp arrives as a server push rather than an answer, and it opens the grade-up panel.
        server.Push("League.gloryUp", "{\"res\": \"3:1002:3\"}");
        Assert.True(Play.Until(() => Play.Text(W + "/LeagueGradeUpPanel/gradeTxt2") == "男爵2"));
        Play.Wait(0.2f); // the war info the grade-up asks for is answered
        // getWarInfo is counted before warClose, so the last check can show that the close asks
        // for war info again.
        int asked = server.Requests.FindAll(r => r == "League.getWarInfo").Count;
        server.Push("League.warClose", "{\"next\": \"20:00\", \"list\": [{\"id\": 1, \"win\": 1, \"attack\": 2, \"defend\": 1, \"attack_rate\": 62, \"defend_rate\": 38}]}");
        Assert.True(Play.Until(() => Play.Text(W + "/LeagueWarEndPanel/rankTxt") == "下一场: 20:00"));
        // The warClose entry lists attack league 2 then defend league 1; win 1 with attack_rate 62
        // gives the attacker the green winning text, and defend_rate 38 gives the defender the red
        // losing text, followed by a newline.
        Assert.Equal("光明王城 : [00ff00]暗影联盟(62%)胜[-] VS [ff0000]光明联盟(38%)负[-]\n", Play.Text(W + "/LeagueWarEndPanel/contentTxt"));
        // Closing the war removes the battle panel.
        Assert.Null(Play.Find(W + "/LeagueBattleWar"));
        Assert.True(Play.Until(() => server.Requests.FindAll(r => r == "League.getWarInfo").Count > asked));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J28TheCityShowsTheOnlineFriendsAmongPassersBy()
    {
        // Friend.online serves one friend with a short_name, which is expected as a bracketed
        // prefix before that friend's name on one of the city's avatars.
        GameServer server = IndexTests.LoginToIndex(12, "\"Friend.online\": {\"online\": [{\"uid\": \"20001\", \"role_name\": \"路人甲\", \"mod\": \"head2\", \"short_name\": \"光明\"}]}");
        Play.Click("IndexMain/parent/IndexPanel/cityBtn");
        System.Func<CityAvatar[]> avatars = () => Play.Find("IndexMain/parent/CityPanel").GetComponentsInChildren<CityAvatar>();
        // AskedUntil reopens the city panel until an avatar carries that name.
        Assert.True(AskedUntil("IndexMain/parent/CityPanel", () => System.Array.Exists(avatars(), a => a.nameTxt.text == "[光明]路人甲")));
        Play.Wait(0.1f);
        // After a brief wait, the city is expected to hold 40 avatars in all, the online friend
        // among them.
        Assert.Equal(40, avatars().Length);
        Assert.Contains("Friend.online", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
