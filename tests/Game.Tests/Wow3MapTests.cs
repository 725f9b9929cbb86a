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
        return server;
    }

    [Fact]
    public void J40TheTroopSciencePopupUpgradesAndItsMissionIsSpedUpWhileALockedScienceShowsItsCondition()
    {
        GameServer server = OpenWorldWar("\"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, \"WorldWar.tech\": {\"list\": [{\"id\": 4, \"level\": 1, \"expire\": 0}]}, " +
            "\"WorldWar.troop\": {\"rnum\": 0, \"rmax\": 100, \"rexpire\": 0, \"bonus\": 0, \"list\": [], \"heros\": {}, \"fortress\": []}, " +
            "\"WorldWar.upgradeTech\": {\"id\": 4, \"level\": 1, \"expire\": 1765000600}, \"WorldWar.speedTech\": {\"data\": {}, \"push\": {\"WorldWar.techdone\": {\"id\": 4, \"level\": 2}}}");
        Play.Click(W + "/bottomMenu/Grid/mBtn1");
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.tech")));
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
}
