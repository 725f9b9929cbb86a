using Xunit;

/// <summary>The world war: its map opened from Index, and the screens its buttons open.</summary>
public class WorldWarTests
{
    private const string W = "IndexMain/parent/WorldWarPanel";

    /// <summary>A role at (10, 12) with its city there, a mark, no wars, no tips. The stand-in's map of the chat strip
    /// (a prefab field the engine fills) asks for the world a second time, and the war list (a placeholder, so shown) asks
    /// for the tile (0, 0) off the map: those answers are errors; a tapped tile gets its answer.</summary>
    private const string World = "\"WorldWar.getinfo\": [{\"x\": 10, \"y\": 12, \"city\": 1, \"alliance_id\": \"\", \"license_num\": 8, \"license_buy\": 0, \"license_expire\": 0, " +
        "\"exchange\": 0, \"target_open\": 1, \"list\": {\"0|0\": [\"1,10,12,勇者城,,1\", \"2,11,12,1,0\"]}, \"login\": {\"reward\": []}}, {\"error\": \"WorldWar.Busy\"}], " +
        "\"WorldWar.getChatList\": {\"type\": 1, \"list\": []}, \"WorldWar.tips\": {\"list\": {}, \"count\": 0, \"msg1\": 0, \"msg2\": 0, \"msg3\": 0}, " +
        "\"WorldWar.warlist\": {\"list\": []}, \"WorldWar.getMarkList\": {\"list\": [{\"x\": 11, \"y\": 12, \"id\": 1, \"name\": \"铁矿\", \"type\": 1, \"durable\": 0}]}, " +
        "\"WorldWar.tile\": [{\"error\": \"WorldWar.Busy\"}, {\"type\": 2, \"x\": 11, \"y\": 12, \"uid\": \"\", \"role_name\": \"\", \"alliance\": \"\", \"alliance_id\": \"\", \"guard_list\": [], \"hurt_rank\": [], \"power_rank\": []}]";

    private static GameServer OpenWorldWar(string more)
    {
        GameServer server = IndexTests.LoginToIndex(20, World + (more == "" ? "" : ", " + more));
        Play.Click("IndexMain/parent/IndexPanel/worldWarBtn");
        Assert.True(Play.Until(() => Play.Find(W + "/WorldWar/floor/10|12") != null), string.Join(",", server.Requests) + string.Join(";", UnityEngine.Engine.Errors));
        return server;
    }

    [Fact]
    public void J33TheWorldWarMapShowsTheLicencesAndTheFloorsAroundTheRolesCity()
    {
        GameServer server = OpenWorldWar("");
        Assert.Equal("8/20", Play.Text(W + "/licenceTxt"));
        Play.Wait(0.5f);
        Assert.Contains("WorldWar.getinfo", server.Requests);
        Assert.Contains("WorldWar.warlist", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
