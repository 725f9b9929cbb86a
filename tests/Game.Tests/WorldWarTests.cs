/*
 * Checks the world war screens end to end. Each test logs in to Index through
 * IndexTests.LoginToIndex with canned server answers, and most then open the world war map through
 * OpenWorldWar. They click buttons by scene path and assert on label text, on tips under
 * TipsManager and on the exact request strings the GameServer logged. The World answers place the
 * role's city at (10, 12) and a mark at (11, 12); tests change single answers in it with string
 * Replace or append extra answers after it. A few tests open older panels straight from Index
 * buttons without the map.
 */
using Xunit;
using System.Linq;

/// <summary>The world war: its map opened from Index, and the screens its buttons open.</summary>
public class WorldWarTests
{
    private const string W = "IndexMain/parent/WorldWarPanel";

    /// <summary>A role at (10, 12) with its city there, a mark, no wars, no tips. The war list (a placeholder, so shown) asks
    /// for the tile (0, 0) off the map: that answer is an error.</summary>
    private const string World = "\"WorldWar.getinfo\": [{\"x\": 10, \"y\": 12, \"city\": 1, \"alliance_id\": \"\", \"license_num\": 8, \"license_buy\": 0, \"license_expire\": 0, " +
        "\"exchange\": 0, \"target_open\": 1, \"list\": {\"1|1\": [\"1,10,12,勇者城,,1\", \"2,11,12,1,0\"]}, \"login\": {\"reward\": []}}], " +
        "\"WorldWar.getChatList\": {\"type\": 1, \"list\": []}, \"WorldWar.tips\": {\"list\": {}, \"count\": 0, \"msg1\": 0, \"msg2\": 0, \"msg3\": 0}, " +
        "\"WorldWar.warlist\": {\"list\": []}, \"WorldWar.getMarkList\": {\"list\": [{\"x\": 11, \"y\": 12, \"id\": 1, \"name\": \"铁矿\", \"type\": 1, \"durable\": 0}]}, " +
        "\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}";

    /// <summary>
    /// Logs in with the world answers plus any extras and clicks the world war button. It returns
    /// the server only after the map shows the floor at the role's city and a WorldWar.tile request
    /// has gone out, so every caller starts from a settled map.
    /// </summary>
    private static GameServer OpenWorldWar(string more, string world = World)
    {
        // The empty check keeps a trailing comma out of the answer map when a test adds no answers
        // of its own.
        GameServer server = IndexTests.LoginToIndex(20, world + (more == "" ? "" : ", " + more));
        Play.Click("IndexMain/parent/IndexPanel/worldWarBtn");
        // Floor objects are named x|y; 10|12 is the role's position from the getinfo answer. On
        // failure the message lists the requests and engine errors.
        Assert.True(Play.Until(() => Play.Find(W + "/WorldWar/floor/10|12") != null), string.Join(",", server.Requests) + string.Join(";", UnityEngine.Engine.Errors));
        Assert.True(Play.Until(() => server.Requests.Exists(r => r.StartsWith("WorldWar.tile")))); // the map's move to the city asks its tile
        return server;
    }

    [Fact]
    public void J33TheWorldWarMapShowsTheLicencesAndTheFloorsAroundTheRolesCity()
    {
        GameServer server = OpenWorldWar("");
        // The 8 is license_num from World's getinfo answer.
        Assert.Equal("8/20", Play.Text(W + "/licenceTxt"));
        // The half-second wait gives the remaining start-up requests, such as warlist, time to be
        // logged before they are checked.
        Play.Wait(0.5f);
        Assert.Contains("WorldWar.getinfo", server.Requests);
        Assert.Contains("WorldWar.warlist", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J36WithoutAUnionTheUnionButtonListsUnionsAndAnApplicationIsSent()
    {
        // One union with num 12 and max 30, which become the member count checked below.
        GameServer server = OpenWorldWar("\"WorldWar.getAllianceList\": {\"list\": [{\"id\": \"a1\", \"name\": \"铁血联盟\", \"level\": \"3\", \"exp\": 100, \"city\": 0, \"num\": 12, \"max\": 30, \"apply\": 0}]}");
        Play.Click(W + "/bottomMenu/Grid/mBtn2");
        const string U = "IndexMain/parent/Wow3UnionApplyPanel/scrollView/grid/itemObject(Clone)";
        // The union name is shown inside a [u] tag, and the row's member text is num/max.
        Assert.True(Play.Until(() => Play.Text(U + "/nameTxt") == "[u]铁血联盟"));
        Assert.Equal("12/30", Play.Text(U + "/memberTxt"));
        Play.Click(U + "/applyBtn");
        // The application carries type 1 and the union's id string from the list answer.
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.apply {\"type\":1,\"id\":\"a1\"}")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J37TheMailButtonShowsTheWorldWarMailsOfTheFirstTab()
    {
        // One mail from sender fuid 20001 with message id m1, plus an empty reply list for
        // WorldWar.getMsgReply.
        GameServer server = OpenWorldWar("\"WorldWar.getmsgList\": {\"type\": 1, \"list\": [{\"fuid\": \"20001\", \"id\": \"m1\", \"from\": \"路人甲\", \"pos\": 0, \"title\": \"结盟\", " +
            "\"time\": 1765000000, \"text\": \"一起打城吧\", \"res\": \"\", \"done\": 0, \"isnew\": 1}]}, \"WorldWar.getMsgReply\": {\"list\": []}");
        Play.Click(W + "/emailBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/Wow3EmailPanel/list/grid/itemObject(Clone)/titleTxt") == "结盟"));
        // The mail button asks for the first tab as type 1.
        Assert.Contains("WorldWar.getmsgList {\"type\":1}", server.Requests);
        Play.Click("IndexMain/parent/Wow3EmailPanel/list/grid/itemObject(Clone)/openBtn");
        Play.Type("IndexMain/parent/Wow3EmailPanel/boxPanel/inputTxt", "好的");
        Play.Click("IndexMain/parent/Wow3EmailPanel/boxPanel/replyBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/Wow3EmailPanel/boxPanel") == null)); // the reply closes the one box
        // The reply is addressed by the mail's id m1, not by the sender's fuid, and carries the
        // typed text.
        Assert.Contains("WorldWar.sendMsg {\"type\":1,\"text\":\"好的\",\"to\":\"m1\"}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J42TheReportButtonListsTheReportsWithTheirPlace()
    {
        // A single report at (11, 12). The attacker has a leader and quality 3; the defender has
        // only a name and a total of 120.
        GameServer server = OpenWorldWar("\"WorldWar.getReportList\": {\"list\": [{\"id\": 5, \"type\": 1, \"tileid\": 1, \"grab\": 0, \"win\": 1, \"x\": 11, \"y\": 12, \"time\": 1765000000, \"count\": 1, " +
            "\"attacker\": {\"id\": \"10001\", \"name\": \"勇者小明\", \"leader\": \"艾伦\", \"total\": 300, \"quality\": 3}, \"defender\": {\"id\": \"20001\", \"name\": \"路人甲\", \"total\": 120}}]}");
        const string R = "IndexMain/parent/Wow3ReportPanel/scrollView/grid/itemObject(Clone)";
        Play.Click(W + "/reportBtn");
        // The place name matches the mark that World's mark list puts at (11, 12), followed by a
        // yellow Lv.1.
        Assert.True(Play.Until(() => Play.Text(R + "/posTxt") == "铁矿[FFFF00]Lv.1"));
        Assert.Equal("进攻", Play.Text(R + "/typeTxt"));
        // The attacker fills the left side with its leader's name in a colour tag. The defender's
        // total fills the right side's troop count.
        Assert.Equal("[00C0FF]艾伦[-]", Play.Text(R + "/heroLeft/heroNameTxt"));
        Assert.Equal("兵力 120", Play.Text(R + "/heroRight/numTxt"));
        Assert.Contains("WorldWar.getReportList", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J38AChatMessageIsSentButNotAnEmptyOneAndTheServersMessageShowsInTheChatAndTheStripAbove()
    {
        string msg = "{\"type\": 1, \"uid\": \"20001\", \"role_name\": \"路人甲\", \"text\": \"集合\", \"time\": \"\", \"server\": \"\", \"mod\": \"head2\"}";
        // The same message object is used three times. World's chat list is replaced with two
        // copies of it, and the WorldWar.chat answer pushes it once more as WorldWar.chatmsg.
        GameServer server = OpenWorldWar("\"WorldWar.chat\": {\"data\": {}, \"push\": {\"WorldWar.chatmsg\": " + msg + "}}", World.Replace("{\"type\": 1, \"list\": []}", "{\"type\": 1, \"list\": [" + msg + ", " + msg + "]}"));
        Assert.True(Play.Until(() => Play.Find(W + "/Wow3MainUpPanel/scroll/grid/item(Clone)") != null));
        // The short wait lets any duplicate rows appear in the strip before the row count is
        // checked.
        Play.Wait(0.2f);
        Assert.Equal(2, Play.Find(W + "/Wow3MainUpPanel/scroll/grid").transform.childCount); // each message once
        Play.Click(W + "/Wow3MainUpPanel/chatBtn");
        const string C = "IndexMain/parent/Wow3ChatPanel";
        Assert.True(Play.Until(() => Play.Find(C) != null));
        // This first send happens with an empty input and must not produce a request; the single
        // WorldWar.chat check at the end proves it.
        Play.Click(C + "/sendBtn");
        Play.Type(C + "/inputTxt", "集合");
        Play.Click(C + "/sendBtn");
        // The pushed message appears in the chat panel's left-hand list inside its colour tag.
        Assert.True(Play.Until(() => Play.Text(C + "/list1/grid/leftObject(Clone)/msgTxt") == "[383838]集合[-]"));
        // Three rows: the two from the chat list plus the pushed one, shown as sender name, colon
        // and text.
        Assert.True(Play.Until(() => Play.Find(W + "/Wow3MainUpPanel/scroll/grid").transform.childCount == 3));
        Assert.Equal("路人甲: 集合", Play.Text(W + "/Wow3MainUpPanel/scroll/grid/item(Clone)"));
        Assert.Single(server.Requests.FindAll(r => r.StartsWith("WorldWar.chat ")));
        Assert.Contains("WorldWar.chat {\"type\":1,\"text\":\"集合\"}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J40TheArmyButtonOpensTheMainCityWhoseScienceAndTroopsAreAskedFor()
    {
        // Science has one entry, and the troop answer lists one troop with no heroes or forts.
        GameServer server = OpenWorldWar("\"WorldWar.tech\": {\"list\": [{\"id\": 1, \"level\": 2, \"expire\": 0}]}, " +
            "\"WorldWar.troop\": {\"rnum\": 0, \"rmax\": 100, \"rexpire\": 0, \"bonus\": 0, \"list\": [{\"id\": 1, \"power\": 1200, \"speed\": 10, \"leader\": 1, \"num\": 300, \"max\": 500, " +
            "\"state\": 0, \"place\": 0, \"posmax\": 3, \"heros\": []}], \"heros\": {}, \"fortress\": []}");
        Play.Click(W + "/bottomMenu/Grid/mBtn1");
        // Opening the main city asks for troops with go 0.
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.troop {\"go\":0}")));
        // The science panel's task line shows 0 once the tech answer is in.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/Wow3MainPanel/sciencePanel/listTxt") == "科技任务 0"));
        Assert.Contains("WorldWar.tech", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>The map mode as its prefab holds it (prefabs.txt). The role's tile lies in city 1: its capital and town show, each capital on the map with its state.</summary>
    [Fact]
    public void J39TheMapModeShowsTheCapitalsAndTheRolesCityAndGoesToTypedCoordinates()
    {
        // Two answers are keyed by request name plus its exact JSON body: the tile at (10, 12) and
        // the buildings of country 1. The bare WorldWar.building key, whose answer also carries a
        // field entry, sits beside them for the plain request.
        GameServer server = OpenWorldWar("\"WorldWar.tile {\\\"x\\\":10,\\\"y\\\":12}\": {\"type\": 1, \"x\": 10, \"y\": 12, \"city\": 1}, \"WorldWar.getFortressList\": {\"list\": []}, " +
            "\"WorldWar.building {\\\"country\\\":1}\": {\"country\": 1, \"list\": [{\"id\": 1, \"state\": 1}, {\"id\": 10, \"state\": 0}, {\"id\": 11, \"state\": 0}]}, " +
            "\"WorldWar.building\": {\"country\": 0, \"list\": [" + string.Join(", ", Enumerable.Range(1, 9).Select(i => "{\"id\": " + i + ", \"state\": " + (i == 5 ? 2 : 0) + "}")) + "], \"field\": [\"12-13-1\"]}");
        Play.Click(W + "/markList/lookBtn");
        // The detail title names the city of the role's tile, city 1.
        Assert.True(Play.Until(() => Play.Text(W + "/Wow3MapPanel/detailPanel/image/titleTxt") == "北境州"));
        // The scroll grid holds exactly two labels, and the first is wrapped in a colour tag.
        Assert.Equal(new[] { "[1A5CED]北境城 Lv5", "铁石城 Lv3" }, Play.Find(W + "/Wow3MapPanel/scrollView/grid").GetComponentsInChildren<UILabel>().Select(l => l.text));
        Assert.Equal("bigcity03", Play.Find(W + "/Wow3MapPanel/mapBg/points/point5").GetComponent<UISprite>().spriteName);
        Assert.Contains("WorldWar.tile {\"x\":10,\"y\":12}", server.Requests);
        Assert.Equal("前往", Play.Text(W + "/Wow3MapPanel/goBtn/goBtnTxt"));
        // Opening the map mode must not ask for getinfo a second time.
        Assert.Single(server.Requests.FindAll(r => r == "WorldWar.getinfo"));
        Play.Type(W + "/Wow3MapPanel/xPosTxt", "12");
        Play.Type(W + "/Wow3MapPanel/yPosTxt", "14");
        Play.Click(W + "/Wow3MapPanel/goBtn");
        // This is checked without waiting, so the go button must close the map panel at once.
        Assert.Null(Play.Find(W + "/Wow3MapPanel"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J41AFortressTheServerDescribesOpensItsPanelWithItsNameAndLevel()
    {
        // No extra answers are given, because the fort panel is opened only by a message the
        // server pushes unasked.
        GameServer server = OpenWorldWar("");
        server.Push("WorldWar.fortressInfo", "{\"id\": 3, \"name\": \"北要塞\", \"level\": 2, \"x\": 11, \"y\": 12, \"bonus\": 0, \"buildup\": 0, \"troop\": []}");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/Wow3FortPanel/bottom/nameTxt") == "北要塞"));
        // The level shows as a bare number.
        Assert.Equal("2", Play.Text("IndexMain/parent/Wow3FortPanel/bottom/levelTxt"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>The role's own hero (master) is an infantryman: the barracks list the troops of his weapon.</summary>
    private const string Army = "\"RoleHero.getHeros\": {\"list\": {\"1\": {\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"level\": 12, \"quality\": 3, \"master\": 1}}}, " +
        "\"WorldWar.troop\": {\"list\": {\"1\": 300}, \"wound\": {\"1\": 100}, \"fight\": {}}";

    [Fact]
    public void J34TheBarracksRecruitButNotNoneCureAndRest()
    {
        // Army is extended with answers for recruit, cure and vacation. The vacation answer
        // carries troop 297, which is 300 less the 3 rested.
        GameServer server = IndexTests.LoginToIndex(20, Army + ", \"WorldWar.recruit\": {\"id\": 3, \"num\": 1, \"expire\": 0}, \"WorldWar.cure\": {\"list\": {\"1\": 1}, \"expire\": 0}, " +
            "\"WorldWar.vacation\": {\"type\": 1, \"list\": {\"1\": 3}, \"expire\": 0, \"troop\": {\"1\": 297}}");
        const string A = "IndexMain/parent/WorldWarArmyPanel";
        Play.Click("IndexMain/parent/IndexPanel/worldWarArmyBtn");
        // The barracks row shows 300, the count Army's troop list gives id 1.
        Assert.True(Play.Until(() => Play.Text(A + "/recruitPanel/ScrollView1/grid/itemObject(Clone)/sliderItem/numTxt2") == "300"));
        Play.Click(A + "/recruitPanel/recruitBtn");
        // Recruiting with nothing picked gives a red tip at once; the final request list shows no
        // recruit went out for it.
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "[FF0000]请选择招募数量");
        // One press of addBtn picks 1, which the confirm dialog and the recruit body then carry.
        Play.Click(A + "/recruitPanel/sliderItem/addBtn");
        Play.Click(A + "/recruitPanel/recruitBtn");
        Assert.Equal("确定招募 Lv3步兵: 1 吗?", Play.Text("DialogManager/context"));
        Play.Click("DialogManager/okBtn");
        Assert.True(Play.Until(() => Play.Find(A + "/recruitPanel/flashBtn") != null));
        // bottomItem2 switches to the cure panel, and later bottomItem4 switches to the rest
        // panel.
        Play.Click(A + "/ScrollView2/bottomGrid/bottomItem2");
        Play.Click(A + "/curePanel/ScrollView1/grid/itemObject(Clone)/addBtn");
        Play.Click(A + "/curePanel/cureBtn");
        Play.Click("DialogManager/okBtn");
        // The cured count 1 comes from the cure answer's list.
        Assert.True(Play.Until(() => Play.Text(A + "/curePanel/cureNumTxt") == "1"));
        Play.Click(A + "/ScrollView2/bottomGrid/bottomItem4");
        Play.Click(A + "/restPanel/ScrollView1/grid/itemObject(Clone)/addBtn");
        Play.Click(A + "/restPanel/restBtn");
        Play.Click("DialogManager/okBtn");
        // 3 is the rest count from the vacation answer.
        Assert.True(Play.Until(() => Play.Text(A + "/restPanel/restNumTxt") == "3"));
        // This is the full ordered list of WorldWar requests. The cure and vacation bodies pack
        // their picks as id:count strings, and there is no entry for the empty recruit.
        Assert.Equal(new[] { "WorldWar.troop", "WorldWar.recruit {\"id\":3,\"num\":1}", "WorldWar.cure {\"data\":\"1:1\"}", "WorldWar.vacation {\"type\":1,\"data\":\"1:3\"}" },
            server.Requests.FindAll(r => r.StartsWith("WorldWar.")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J35TheMarriageListsTheSingleMembersAndAProposalIsSentButNoSearchWithoutARing()
    {
        // One single member with online1 set; the role itself has state 0 and an empty spouse.
        GameServer server = IndexTests.LoginToIndex(20, "\"Union.marriage\": {\"num\": 1, \"max\": 3, \"state\": 0, \"spouse\": \"\", \"list\": [{\"id\": 7, \"state\": 0, \"uid\": \"20001\", " +
            "\"target\": \"\", \"role_name1\": \"路人甲\", \"level1\": 20, \"mod1\": \"head2\", \"quality1\": 2, \"pos1\": 4, \"online1\": 1, \"pos2\": 4}]}");
        const string M = "IndexMain/parent/WorldWarMarriagePanel";
        Play.Click("IndexMain/parent/IndexPanel/worldWarMarriageBtn");
        Assert.True(Play.Until(() => Play.Text(M + "/ScrollView/grid/itemObject(Clone)/nameTxt1") == "[00FF00]路人甲[-]"));
        Assert.Equal("单身", Play.Text(M + "/Sprite/nameTxt"));
        // This is null only if both the marry panel and the ring-buying panel are absent.
        Assert.Null(Play.Find(M + "/marryPanel") ?? Play.Find(M + "/buyringPanel"));
        Assert.Equal("在线", Play.Text(M + "/ScrollView/grid/itemObject(Clone)/statusTxt1"));
        Play.Click(M + "/AppBtn");
        // Without a ring, the search button only tips; the final Union request list shows it sent
        // nothing.
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "没有永恒之戒, 无法征婚");
        Play.Click(M + "/ScrollView/grid/itemObject(Clone)/ApplicationBtn");
        // A proposal carries the list entry's id 7, not the member's uid.
        Assert.True(Play.Until(() => server.Requests.Contains("Union.propose {\"id\":7}")));
        Assert.Equal(new[] { "Union.marriage", "Union.propose {\"id\":7}" }, server.Requests.FindAll(r => r.StartsWith("Union.")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J34ATileIsAttackedByATroopWhichMarchesAndIsRecalled()
    {
        // Two replacements are made on World. A tile answer for (11, 12) owned by uid 20001 is
        // added beside the failing tile answer. Warlist becomes two answers, the second holding
        // troop 1 at (11, 12).
        string world = World.Replace("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}", "\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tile {\\\"x\\\":11,\\\"y\\\":12}\": {\"type\": 2, \"x\": 11, \"y\": 12, " +
            "\"uid\": \"20001\", \"role_name\": \"路人甲\", \"city\": 1, \"id\": 1, \"name\": \"铁矿\", \"durable\": 80, \"durable_max\": 100, \"guard_list\": []}")
            .Replace("\"WorldWar.warlist\": {\"list\": []}", "\"WorldWar.warlist\": [{\"list\": []}, {\"list\": [{\"id\": 1, \"state\": 1, \"num\": 300, \"leader\": 1, " +
            "\"taskid\": 9, \"x\": 11, \"y\": 12, \"uid\": \"10001\", \"role_name\": \"勇者小明\", \"mod\": \"head1\", \"side\": 1, \"quality\": 3}]}]");
        // The troop answer gives troop 1 with 300 of 500, the count the battle panel shows;
        // conscriptinfo and the hero list are supplied as well.
        GameServer server = OpenWorldWar("\"WorldWar.troop\": {\"rnum\": 0, \"rmax\": 100, \"list\": [{\"id\": 1, \"power\": 1200, \"speed\": 10, \"num\": 300, \"max\": 500, " +
            "\"state\": 0, \"place\": 0, \"posmax\": 3, \"heros\": []}], \"heros\": {}, \"fortress\": []}, \"WorldWar.conscriptinfo\": {\"troopid\": 1, \"heros\": {}}, \"RoleHero.getHeros\": {\"list\": {\"1\": {\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"quality\": 3}}}", world);
        const string B = "IndexMain/parent/Wow3BattlePanel";
        Play.Click(W + "/WorldWar/floor/11|12");
        // On a tile of another uid, the fifth menu button reads as attack, unlike the spy label it
        // gets on the role's own tile in the next test.
        Assert.True(Play.Until(() => Play.Text(W + "/WorldWar/floor/11|12/menu/mBtn5/btnTxt5") == "攻击"));
        Play.Click(W + "/WorldWar/floor/11|12/menu/mBtn5");
        Assert.True(Play.Until(() => Play.Text(B + "/itemScrollView/grid/itemObject(Clone)/numTxt") == "300/500"));
        Play.Click(B + "/itemScrollView/grid/itemObject(Clone)");
        Assert.True(Play.Until(() => Play.Text(B + "/ensurePanel/titleTxt") == "攻城确认"), string.Join(",", server.Requests) + string.Join(";", UnityEngine.Engine.Errors) + Play.Text(B + "/ensurePanel/titleTxt"));
        Play.Click(B + "/ensurePanel/gotoBtn");
        Assert.True(Play.Until(() => Play.Find(W + "/troopScrollView/grid/itemObject(Clone)") != null));
        Play.Click(W + "/troopScrollView/grid/itemObject(Clone)");
        // Selecting the troop row opens its info item, whose state text is checked.
        Assert.True(Play.Until(() => Play.Text(W + "/infoItemPanel/WorldWarBackItem/stateTxt") == "行军中"), string.Join(";", UnityEngine.Engine.Errors));
        Play.Click(W + "/infoItemPanel/WorldWarBackItem/backBtn");
        Play.Click("DialogManager/okBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.back {\"troop\":1}")));
        // The attack on this tile went out with type 12 and troop 1, before the recall.
        Assert.Contains("WorldWar.attack {\"x\":11,\"y\":12,\"type\":12,\"troop\":1}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J34OnItsOwnMineATroopSpiesButCollectsNotWithoutALicence()
    {
        // license_num is set to 0, and the tile at (11, 12) is given uid 10001 with the role's
        // name.
        string world = World.Replace("\"license_num\": 8", "\"license_num\": 0").Replace("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}", "\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tile {\\\"x\\\":11,\\\"y\\\":12}\": " +
            "{\"type\": 2, \"x\": 11, \"y\": 12, \"uid\": \"10001\", \"role_name\": \"勇者小明\", \"grow\": 0, \"city\": 1, \"id\": 1, \"durable\": 100, \"durable_max\": 100, \"guard_list\": []}");
        GameServer server = OpenWorldWar("\"WorldWar.troop\": {\"list\": [{\"id\": 1, \"power\": 1200, \"speed\": 10, \"num\": 300, \"max\": 500, \"posmax\": 3, \"heros\": []}], " +
            "\"heros\": {}, \"fortress\": []}, \"WorldWar.conscriptinfo\": {\"troopid\": 1, \"heros\": {}}", world);
        const string B = "IndexMain/parent/Wow3BattlePanel";
        const string M = W + "/WorldWar/floor/11|12/menu";
        Play.Click(W + "/WorldWar/floor/11|12");
        // On this tile the fifth button carries the spy label. mBtn7 opens the collect confirm
        // checked below.
        Assert.True(Play.Until(() => Play.Text(M + "/mBtn5/btnTxt5") == "侦查"));
        Play.Click(M + "/mBtn7");
        Assert.True(Play.Until(() => Play.Find(B + "/itemScrollView/grid/itemObject(Clone)") != null));
        Play.Click(B + "/itemScrollView/grid/itemObject(Clone)");
        Assert.True(Play.Until(() => Play.Text(B + "/ensurePanel/titleTxt") == "采集确认"));
        Play.Wait(1);
        Play.Click(B + "/ensurePanel/gotoBtn");
        // With no licences the collect only tips; the single attack check at the end shows it sent
        // nothing.
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "行军令不足")));
        Play.Click(B + "/ensurePanel/closeBtn");
        Play.Wait(1);
        Play.Click(W + "/WorldWar/floor/11|12");
        Assert.True(Play.Until(() => Play.Find(M + "/mBtn5") != null));
        Play.Click(M + "/mBtn5");
        Play.Click(B + "/itemScrollView/grid/itemObject(Clone)");
        Assert.True(Play.Until(() => Play.Text(B + "/ensurePanel/titleTxt") == "侦查确认"));
        Play.Wait(1);
        Play.Click(B + "/ensurePanel/gotoBtn");
        // The spy goes out as an attack request with type 5.
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.attack {\"x\":11,\"y\":12,\"type\":5,\"troop\":1}")));
        Assert.Single(server.Requests.FindAll(r => r.StartsWith("WorldWar.attack")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J33TheOlderWorldWarPanelsOpenFromTheirButtonsOnIndex()
    {
        IndexTests.LoginToIndex(20, "\"RoleItem.list\": {\"list\": []}");
        // Seventeen panel names, each with a button named worldWar plus the name plus Btn on the
        // Index panel.
        foreach (string n in new[] { "Troop", "Attack", "Recall", "Spy", "Collectres", "Declaration", "Appointment", "Military", "Details", "Gen",
            "Detdefend", "Detdself", "Detenemy", "Detprivate", "Detresources", "Up", "Write" })
        {
            Play.Click("IndexMain/parent/IndexPanel/worldWar" + n + "Btn");
            // This is checked at once, without Play.Until. The panel must exist right after the
            // click and carry a component of the same name; n labels any failure.
            Assert.True(Play.Find("IndexMain/parent/WorldWar" + n + "Panel")?.GetComponent("WorldWar" + n + "Panel") != null, n);
        }
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J35TheRankPanelsTabsSwitchAndItCloses()
    {
        IndexTests.LoginToIndex(20, "\"RoleItem.list\": {\"list\": []}");
        const string R = "IndexMain/parent/WorldWarRankPanel";
        Play.Click("IndexMain/parent/IndexPanel/worldWarRankBtn");
        Play.Click(R + "/ScrollView2/bottomGrid/bottomItem2");
        // The selection sign moves from the first tab to the second.
        Assert.NotNull(Play.Find(R + "/ScrollView2/bottomGrid/bottomItem2/selectSign"));
        Assert.Null(Play.Find(R + "/ScrollView2/bottomGrid/bottomItem1/selectSign"));
        Play.Click(R + "/closeBtn");
        // Closing removes the panel object from the scene.
        Assert.Null(Play.Find(R));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
