using Xunit;

/// <summary>The world war's main city (science, missions), fort and map menu, opened from the world war's map.</summary>
public class Wow3MapTests
{
    private const string W = "IndexMain/parent/WorldWarPanel";
    private const string M = "IndexMain/parent/Wow3MainPanel";

    /// <summary>A role at (10, 12) with its city there; the tile (0, 0) asked by the war list is off the map.</summary>
    private const string World = "\"WorldWar.getinfo\": [{\"x\": 10, \"y\": 12, \"city\": 1, \"alliance_id\": \"\", \"license_num\": 8, \"license_buy\": 0, \"license_expire\": 0, " +
        "\"exchange\": 0, \"target_open\": 1, \"list\": {\"0|0\": [\"1,10,12,勇者城,,1\", \"2,11,12,1,0\"]}, \"login\": {\"reward\": []}}, {\"error\": \"WorldWar.Busy\"}], " +
        "\"WorldWar.getChatList\": {\"type\": 1, \"list\": []}, \"WorldWar.tips\": {\"list\": {}, \"count\": 0, \"msg1\": 0, \"msg2\": 0, \"msg3\": 0}, " +
        "\"WorldWar.warlist\": {\"list\": []}, \"WorldWar.getMarkList\": {\"list\": []}";

    private static GameServer OpenWorldWar(string more)
    {
        GameServer server = IndexTests.LoginToIndex(20, World + ", " + more);
        Play.Click("IndexMain/parent/IndexPanel/worldWarBtn");
        Assert.True(Play.Until(() => Play.Find(W + "/WorldWar/floor/10|12") != null), string.Join(",", server.Requests) + string.Join(";", UnityEngine.Engine.Errors));
        Assert.True(Play.Until(() => server.Requests.Exists(r => r.StartsWith("WorldWar.tile")))); // the map's move to the city asks its tile
        return server;
    }

    [Fact]
    public void J40TheTroopSciencePopupUpgradesAndItsMissionIsSpedUpWhileALockedScienceShowsItsCondition()
    {
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tech\": {\"list\": [{\"id\": 4, \"level\": 1, \"expire\": 0}]}, " +
            "\"WorldWar.troop\": {\"rnum\": 0, \"rmax\": 100, \"rexpire\": 0, \"bonus\": 0, \"list\": [], \"heros\": {}, \"fortress\": []}, " +
            "\"WorldWar.upgradeTech\": {\"id\": 4, \"level\": 1, \"expire\": 1765000600}, \"WorldWar.speedTech\": {\"data\": {}, \"push\": {\"WorldWar.techdone\": {\"id\": 4, \"level\": 2}}}");
        Play.Click(W + "/bottomMenu/Grid/mBtn1");
        Assert.True(Play.Until(() => BaseMonoBehaviour.Data.worldWar.scienceList?.ContainsKey(4) == true));
        Play.Click(M + "/sciencePanel/item4567");
        Assert.True(Play.Until(() => Play.Text(M + "/popupPanel/levelTxt") == "1/10"));
        Assert.Equal("5%", Play.Text(M + "/popupPanel/effecTxt1/numTxt"));
        Play.Click(M + "/popupPanel/tabBtn2");
        Assert.Equal("需要 步兵训练 达到 2 级", Play.Text(M + "/popupPanel/conditionTxt"));
        Assert.Null(Play.Find(M + "/popupPanel/okBtn"));
        Play.Click(M + "/popupPanel/tabBtn1");
        Play.Click(M + "/popupPanel/okBtn");
        Assert.True(Play.Until(() => Play.Find(M + "/missionPanel/item1") != null));
        Assert.Contains("WorldWar.upgradeTech {\"id\":4}", server.Requests);
        Play.Click(M + "/missionPanel/accBtn1");
        Play.Click("DiamondsDialog/okBtn");
        Assert.True(Play.Until(() => Play.Find(M + "/missionPanel/noneTxt") != null));
        Assert.Contains("WorldWar.speedTech {\"id\":4}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }
    [Fact]
    public void J40TheWorkshopShowsItsSlotsMakesARuneAndSpeedsUpAndPicksTheRuneMade()
    {
        var shop = ((UnityEngine.GameObject)UnityEngine.Resources.Load("panles/Wow3WorkshopPanel")).GetComponent<Wow3WorkshopPanel>();
        for (int i = shop.items.Count + 1; i <= 4; i++) shop.items.Add(shop.transform.Find("item" + i).GetComponent<Wow3WorkshopItem>());
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tech\": {\"list\": []}, " +
            "\"WorldWar.workshop\": {\"max\": 4, \"list\": [{\"slot\": 1, \"expire\": 1765000600, \"done\": 0, \"type\": 1}]}, \"WorldWar.makeRune\": {\"slot\": 2, \"type\": 1, \"expire\": 1765003600}, " +
            "\"WorldWar.speedRune\": {\"slot\": 1, \"done\": 1, \"expire\": 0}, \"WorldWar.pickRune\": {\"slot\": 1}");
        const string S = "IndexMain/parent/Wow3WorkshopPanel";
        Play.Click(W + "/bottomMenu/Grid/mBtn4");
        Assert.True(Play.Until(() => Play.Text(S + "/item1/stateTxt") == "制作中"));
        Assert.Equal("空闲", Play.Text(S + "/item2/stateTxt"));
        Play.Click(S + "/item2/addBtn");
        Play.Click(S + "/item2/wow3WorkshopFormula/btnMake");
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.makeRune {\"slot\":2,\"type\":1}")));
        Play.Click(S + "/item1/accelerateBtn");
        Assert.Equal("花费 10 钻石立即完成制作, 确定吗?", Play.Text("DiamondsDialog/context"));
        Play.Click("DiamondsDialog/okBtn");
        Assert.True(Play.Until(() => Play.Find(S + "/item1/makeEnd") != null));
        Play.Click(S + "/item1/makeEnd");
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.pickRune {\"slot\":1}")));
        Assert.Contains("WorldWar.speedRune {\"slot\":1,\"gold\":1}", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }
    [Fact]
    public void J41AnOwnTilesMenuBuildsAFortressWhoseBuildWithTooFewLicencesOnlyTips()
    {
        GameServer server = OpenWorldWar("\"WorldWar.tile\": [{\"error\": \"WorldWar.Busy\"}, {\"type\": 2, \"x\": 11, \"y\": 12, \"uid\": \"10001\", \"role_name\": \"勇者小明\", " +
            "\"alliance\": \"\", \"alliance_id\": \"\", \"build\": 0, \"giveup\": 0, \"grow\": 0, \"fortress_id\": 0, \"city\": 1, \"id\": 2, \"name\": \"铁矿\", \"step\": 0, \"total\": 0, " +
            "\"durable\": 100, \"durable_max\": 100, \"protect\": 0, \"revive_expire\": 0, \"guard_list\": []}]");
        const string F = W + "/WorldWar/floor/11|12";
        Play.Click(F);
        Assert.True(Play.Until(() => Play.Text(F + "/menu/mBtn4/btnTxt4") == "建造"));
        Play.Click(F + "/menu/mBtn4");
        Assert.Equal("建造要塞", Play.Text(W + "/WorldWar/fortressPanel/title/TitleTxt"));
        Assert.Equal("10/[FF0000]8[-]", Play.Text(W + "/WorldWar/fortressPanel/buildPanel/bg/licence/licenceMsgTxt"));
        int sent = server.Requests.Count;
        Play.Click(W + "/WorldWar/fortressPanel/buildPanel/buildBtn");
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "资源或令牌不足")));
        Play.Wait(0.5f);
        Assert.All(server.Requests.GetRange(sent, server.Requests.Count - sent), r => Assert.StartsWith("WorldWar.income", r));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
