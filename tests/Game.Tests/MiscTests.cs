/*
 * Exercises many Index features the same way: log in through IndexTests.LoginToIndex with canned
 * answers, open a feature from Index or the adventure strip, then check labels, sprites and the
 * GameServer request log, ending with an empty UnityEngine.Engine.Errors. Panels are addressed by
 * scene paths, with "(Clone)" marking instantiated list items. ToMysteryEvent is the shared entry
 * for mystery tests: it serves a Rich.getinfo with the caller's event list and opens MysteryPanel
 * before the test's own steps. Tips are read from TipsManager's labels, and short waits before a
 * request-log check give stray requests time to arrive.
 */
using Xunit;

/// <summary>Sign-in, daily, collection, maze, mystery, the login balance and the tavern keep list, each opened from Index.</summary>
public class MiscTests
{
    /// <summary>
    /// Sign.start gets two answers, one for each expected Sign.start request: the first adds day 2
    /// to the signed list, the second day 3.
    /// </summary>
    [Fact]
    public void J54SignInSignsTodayAndShowsTheDaysReward()
    {
        GameServer server = IndexTests.LoginToIndex(5, "\"Sign.getinfo\": {\"round\": 1, \"count\": 3, \"add\": 1, \"list\": {\"1\": 1}}, " +
            "\"Sign.start\": [{\"pos\": 2, \"count\": 3, \"list\": {\"1\": 1, \"2\": 1}}, {\"pos\": 3, \"count\": 3, \"list\": {\"1\": 1, \"2\": 1, \"3\": 1}}]");
        Play.Click("IndexMain/parent/IndexPanel/signInBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/SignInPanel") != null));
        // Child 2 of the grid is the third day. getinfo's count is 3 and only day 1 is signed, so
        // that day is expected to show as today, neither ticked nor made up.
        SignInItem day3 = Play.Find("IndexMain/parent/SignInPanel/grid").transform.GetChild(2).GetComponent<SignInItem>();
        Assert.True(day3.today.activeSelf && !day3.gou.activeSelf && !day3.bu.activeSelf);
        // place i shows the day whose count is i; the missed day 2 is made up as point 2
        Assert.Equal("x1", day3.transform.parent.GetChild(0).GetComponent<SignInItem>().countTxt.text);
        // OnClick is sent straight to day 2's box, which asks to make up the missed day for 20
        // diamonds.
        day3.transform.parent.GetChild(1).GetComponent<SignInItem>().box.SendMessage("OnClick");
        Assert.Equal("花费 20 钻石补签?", DiamondsDialog.Instance.context.text);
        Play.Click("DiamondsDialog/okBtn");
        // The make-up sign sends point 2, and the reward label is expected to move to x2.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/SignInPanel/panel/item/countTxt") == "x2"));
        Play.Click("IndexMain/parent/SignInPanel/signBtn");
        // The plain sign sends point as the string "0", as the expected request shows, and ticks
        // today's item.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/SignInPanel/panel/item/countTxt") == "x3"));
        Assert.Equal("x2", Play.Text("IndexMain/parent/SignInPanel/panel/item1/countTxt"));
        Assert.True(day3.gou.activeSelf);
        // role.signin becomes 1 once today is signed.
        Assert.Equal(1, UnitySingleton<DataManager>.Instance.role.signin);
        Assert.Equal(new[] { "Sign.getinfo", "Sign.start {\"point\":2}", "Sign.start {\"point\":\"0\"}" }, server.Requests.FindAll(r => r.StartsWith("Sign")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J19TheTavernKeepListOpensFromTheHeroMergeSignsAKeptHeroAndALockedPlaceAsksForDiamonds()
    {
        // Two keep places are listed, a kept hero with uid 101 priced 500 and an empty one, with
        // buy_num 0; the third place is expected to be locked.
        string info = "{\"tavernInfo\": {\"buy_num\": 0, \"list\": [{\"uid\": 101, \"expire\": 1999999999, \"price\": 500}, {\"uid\": 0, \"expire\": 0, \"price\": 0}]}}";
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleMerge.info\": " + info + ", \"RoleScout.sign\": {}, " +
            "\"RoleTeam.getinfo\": {\"list\": [{\"type\": 1, \"equip\": {}, \"effect\": {}, \"cpi\": 980}]}");
        const string T = "IndexMain/parent/TavernPanel";
        Play.Click("IndexMain/parent/IndexPanel/equipBtn");
        // Waiting for teamList ensures the equip panel has its team before the merge button is
        // clicked.
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.equip.teamList != null));
        Play.Click("IndexMain/parent/EquipPanel/mergyBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/MergyPanel") != null));
        // the heroes tab (the prefab's toggle shows it)
        Play.Find("IndexMain/parent/MergyPanel").GetComponent<MergyPanel>().show(1);
        Play.Click("IndexMain/parent/MergyPanel/herosPanel/callBtn");
        // KeepScroll1 is the kept hero showing its price, KeepScroll2 shows the empty image and
        // KeepScroll3 the lock.
        Assert.True(Play.Until(() => Play.Text(T + "/keepList/grid/KeepScroll1/costTxt") == "500"));
        Assert.True(Play.Find(T + "/keepList/grid/KeepScroll2/spaceImg") != null && Play.Find(T + "/keepList/grid/KeepScroll3/lockImg") != null);
        Play.Click(T + "/keepList/grid/KeepScroll1");
        Assert.Equal("签约 [E040FF]艾伦[-]?", Play.Text(T + "/okPanel/title"));
        Assert.Equal("500", Play.Text(T + "/okPanel/getPrice"));
        // Signing sends RoleScout.sign with uid 101 and storage 1. The wait counts three
        // RoleMerge.info requests in all before the signed hero is checked.
        Play.Click(T + "/okPanel/recuitBtn");
        Assert.True(Play.Until(() => server.Requests.FindAll(r => r == "RoleMerge.info").Count == 3));
        // the signed hero shows outside the confirm panel, which is gone
        Assert.Equal("恭喜签约 [E040FF]艾伦[-]", Play.Text(T + "/recuitPanel/okPanel/nameTxt"));
        Assert.Null(Play.Find(T + "/okPanel"));
        // With buy_num 0, the locked place offers a purchase for 100 diamonds, and confirming
        // sends RoleMerge.buyRoom.
        Play.Click(T + "/keepList/grid/KeepScroll3");
        Assert.True(Play.Until(() => DiamondsDialog.Instance.context.text == "花费 100 钻石开启一个留存位?"));
        Play.Click("DiamondsDialog/okBtn");
        Play.Wait(0.2f);
        Assert.Contains("RoleScout.sign {\"uid\":101,\"storage\":1}", server.Requests);
        Assert.Contains("RoleMerge.buyRoom", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J53TheDailyPanelListsTheDaysQuestsAndClaimsADoneOnesActivePoints()
    {
        // Quest 1 (num 1 of max 1) is done and has a claim button; quest 2 (1 of 3) has none. The
        // reward answer's point 30 replaces 20 on the points label.
        GameServer server = IndexTests.LoginToIndex(5, "\"Role.quick\": {\"rich\": 4, \"maze\": 2}, " +
            "\"ActActive.getinfo\": {\"point\": 20, \"box\": [], \"list\": [{\"id\": 1, \"num\": 1, \"max\": 1}, {\"id\": 2, \"num\": 1, \"max\": 3}]}, " +
            "\"ActActive.reward\": {\"oldid\": 1, \"point\": 30}");
        const string D = "IndexMain/parent/DailyPanel";
        Play.Click("IndexMain/parent/IndexPanel/dailyBtn");
        Assert.True(Play.Until(() => Play.Text(D + "/activeList/grid/item1/titleTxt") == "完成一次试炼"));
        Assert.Equal("[ffffff]1 / 3[-]", Play.Text(D + "/activeList/grid/item2/countTxt"));
        // Role.quick's rich value 4 appears as 4/10 on the first activity item.
        Assert.Equal("4/10", Play.Text(D + "/activeItem1/countTxt"));
        Assert.Equal("[00ff00]20/100[-]", Play.Text(D + "/pointTxt"));
        Assert.Null(Play.Find(D + "/activeList/grid/item2/getBtn"));
        Play.Click(D + "/activeList/grid/item1/getBtn");
        Assert.True(Play.Until(() => Play.Text(D + "/pointTxt") == "[00ff00]30/100[-]"));
        // The claimed row is removed from the list.
        Assert.Null(Play.Find(D + "/activeList/grid/item1"));
        Assert.Contains("ActActive.reward {\"id\":1}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59TheLoginBalanceShowsTheOfflineExplorationsGainsAndTakesThem()
    {
        // The balance arrives inside the role change of the RoleItem.list answer; hero_exp 0 is
        // expected to add no item box.
        GameServer server = IndexTests.LoginToIndex(5, "\"RoleItem.list\": {\"data\": {\"list\": []}, \"change\": {\"role\": " +
            "{\"balanceInfo\": {\"time\": 7260, \"exp\": 1200, \"hero_exp\": 0, \"coin\": 3000, \"res\": \"3:1002:2\"}}}}, " +
            "\"RoleExplore.update\": {\"coin\": 3000, \"exp\": 1200, \"heroExp\": 0, \"login\": 1}");
        const string B = "IndexMain/parent/BalancePanel";
        // The half-second wait lets the balance arrive before the balance button is clicked.
        Play.Wait(0.5f);
        Play.Click("IndexMain/parent/IndexPanel/balanceBtn");
        // time 7260 seconds is 7200 (two hours) plus 60 (one minute), shown as 02:01:00.
        Assert.Equal("离线探索 02:01:00", Play.Text(B + "/timeTxt"));
        Assert.Equal("x1200", Play.Text(B + "/bg/Grid/ItemBox1/countTxt"));
        Assert.Equal("x3000", Play.Text(B + "/bg/Grid/ItemBox2/countTxt"));
        // The last field of res "3:1002:2" gives the third box x2; with hero_exp 0 there is no
        // fourth box.
        Assert.Equal("x2", Play.Text(B + "/bg/Grid/ItemBox3/countTxt"));
        Assert.Null(Play.Find(B + "/bg/Grid/ItemBox4"));
        Play.Click(B + "/okBtn");
        Play.Wait(0.2f);
        Assert.Null(Play.Find(B));
        // Taking the gains sends RoleExplore.update with an empty type and login 1, and the panel
        // closes.
        Assert.Contains("RoleExplore.update {\"type\":\"\",\"login\":1}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J58TheMysteryShowsItsDungeonAndAMerchantsGiftOpensNpcGivePanelWhoseGiftIsTaken()
    {
        // position 0 sits on the list's first entry, "3:101", which opens the give panel. Giving
        // sends Rich.event params 1, and the role change's coin 18200 updates the coin label.
        GameServer server = IndexTests.LoginToIndex(5, "\"Rich.getinfo\": {\"id\": 1, \"total\": 3, \"position\": 0, \"done\": 0, \"num\": 5, " +
            "\"list\": [\"3:101\", \"\", \"\"], \"block\": [], \"effect\": {}}, \"Rich.event\": {\"data\": {\"done\": 1}, \"change\": {\"role\": {\"coin\": 18200}}}");
        const string M = "IndexMain/parent/MysteryPanel";
        Play.Click("IndexMain/parent/IndexPanel/mysteryBtn");
        Assert.True(Play.Until(() => Play.Text(M + "/nameTxt") == "迷雾森林"));
        Assert.Equal("进度 0%", Play.Text(M + "/percentTxt"));
        Assert.Equal("[00FF00]体力药水[-] 1-2 个", Play.Text(M + "/descTxt1"));
        Assert.Equal("路上辛苦, 这些盘缠拿去吧", Play.Text(M + "/givePanel/talkTxt"));
        Assert.Equal("200", Play.Text(M + "/givePanel/moneyTxt"));
        Play.Click(M + "/givePanel/giveBtn1");
        Assert.True(Play.Until(() => Play.Text(M + "/givePanel/talkTxt") == "一路顺风!"));
        Assert.Equal("18200", Play.Text(M + "/coinTxt"));
        Play.Click(M + "/givePanel/okBtn");
        Assert.Null(Play.Find(M + "/givePanel"));
        // Rich requests must be exactly the info and the one event, in that order.
        Assert.Equal(new[] { "Rich.getinfo", "Rich.event {\"params\":1}" }, server.Requests.FindAll(r => r.StartsWith("Rich")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J56TheCollectionShowsItsSetPutsAHeroCardOfTheBagIntoItAndClaimsTheSetsReward()
    {
        // a team of two
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [{\"id\": 3, \"sysid\": \"4101\", \"num\": 1}]}, \"RoleHero.getHeros\": {\"list\": {" +
            "\"1\": {\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"level\": 12, \"quality\": 3, \"master\": 1, \"pos\": 1}, \"2\": {\"pid\": 2, \"sysid\": 102, \"name\": \"莉娜\", \"level\": 8, \"quality\": 2, \"pos\": 2}}}, " +
            "\"Collect.getinfo\": {\"list\": {\"1\": {}}, \"reward\": {}, \"count\": {\"1\": 0}, \"cpis\": {\"1\": 0}}, " +
            "\"Collect.set\": {\"id\": 1, \"count\": 1, \"cpi\": 50, \"chapter\": 1, \"list\": {\"0\": \"4101\"}}, \"Collect.reward\": {\"id\": 1, \"num\": 1}");
        const string C = "IndexMain/parent/CollectPanel";
        // fightList must hold both served heroes before the collection opens.
        Assert.True(Play.Until(() => UnitySingleton<DataManager>.Instance.hero.fightList?.Count == 2));
        Play.Click("IndexMain/parent/IndexPanel/collectBtn");
        Assert.True(Play.Until(() => Play.Text(C + "/nameTxt") == "[00C0FF]王国骑士[-]"));
        Assert.Equal("已收集 0", Play.Text(C + "/perTxt"));
        Assert.Equal("组合效果: [00ff00]攻击 5[-]\n已放入 0/1, 加成 0%", Play.Text(C + "/effectTxt"));
        Assert.NotNull(Play.Find(C + "/hero1/mask1"));
        // The masked hero is confirmed through DialogManager, sending Collect.set type 1, id 1,
        // pos 0, which puts card 4101 from the bag in. The answer's count 1 moves the put-in line
        // from 0/1 at 0% to 1/1 at 100% and removes the mask.
        Play.Click(C + "/hero1");
        Play.Click("DialogManager/okBtn");
        Assert.True(Play.Until(() => Play.Text(C + "/perTxt") == "已收集 1"));
        Assert.Equal("组合效果: [00ff00]攻击 5[-]\n已放入 1/1, 加成 100%", Play.Text(C + "/effectTxt"));
        Assert.Null(Play.Find(C + "/hero1/mask1"));
        Assert.Equal("100", Play.Text(C + "/cpiTxt"));
        // The reward list's first entry needs one card. With one collected, its button is enabled;
        // after Collect.reward with num 1, it turns disabled.
        Play.Click(C + "/perBtn");
        const string R = "IndexMain/parent/CollectRewardPanel/collectlist/grid/itemObject(Clone)";
        Assert.Equal("收集 1 张", Play.Text(R + "/titleTxt"));
        Assert.Equal("x3", Play.Text(R + "/item1/countTxt"));
        Assert.True(Play.Find(R + "/getBtn").GetComponent<UIButton>().isEnabled);
        Play.Click(R + "/getBtn");
        Assert.True(Play.Until(() => !Play.Find(R + "/getBtn").GetComponent<UIButton>().isEnabled));
        Assert.Contains("Collect.set {\"type\":1,\"id\":1,\"pos\":0}", server.Requests);
        Assert.Contains("Collect.reward {\"id\":1,\"num\":1}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J19WithEveryKeepPlaceBoughtALockedPlaceOnlyTips()
    {
        // buy_num 3 with one listed place: clicking the locked third place only tips that all
        // places are open, and no buyRoom is sent.
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleMerge.info\": {\"tavernInfo\": {\"buy_num\": 3, \"list\": [{\"uid\": 0, \"expire\": 0, \"price\": 0}]}}, " +
            "\"RoleTeam.getinfo\": {\"list\": [{\"type\": 1, \"equip\": {}, \"effect\": {}, \"cpi\": 980}]}");
        const string T = "IndexMain/parent/TavernPanel";
        Play.Click("IndexMain/parent/IndexPanel/equipBtn");
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.equip.teamList != null));
        Play.Click("IndexMain/parent/EquipPanel/mergyBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/MergyPanel") != null));
        // show(1) switches MergyPanel straight to its heroes tab without clicking the toggle.
        Play.Find("IndexMain/parent/MergyPanel").GetComponent<MergyPanel>().show(1);
        Play.Click("IndexMain/parent/MergyPanel/herosPanel/callBtn");
        Assert.True(Play.Until(() => Play.Find(T + "/keepList/grid/KeepScroll3/lockImg") != null));
        Play.Click(T + "/keepList/grid/KeepScroll3");
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "留存位已全部开启");
        Play.Wait(0.2f);
        Assert.DoesNotContain("RoleMerge.buyRoom", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J57TheMysterysFloorSelectHasNoFloorBeforeTheFirstAndAGoldDiceIsBoughtWithItsPoint()
    {
        // maxid 1 leaves floor 1 as the only choice. Rich.play answers with an error naming item
        // 1001, and the tip is expected to show that item's coloured name with the shortage
        // suffix.
        GameServer server = IndexTests.LoginToIndex(5, "\"Rich.getinfo\": {\"id\": 1, \"maxid\": 1, \"total\": 3, \"position\": 0, \"done\": 1, \"num\": 5, " +
            "\"list\": [\"\", \"\", \"\"], \"block\": [], \"effect\": {}}, \"Rich.play\": {\"error\": \"Resource.Item.Failed.1001\"}");
        const string M = "IndexMain/parent/MysteryPanel";
        Play.Click("IndexMain/parent/IndexPanel/mysteryBtn");
        Assert.True(Play.Until(() => Play.Text(M + "/nameTxt") == "迷雾森林"));
        // selectPanel does not exist until freshBtn is clicked.
        Assert.Null(Play.Find(M + "/selectPanel"));
        Play.Click(M + "/freshBtn");
        Assert.Equal("第 1 层", Play.Text(M + "/selectPanel/grid/floorItem0/floorTxt"));
        // With no floor left of the first, moving left only tips.
        Play.Click(M + "/selectPanel/leftBtn");
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "没有可选的楼层");
        Play.Click(M + "/selectPanel/backBtn");
        Play.Click(M + "/goldBtn");
        Play.Click(M + "/dicePanel/Grid/dice2");
        Assert.Equal("花费 20 钻石购买骰子?", DiamondsDialog.Instance.context.text);
        // Confirming the 20-diamond purchase sends Rich.play with point "2" for the second dice,
        // and progress stays at 0% after the error.
        Play.Click("DiamondsDialog/okBtn");
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "[00FF00]体力药水[-]不足")));
        Assert.Equal("进度 0%", Play.Text(M + "/percentTxt"));
        Assert.Equal(new[] { "Rich.getinfo", "Rich.play {\"point\":\"2\"}" }, server.Requests.FindAll(r => r.StartsWith("Rich")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J57TheMazeShowsItsFloorWalksOntoAStoneAndWithoutABadRuneOnlyTips()
    {
        // Starting state: the role at row 0 col 0, one event at row 0 col 2, walked list "0_0" and
        // nothing finished.
        string info = "{\"id\": 1, \"type\": 1, \"row\": 0, \"col\": 0, \"box_num\": 0, \"box_max\": 1, \"npc_num\": 0, \"npc_max\": 1, \"search_num_1\": 1, " +
            "\"list\": \"0_0\", \"events\": [{\"row\": 0, \"col\": 2, \"id\": 1}], \"finish\": {}}";
        // Maze.run answers with the same JSON rewritten: col 0 becomes 2, while the event's col is
        // already 2; box_num 0 becomes 1; the walked list gains 0_2; and finish, the only "{}}" in
        // the text, marks 0_2 as box.
        GameServer server = IndexTests.LoginToIndex(5, "\"Maze.getinfo\": " + info + ", \"Maze.run\": " +
            info.Replace("\"col\": 0", "\"col\": 2").Replace("\"box_num\": 0", "\"box_num\": 1").Replace("\"0_0\"", "\"0_0,0_2\"").Replace("{}}", "{\"0_2\": \"box\"}}"));
        const string M = "IndexMain/parent/MazePanel";
        Play.Click("IndexMain/parent/IndexPanel/mazeBtn");
        Assert.True(Play.Until(() => Play.Text(M + "/titleTxt") == "幽暗密林"));
        Assert.Equal("第 1 层", Play.Text(M + "/flagTxt"));
        Assert.Equal("免费搜寻(2)", Play.Text(M + "/awardBtn1/awardTxt"));
        // grid1 holds stones named row_col; 0_2 is expected as type1 and 0_4 as type1a, and grid2
        // has 1_0 but no 1_2.
        Assert.Equal("type1", Play.Find(M + "/grid1/0_2").GetComponent<UISprite>().spriteName);
        Assert.Equal("type1a", Play.Find(M + "/grid1/0_4").GetComponent<UISprite>().spriteName);
        Assert.Equal("event1", Play.Find(M + "/grid1/0_2/eventObj(Clone)").GetComponent<UISprite>().spriteName);
        Assert.True(Play.Find(M + "/grid2/1_0") != null && Play.Find(M + "/grid2/1_2") == null);
        Play.Click(M + "/grid1/0_2");
        // Walking to 0_2 sends Maze.run with row 0 and col 2. box_num 1 of box_max 1 then reads
        // 1/1, and the event icon becomes the box sprite.
        Assert.True(Play.Until(() => Play.Text(M + "/boxCountTxt") == "1/1"));
        Assert.Equal("1_box", Play.Find(M + "/grid1/0_2/eventObj(Clone)").GetComponent<UISprite>().spriteName);
        Assert.Equal("type1", Play.Find(M + "/grid1/2_2").GetComponent<UISprite>().spriteName);
        // With no bad rune, the clear button only tips, and the log keeps just the two Maze
        // requests.
        Play.Click(M + "/clearBtn");
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "当前没有负面符文");
        Play.Wait(0.2f);
        Assert.Equal(new[] { "Maze.getinfo", "Maze.run {\"row\":0,\"col\":2}" }, server.Requests.FindAll(r => r.StartsWith("Maze")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J53TheQuestsShowTheServersQuestsAndAClaimedOneGivesWayToTheNext()
    {
        // Quest 1 is complete (state 1), which is what doneCount 1 waits for. Quest 2 has 1 of 3
        // and shows a go button but no award button.
        GameServer server = IndexTests.LoginToIndex(5, "\"Quest.getinfo\": {\"list\": {\"1\": {\"num\": 5, \"max\": 5, \"state\": 1}, \"2\": {\"num\": 1, \"max\": 3, \"state\": 0}}}, " +
            "\"Quest.done\": {\"data\": {\"id\": 1, \"nextid\": 3, \"num\": 5, \"max\": 10, \"state\": 0}, \"change\": {\"role\": {\"coin\": 18500}}}");
        const string Q = "IndexMain/parent/QuestAndHeroPanel/quest/list/grid/";
        Play.Click("IndexMain/parent/IndexPanel/questBtn");
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.quest.doneCount == 1));
        // Q ends in a slash for building child paths; trimming it gives the grid itself, whose
        // first child is quest 1.
        UnityEngine.Transform grid = Play.Find(Q.TrimEnd('/')).transform;
        Assert.Equal("初出茅庐", grid.GetChild(0).Find("titleTxt").GetComponent<UILabel>().text);
        Assert.Equal("角色达到 5 级 (5/5)", grid.GetChild(0).Find("questTxt").GetComponent<UILabel>().text);
        Assert.Equal("在试炼中走 3 步 (1/3)", Play.Text(Q + "itemObject(Clone)/questTxt"));
        Assert.True(Play.Find(Q + "itemObject(Clone)/goBtn") != null && Play.Find(Q + "itemObject(Clone)/awardBtn") == null);
        // Claiming the first row sends Quest.done. The answer's nextid 3 puts the next quest at
        // the grid's end, unfinished, and its role change sets coin to 18500.
        grid.GetChild(0).Find("awardBtn").SendMessage("OnClick");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/IndexPanel/resPanel/coinTxt") == "18500"));
        Assert.True(Play.Until(() => grid.GetChild(grid.childCount - 1).Find("titleTxt").GetComponent<UILabel>().text == "小有名气"));
        Assert.Equal("未完成", grid.GetChild(grid.childCount - 1).Find("undoneTxt").GetComponent<UILabel>().text);
        Assert.Contains("Quest.getinfo", server.Requests);
        Assert.Contains("Quest.done {\"id\":1}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59AnAdventureMonsterTalksShowsItsRewardAndItsFightIsSentWhileTheTeamWalksOn()
    {
        // CROSS is a placeholder: it becomes 0 in the start answer and 1 in the start pushed along
        // with the event answer.
        const string Start = "{\"id\": 2, \"openid\": 2, \"cross\": CROSS, \"first\": 0, \"startTime\": 0, \"point\": 100, \"boxPoint\": 0, \"boxTime\": 0}";
        GameServer server = IndexTests.LoginToIndex(5, "\"RoleHero.getHeros\": {\"list\": {\"1\": {\"pid\": 1, \"sysid\": 101, \"level\": 12, \"cpi\": 980, \"pos\": 1}}}, " +
            "\"RoleExplore.start\": " + Start.Replace("CROSS", "0") + ", \"RoleExplore.event\": {\"data\": {}, \"push\": {\"RoleExplore.start\": " + Start.Replace("CROSS", "1") + "}}");
        Assert.True(Play.Until(() => Play.Find("IndexMain/adventrue/Avatar4") != null));
        Play.Click("IndexMain/adventrue/newRightBtn");
        // Going through fightNotenoughPanel sends RoleExplore.start with id 1, and the answer's id
        // 2 is expected to name stage 1-2.
        Play.Click("IndexMain/fightNotenoughPanel/goBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/adventrue/mapNameTxt") == "1-2 森林小径"));
        // cpi 3800 is set before the event, so the enemy strength label is expected to read
        // weaker.
        BaseMonoBehaviour.Data.role.cpi = 3800;
        Play.Click("IndexMain/adventrue/eventBtn");
        const string M = "IndexMain/parent/MonsterAttackPanel";
        Assert.True(Play.Until(() => Play.Text(M + "/talkTxt") == "站住! 把钱留下"));
        Assert.Equal("敌方战力: 较弱", Play.Text(M + "/descTxt"));
        Assert.Equal("[00FF00]体力药水[-] x1", Play.Text(M + "/bg/itemTxt1"));
        Play.Click(M + "/okBtn");
        Assert.Equal("休想!", Play.Text(M + "/talkTxt"));
        Play.Click(M + "/okBtn");
        // After the two talk steps, the fight is sent as RoleExplore.event index 1, stone1 shows
        // the finished-event sprite and the panel is gone.
        Assert.True(Play.Until(() => Play.Find("IndexMain/adventrue/stone1").GetComponent<UISprite>().spriteName == "Eventpointfinsh"));
        Assert.Null(Play.Find(M));
        // Three seconds of walking on must add no other RoleExplore request.
        Play.Wait(3);
        Assert.Equal(new[] { "RoleExplore.getinfo", "RoleExplore.start {\"id\":1}", "RoleExplore.event {\"index\":1}" }, server.Requests.FindAll(r => r.StartsWith("RoleExplore")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59TheRolesStageLoadsAtLoginOnTheMapTheWorldMapAndItsEvent()
    {
        // Login's RoleExplore.getinfo gives id 2 and openid 3. The map is expected to name stage
        // 1-2, world area m1 to show a fight marker, and m2 to show its level range without one.
        GameServer server = IndexTests.LoginToIndex(15, "\"RoleExplore.getinfo\": {\"id\": 2, \"openid\": 3, \"cross\": 0, \"first\": 0, \"startTime\": 0, \"point\": 100, \"boxPoint\": 0, \"boxTime\": 0}");
        Assert.True(Play.Until(() => Play.Text("IndexMain/adventrue/mapNameTxt") == "1-2 森林小径"));
        Play.Click("IndexMain/parent/IndexPanel/worldBtn");
        Assert.NotNull(Play.Find("IndexMain/parent/WorldPanel/bg1/m1/fight"));
        Assert.Equal("(Lv.10 ~ Lv.20)", Play.Text("IndexMain/parent/WorldPanel/bg1/m2/levelTxt"));
        Assert.Null(Play.Find("IndexMain/parent/WorldPanel/bg1/m2/fight"));
        Play.Click("IndexMain/parent/WorldPanel/backBtn");
        Play.Click("IndexMain/adventrue/eventBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/MonsterAttackPanel/talkTxt") == "站住! 把钱留下"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    /// <summary>The mystery on the event LIST names at the role's place, its event panels hidden as the prefab keeps them.</summary>
    private static GameServer ToMysteryEvent(string list, string more, int level = 5)
    {
        // The Replace acts only on the Rich.getinfo literal, substituting the caller's events for
        // LIST, and more is appended after it. position 0 puts the role on the list's first entry.
        GameServer server = IndexTests.LoginToIndex(level, "\"RoleHero.getHeros\": {\"list\": {\"1\": {\"pid\": 1, \"sysid\": 101, \"master\": 1, \"mod\": \"hero101\", \"quality\": 3, \"pos\": 1}}}, " +
            "\"Rich.getinfo\": {\"id\": 1, \"total\": 3, \"position\": 0, \"done\": 0, \"num\": 5, \"list\": [LIST], \"block\": [], \"effect\": {}}, ".Replace("LIST", list) + more);
        Play.Click("IndexMain/parent/IndexPanel/mysteryBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/MysteryPanel/nameTxt") == "迷雾森林"));
        return server;
    }

    [Fact]
    public void J57TheMysterysDigEventDigsWhenTheTalkEndsAndShowsWhatWasFound()
    {
        // Event "1:2" opens the dig panel with the second mine sprite and the master hero's name.
        GameServer server = ToMysteryEvent("\"1:2\", \"\", \"\"", "\"Rich.event\": {\"done\": 1}");
        const string D = "IndexMain/parent/MysteryPanel/digPanel";
        Assert.Equal("bigstone2", Play.Find(D + "/mine").GetComponent<UISprite>().spriteName);
        Assert.Equal("[00C0FF]勇者小明[-]", Play.Text(D + "/nameTxt"));
        Assert.Equal("挖掘", Play.Text(D + "/btnTxt"));
        // okBtn is enabled only once the talk ends. Clicking it removes the button and sends
        // Rich.event params 0, and the panel closes within a second.
        Assert.True(Play.Until(() => Play.Find(D + "/okBtn").GetComponent<UIButton>().isEnabled));
        Play.Click(D + "/okBtn");
        Assert.Null(Play.Find(D + "/okBtn"));
        Assert.True(Play.Until(() => server.Requests.Contains("Rich.event {\"params\":0}")));
        Play.Wait(1);
        Assert.Null(Play.Find(D));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59TheMysterysMonsterTalksShowsItsStrengthAndItsFightIsSent()
    {
        // Event "2:102" opens the monster panel. Two okBtn clicks run its talk, and the second
        // closes the panel and sends params 0.
        GameServer server = ToMysteryEvent("\"2:102\", \"\", \"\"", "\"Rich.event\": {\"done\": 1}");
        const string M = "IndexMain/parent/MysteryPanel/monsterPanel";
        Assert.StartsWith("敌方战力: ", Play.Text(M + "/descTxt"));
        Assert.True(Play.Until(() => Play.Text(M + "/talkTxt") == "此路是我开"));
        Assert.Equal("[00FF00]山贼[-]", Play.Text(M + "/nameTxt"));
        Play.Click(M + "/okBtn");
        Assert.Equal("让开!", Play.Text(M + "/talkTxt"));
        Play.Click(M + "/okBtn");
        Assert.Null(Play.Find(M));
        Assert.True(Play.Until(() => server.Requests.Contains("Rich.event {\"params\":0}")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J57TheQuickAutoSweepsWithTheDiceChosenAndBelowItsVipLevelWarnsInstead()
    {
        // Level 20 with the default vip first opens VipWarningPanel and no quick auto panel. With
        // vip 2, the panel lists 14 dice for floor 1.
        GameServer server = ToMysteryEvent("\"\", \"\", \"\"", "\"RoleItem.list\": {\"list\": [{\"id\": 1, \"sysid\": \"1001\", \"num\": 4}]}, " +
            "\"Rich.sweep\": {\"expireTime\": 0}", 20);
        const string M = "IndexMain/parent/MysteryPanel";
        Play.Click(M + "/quickAutoBtn");
        Assert.NotNull(Play.Find("IndexMain/parent/VipWarningPanel"));
        Assert.Null(Play.Find(M + "/quickAutoPanel/numTxt"));
        BaseMonoBehaviour.Data.role.vip = 2;
        Play.Click(M + "/quickAutoBtn");
        Assert.Equal("共 14 个骰子", Play.Text(M + "/quickAutoPanel/numTxt"));
        Assert.Equal("第 1 层", Play.Text(M + "/quickAutoPanel/titleTxt"));
        // 1 is the slider's maximum, so numTxt1 shows the full 14, sent as Rich.sweep for id 1
        // with num 14.
        Play.Find(M + "/quickAutoPanel/slider").GetComponent<UISlider>().value = 1;
        Assert.Equal("14", Play.Text(M + "/quickAutoPanel/numTxt1"));
        Play.Click(M + "/quickAutoPanel/okBtn");
        Assert.True(Play.Until(() => Play.Find(M + "/quickAutoPanel/numTxt") == null));
        Assert.Contains("Rich.sweep {\"id\":1,\"num\":14}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J57TheMysterysClickGameCountsTheGoblinsTapsUntilItsTimeIsUpAndSendsThem()
    {
        // Event "3:103" starts a ten-second click game. Four goblin clicks are made and three are
        // expected counted.
        GameServer server = ToMysteryEvent("\"3:103\", \"\", \"\"", "\"Rich.event\": {\"done\": 1}");
        const string C = "IndexMain/parent/MysteryPanel/clickGamePanel";
        Assert.Equal("剩余 00:10", Play.Text(C + "/timeTxt"));
        Play.Click(C + "/goblin");
        for (int i = 0; i < 3; i++) Play.Click(C + "/goblin");
        Assert.Equal("点击 3 次", Play.Text(C + "/countTxt"));
        // 11.5 seconds outlasts the timer, after which the count is sent as Rich.event params 3.
        Play.Wait(11.5f);
        Assert.True(Play.Until(() => server.Requests.Contains("Rich.event {\"params\":3}")));
        Assert.Equal("哥布林丢下金币逃走了", Play.Text(C + "/talkTxt"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59ARisingFightPowerIsShownCountingUpAndHidesAgain()
    {
        // A cpi of 1500 in the item list's role change shows +1500, counts the total up to 1500,
        // and the display is gone after 5.5 seconds.
        GameServer server = IndexTests.LoginToIndex(5, "\"RoleItem.list\": {\"data\": {\"list\": []}, \"change\": {\"role\": {\"cpi\": 1500}}}");
        Assert.True(Play.Until(() => Play.Find("IndexMain/fightUp") != null));
        Assert.Equal("+1500", Play.Text("IndexMain/fightUp/addFightTxt"));
        Assert.True(Play.Until(() => Play.Text("IndexMain/fightUp/fightTxt") == "1500"));
        Play.Wait(5.5f);
        Assert.Null(Play.Find("IndexMain/fightUp"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59TheMysterysAutoPlayIsAskedAfterItsRulesAndItsRunIsShown()
    {
        // Level 10. The autoplay answer still leaves num 4 and runs two steps.
        GameServer server = ToMysteryEvent("\"\", \"\", \"\"", "\"Rich.autoplay\": {\"position\": 2, \"num\": 4, \"run\": [{\"point\": 1, \"res\": \"1:coin:100\"}, {\"point\": 1, \"res\": \"\"}]}", 10);
        const string M = "IndexMain/parent/MysteryPanel";
        // The ?? yields the second Find when the first is null, so this passes only when both
        // panels are absent.
        Assert.Null(Play.Find(M + "/autoRulePanel") ?? Play.Find(M + "/autoPanel"));
        Play.Click(M + "/autoBtn");
        Assert.NotNull(Play.Find(M + "/autoRulePanel"));
        Play.Click(M + "/autoRulePanel/ruleOkBtn");
        // Rich.autoplay is sent only after the rules are confirmed.
        Assert.True(Play.Until(() => server.Requests.Contains("Rich.autoplay")));
        Assert.True(Play.Until(() => Play.Find(M + "/autoPanel") != null));
        Assert.Equal("自动探索", Play.Text(M + "/autoPanel/bg/yellowLight/titleTxt"));
        // With dice still left, the report panel is not expected; the six-second wait lets the run
        // play out without errors.
        Assert.Null(Play.Find(M + "/autoPanel/autoReportPanel"));
        Play.Wait(6);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J56TheCollectBattleListsTheCombinationsHeroesAndAUsedHeroCardShowsTheCombinationItWakes()
    {
        // RoleTeam.getCombo gives combination 1 a cpi of 120, and RoleItem.use answers with a
        // combo entry and an empty bag.
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [{\"id\": 3, \"sysid\": \"4101\", \"num\": 1}]}, " +
            "\"RoleHero.getHeros\": {\"list\": {\"1\": {\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"level\": 12, \"quality\": 3, \"pos\": 1}}}, " +
            "\"Collect.getinfo\": {\"list\": {}, \"reward\": {}, \"count\": {}, \"cpis\": {}}, \"RoleTeam.getCombo\": {\"cpis\": {\"1\": 120}}, " +
            "\"RoleItem.use\": {\"data\": {\"combo\": {\"1\": 2}}, \"change\": {\"bag\": {\"list\": []}}}");
        // hero.Init must be true before the collection opens.
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.hero.Init));
        Play.Click("IndexMain/parent/IndexPanel/collectBtn");
        Play.Click("IndexMain/parent/CollectPanel/battleBtn");
        const string C = "IndexMain/parent/CollectPanel/collectBattlePanel/scrollView/grid/2600001";
        Assert.True(Play.Until(() => Play.Text(C + "/titleTxt") == "[E040FF]骑士与向导[-]"));
        Assert.Equal("120", Play.Text(C + "/cpiTxt"));
        // With only hero 1 owned, the combination is 1 of 2, in red; hero 1 shows as in battle and
        // the second hero is masked without a battle sign.
        Assert.Equal("[FF0000]1/2[-]", Play.Text(C + "/progressTxt"));
        Assert.Equal("攻击 +5%", Play.Text(C + "/effectTxt1"));
        Assert.Equal("出战中", Play.Text(C + "/grid/CollectHeroBox1/battleSign/Label"));
        Assert.NotNull(Play.Find(C + "/grid/CollectHeroBox2/mask"));
        Assert.Null(Play.Find(C + "/grid/CollectHeroBox2/battleSign"));
        Play.Click("IndexMain/parent/CollectPanel/collectBattlePanel/closeBtn");
        Play.Click("IndexMain/parent/IndexPanel/bagBtn");
        const string B = "IndexMain/parent/Bag";
        Assert.True(Play.Until(() => Play.Find(B + "/scroll/item0") != null));
        Play.Click(B + "/scroll/item0");
        // Using the card sends RoleItem.use with id 3 and num as the string "1", and the combo in
        // the answer opens the result panel showing the combination as activated with the second
        // hero's model.
        Play.Click(B + "/detail/useBtn");
        Assert.True(Play.Until(() => Play.Text(B + "/collectBattleResultPanel/titleTxt") == "骑士与向导"));
        Assert.Equal("已激活", Play.Text(B + "/collectBattleResultPanel/signTxt"));
        Assert.Equal("hero102", Play.Find(B + "/collectBattleResultPanel/effectGrid/model2").GetComponent<UISprite>().spriteName);
        // A second passes before the result panel's background is clicked to close it.
        Play.Wait(1);
        Play.Click(B + "/collectBattleResultPanel/black");
        Assert.Null(Play.Find(B + "/collectBattleResultPanel"));
        Assert.Contains("RoleTeam.getCombo", server.Requests);
        Assert.Contains("RoleItem.use {\"id\":3,\"num\":\"1\"}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J58TheMysterysSpringShowsItsBuffAndDrinkingItIsSent()
    {
        // Event "3:105" shows the spring buff and its 10% health text. okBtn sends params 0,
        // closes the panel and tips the same 10% change.
        GameServer server = ToMysteryEvent("\"3:105\", \"\", \"\"", "\"Rich.event\": {\"done\": 1}");
        const string B = "IndexMain/parent/MysteryPanel/buffPanel";
        Assert.True(Play.Until(() => Play.Text(B + "/talkTxt") == "一汪清澈的泉水"));
        Assert.Equal("springwaterword", Play.Find(B + "/waterSign").GetComponent<UISprite>().spriteName);
        Assert.Equal("生命提升 10%", Play.Text(B + "/descTxt"));
        Play.Click(B + "/okBtn");
        Assert.True(Play.Until(() => Play.Find(B) == null));
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "+生命变化 10%");
        Assert.Contains("Rich.event {\"params\":0}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59BelowTheNextStagesLevelItsPanelSaysSoAndGoSendsNothing()
    {
        // Logs in with 4, and the first stage is marked done, so the next stage's panel shows Lv.5
        // needed against Lv.4.
        GameServer server = IndexTests.LoginToIndex(4, "\"RoleHero.getHeros\": {\"list\": {\"1\": {\"pid\": 1, \"sysid\": 101, \"level\": 12, \"cpi\": 980, \"pos\": 1}}}");
        Assert.True(Play.Until(() => Play.Find("IndexMain/adventrue/Avatar4") != null));
        BaseMonoBehaviour.Data.adventure.id = 1; // the first stage done (the world map's answer brings it)
        Play.Click("IndexMain/adventrue/newRightBtn");
        const string F = "IndexMain/fightNotenoughPanel";
        Assert.Equal("等级不足", Play.Text(F + "/btnTxt"));
        Assert.Equal("Lv.5", Play.Text(F + "/fightTxt1"));
        Assert.Equal("Lv.4", Play.Text(F + "/fightTxt2"));
        // The go button only closes the panel; no RoleExplore.start is sent.
        Play.Click(F + "/goBtn");
        Play.Wait(0.5f);
        Assert.Null(Play.Find(F));
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("RoleExplore.start"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J55TheSettingsKeepTheMusicAndSendATypedNameAndAnotherLeague()
    {
        // Opening settings must not fetch Role.getmod; only headBtn does, at the end.
        GameServer server = IndexTests.LoginToIndex(12, "\"Role.getmod\": {\"list\": [101], \"exlist\": [], \"custom\": 0}, \"Role.rename\": {\"name\": \"小明二号\", \"num\": 1}, \"League.changeinfo\": {\"list\": {\"2\": 30, \"3\": 20}}, \"League.change\": {\"id\": 2}");
        const string S = "IndexMain/parent/SettingPanel";
        Play.Click("IndexMain/parent/IndexPanel/settingBtn");
        Assert.True(Play.Until(() => Play.Find(S + "/musicBtn") != null));
        Assert.DoesNotContain("Role.getmod", server.Requests);
        bool music = Play.Find(S + "/musicBtn").GetComponent<UIToggle>().value;
        Play.Click(S + "/musicBtn");
        // The stored music value is the opposite of the toggle read before the click: 0 when it
        // was on, 1 when off.
        Assert.Equal(music ? 0 : 1, PlayerPrefsUtility.GetInt("UserInfo.txt?tag=music"));
        Play.Click(S + "/nameBtn");
        Play.Type(S + "/namePanel/nameTxt", "小明二号");
        Play.Click(S + "/namePanel/saveBtn");
        // Rename sends the typed name, and the answer's name updates role_name.
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.role.role_name == "小明二号"));
        Assert.Contains("Role.rename {\"name\":\"小明二号\"}", server.Requests);
        Play.Click(S + "/leagueBtn");
        Play.Click(S + "/leaguePanel/orangeBtn2");
        // Choosing the second league option sends League.change.
        Assert.True(Play.Until(() => server.Requests.Exists(r => r.StartsWith("League.change {"))));
        Play.Click(S + "/headBtn");
        Assert.True(Play.Until(() => server.Requests.Contains("Role.getmod")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J58TheMysterysCaravanShowsItsTradeWithItsMerchantFacingTheTeamAndATradeIsSent()
    {
        // Event "3:106" opens the caravan with price 200. Its merchant and the team face each
        // other (avatar1 and avatarRight present, avatar2 absent), and there is no first give
        // button but there is an out button.
        GameServer server = ToMysteryEvent("\"3:106\", \"\", \"\"", "\"Rich.event\": {\"done\": 1}");
        const string C = "IndexMain/parent/MysteryPanel/caravanPanel";
        Assert.Equal("[FFFFFF]商队[-]", Play.Text(C + "/typeTxt"));
        Assert.Equal("200", Play.Text(C + "/moneyTxt"));
        Assert.Equal("好货便宜卖, 要不要看看?", Play.Text(C + "/talkTxt"));
        Assert.Equal("[00FF00]商人[-]", Play.Text(C + "/nameTxt"));
        Assert.True(Play.Find(C + "/avatarPanel/avatar1") != null && Play.Find(C + "/avatarPanel/avatarRight") != null);
        Assert.True(Play.Find(C + "/avatarPanel/avatar2") == null && Play.Find(C + "/giveBtn1") == null && Play.Find(C + "/outBtn") != null);
        // giveBtn2 sends params 1 and closes the panel.
        Play.Click(C + "/giveBtn2");
        Assert.True(Play.Until(() => Play.Find(C) == null));
        Assert.Contains("Rich.event {\"params\":1}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J57TheMysterysMiniMapShowsTheEventsAheadAndADiceWalksTheTeamToTheCaravan()
    {
        // The caravan sits at the third place, so the events strip has three children, the last
        // with the caravan icon.
        GameServer server = ToMysteryEvent("\"\", \"\", \"3:106\"", "\"Rich.event\": {\"done\": 1}, " +
            "\"Rich.play\": {\"id\": 1, \"total\": 3, \"oldposition\": 0, \"position\": 2, \"point\": 2, \"done\": 0, \"num\": 4}");
        const string M = "IndexMain/parent/MysteryPanel";
        UnityEngine.Transform events = Play.Find(M + "/events").transform;
        Assert.Equal(3, events.childCount);
        Assert.Equal("event6", events.GetChild(2).Find("specialIcon").GetComponent<UISprite>().spriteName);
        // The dice sends Rich.play id 0. Its answer moves position from 0 to 2 of total 3, leaving
        // one child, progress 100%, and the caravan panel opening.
        Play.Click(M + "/diceBtn");
        Assert.True(Play.Until(() => Play.Text(M + "/caravanPanel/typeTxt") == "[FFFFFF]商队[-]"));
        Assert.Equal(1, events.childCount);
        Assert.Equal("进度 100%", Play.Text(M + "/percentTxt"));
        Assert.Contains("Rich.play {\"id\":0}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J58TheAutoRunEndsInItsReportAndGoingBackWithoutDiceOnlyTips()
    {
        // Rich.autoplay answers num 0 with a give reward; Rich.reset's answer also has num 0.
        GameServer server = ToMysteryEvent("\"\", \"\", \"\"", "\"Rich.autoplay\": {\"position\": 2, \"num\": 0, \"give\": \"1:coin:100\", \"state\": 0, " +
            "\"run\": [{\"point\": 1, \"res\": \"1:coin:100\"}, {\"point\": 1, \"res\": \"\"}]}, " +
            "\"Rich.reset\": {\"id\": 1, \"total\": 3, \"position\": 0, \"done\": 1, \"num\": 0, \"list\": [\"\", \"\", \"\"], \"block\": [], \"effect\": {}}", 10);
        const string R = "IndexMain/parent/MysteryPanel/autoPanel/autoReportPanel";
        Play.Click("IndexMain/parent/MysteryPanel/autoBtn");
        Play.Click("IndexMain/parent/MysteryPanel/autoRulePanel/ruleOkBtn");
        // The report says the dice are used up, and the coin reward of 100 shows as x100.
        Assert.True(Play.Until(() => Play.Text(R + "/descTxt") == "骰子已用完"));
        Assert.Equal("第 1 层 [00FF00]体力药水[-]", Play.Text(R + "/positionTxt"));
        Assert.Equal("x100", Play.Text(R + "/boxGrid/ItemBox1/countTxt"));
        // Reset sends Rich.reset with id 1; with num still 0, only the dice-short tip shows and
        // the auto panel closes.
        Play.Click(R + "/resetBtn");
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "骰子不足")));
        Play.Wait(0.2f);
        Assert.Null(Play.Find("IndexMain/parent/MysteryPanel/autoPanel"));
        Assert.Equal(new[] { "Rich.autoplay", "Rich.reset {\"id\":1}" }, server.Requests.FindAll(r => r.StartsWith("Rich.autoplay") || r.StartsWith("Rich.reset")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59APlayersCombatLogsShowInHisInfoAndItsReplayIsAsked()
    {
        // A chat line from another player leads through the menu's look button to PlayerInfoPanel,
        // whose combat log row comes from Role.info's combat_logs.
        GameServer server = IndexTests.LoginToIndex(12, "\"Chat.logs\": {\"list1\": [{\"type\": 1, \"uid\": \"20001\", \"name\": \"路人甲\", \"msg\": \"大家好\"}]}, " +
            "\"Role.info\": {\"uid\": \"20001\", \"role_name\": \"路人甲\", \"open\": 5, \"level\": 15, \"quality\": 3, \"heros\": [], \"equip\": [], \"combat_logs\": " +
            "[{\"combatid\": \"c1\", \"type\": \"竞技场\", \"win\": 1, \"time\": 1764990000, \"uid\": \"20002\", \"role_name\": \"路人乙\", \"level\": 12, \"mod\": \"head3\", \"quality\": 2}]}");
        Play.Click("IndexMain/parent/IndexPanel/chatBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/chatPanel/list1/grid/leftObject(Clone)") != null));
        // The half-second wait falls between the chat row appearing and its click.
        Play.Wait(0.5f);
        Play.Click("IndexMain/chatPanel/list1/grid/leftObject(Clone)");
        Play.Click("IndexMain/chatPanel/menu/lookBtn");
        const string L = "IndexMain/parent/PlayerInfoPanel/combatLogScrollView/grid/itemObject(Clone)";
        Assert.True(Play.Until(() => Play.Text(L + "/nameTxt") == "[00FF00]路人乙[-]"));
        Assert.Equal("winmark", Play.Find(L + "/winImg").GetComponent<UISprite>().spriteName);
        Assert.Equal("竞技场", Play.Text(L + "/typeTxt"));
        Assert.Equal("12", Play.Text(L + "/levelTxt"));
        Play.Click(L + "/replayBtn");
        // Replay asks Arena.combatlog with the log's combatid, c1.
        Assert.True(Play.Until(() => server.Requests.Contains("Arena.combatlog {\"id\":\"c1\"}")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59TheEquipmentSelectCountsTheSlotsEquipmentAndReturns()
    {
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [{\"id\": 2, \"sysid\": \"2001\", \"num\": 1}]}, " +
            "\"RoleTeam.getinfo\": {\"list\": [{\"type\": 1, \"equip\": {}, \"effect\": {}, \"cpi\": 980}]}");
        const string S = "IndexMain/parent/EquipPanel/selectPanel";
        Play.Click("IndexMain/parent/IndexPanel/equipBtn");
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.equip.teamList != null));
        Play.Click("IndexMain/parent/EquipPanel/weapon");
        // The bag's one item, 2001, is the only weapon counted and listed at +0.
        Assert.Equal("共 1 件", Play.Text(S + "/countTxt"));
        Assert.Equal("[FFFFFF]铁剑[-] + 0", Play.Text(S + "/scroll/grid/itemObject(Clone)/itemName"));
        Play.Click(S + "/returnBtn");
        // returnBtn removes the select panel.
        Assert.Null(Play.Find(S));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59TheQuickMergeWithoutFiveCardsOfAStarOnlyTips()
    {
        // One card of sysid 4102 counts as 1 of 5 one-star cards, shown in red.
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"data\": {\"list\": [{\"id\": 1, \"sysid\": \"4102\", \"num\": 1}]}, \"change\": {\"role\": {\"server_day\": 9}}}, " +
            "\"RoleTeam.getinfo\": {\"list\": [{\"type\": 1, \"equip\": {}, \"effect\": {}, \"cpi\": 980}]}");
        const string Q = "IndexMain/parent/MergyPanel/herosPanel/quickPanel";
        Play.Click("IndexMain/parent/IndexPanel/equipBtn");
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.equip.teamList != null));
        Play.Click("IndexMain/parent/EquipPanel/mergyBtn");
        Play.Click("IndexMain/parent/MergyPanel/heroToggle");
        Play.Click("IndexMain/parent/MergyPanel/herosPanel/autoBtn");
        Assert.Equal("一星:[ff0000]1/5[-]", Play.Text(Q + "/countTxt1"));
        // Merging without five cards only tips and sends no RoleMerge.hero request.
        Play.Click(Q + "/btn1");
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "同星级英雄卡不足 5 张");
        Play.Wait(0.2f);
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("RoleMerge.hero"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J57AGoldDiceBeyondTheDaysBuysOnlyTips()
    {
        // With payUsed 1 in the answer, choosing the third gold dice tips that the limit is
        // reached, closes the dice panel and sends no Rich.play.
        GameServer server = IndexTests.LoginToIndex(5, "\"Rich.getinfo\": {\"id\": 1, \"total\": 3, \"position\": 0, \"done\": 1, \"num\": 5, \"payUsed\": 1, " +
            "\"list\": [\"\", \"\", \"\"], \"block\": [], \"effect\": {}}");
        const string M = "IndexMain/parent/MysteryPanel";
        Play.Click("IndexMain/parent/IndexPanel/mysteryBtn");
        Assert.True(Play.Until(() => Play.Text(M + "/nameTxt") == "迷雾森林"));
        Play.Click(M + "/goldBtn");
        Play.Click(M + "/dicePanel/Grid/dice3");
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "已达上限");
        Assert.Null(Play.Find(M + "/dicePanel"));
        Play.Wait(0.2f);
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("Rich.play"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J59TheFightScreensTestAttackHitsTheOtherSideUntilOneSideHasFallen()
    {
        IndexTests.LoginToIndex(5, "\"RoleItem.list\": {\"list\": []}");
        Play.Click("IndexMain/parent/IndexPanel/fightBtn");
        // The avatars are collected before testBtn, so the first wait ends when any of them drops
        // below 100 hp.
        SuperAvatar[] heroes = Play.Find("IndexMain/parent/FightPanel").GetComponentsInChildren<SuperAvatar>();
        Play.Click("IndexMain/parent/FightPanel/testBtn");
        Assert.True(Play.Until(() => System.Array.Exists(heroes, a => a.hp < 100)));
        // the fight goes on past the first death until one side has fallen
        System.Collections.Hashtable army = Play.Find("IndexMain/parent/FightPanel").GetComponent<FightPanel>().addedMonsters;
        // addedMonsters is read by key: fallen(1) checks keys 1 to 6 and fallen(101) keys 101 to
        // 106, each cast to SuperAvatar and tested for dead. The wait allows a limit of 300 for
        // one whole side to fall.
        System.Func<int, bool> fallen = first => System.Linq.Enumerable.All(System.Linq.Enumerable.Range(first, 6), k => ((SuperAvatar)army[k]).dead);
        Assert.True(Play.Until(() => fallen(1) || fallen(101), 300));
        Play.Wait(2); // and then stops
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
