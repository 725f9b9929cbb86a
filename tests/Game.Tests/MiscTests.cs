using Xunit;

/// <summary>Sign-in, daily, collection, maze, mystery, the login balance and the tavern keep list, each opened from Index.</summary>
public class MiscTests
{
    [Fact]
    public void J54SignInSignsTodayAndShowsTheDaysReward()
    {
        GameServer server = IndexTests.LoginToIndex(5, "\"Sign.getinfo\": {\"round\": 1, \"count\": 3, \"add\": 0, \"list\": {\"1\": 1, \"2\": 1}}, " +
            "\"Sign.start\": {\"pos\": 3, \"count\": 3, \"list\": {\"1\": 1, \"2\": 1}}");
        Play.Click("IndexMain/parent/IndexPanel/signInBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/SignInPanel") != null));
        SignInItem day3 = Play.Find("IndexMain/parent/SignInPanel/grid").transform.GetChild(2).GetComponent<SignInItem>();
        Assert.True(day3.today.activeSelf && !day3.gou.activeSelf);
        Play.Click("IndexMain/parent/SignInPanel/signBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/SignInPanel/panel") != null));
        Assert.Equal("x3", Play.Text("IndexMain/parent/SignInPanel/panel/item/countTxt"));
        Assert.Equal("x2", Play.Text("IndexMain/parent/SignInPanel/panel/item1/countTxt"));
        Assert.True(day3.gou.activeSelf);
        Assert.Equal(1, UnitySingleton<DataManager>.Instance.role.signin);
        Assert.Equal(new[] { "Sign.getinfo", "Sign.start {\"point\":\"0\"}" }, server.Requests.FindAll(r => r.StartsWith("Sign")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J19TheTavernKeepListOpensFromTheHeroMergeSignsAKeptHeroAndALockedPlaceAsksForDiamonds()
    {
        string info = "{\"tavernInfo\": {\"buy_num\": 0, \"list\": [{\"uid\": 101, \"expire\": 1999999999, \"price\": 500}, {\"uid\": 0, \"expire\": 0, \"price\": 0}]}}";
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleMerge.info\": " + info + ", \"RoleScout.sign\": {}, " +
            "\"RoleTeam.getinfo\": {\"list\": [{\"type\": 1, \"equip\": {}, \"effect\": {}, \"cpi\": 980}]}");
        const string T = "IndexMain/parent/TavernPanel";
        Play.Click("IndexMain/parent/IndexPanel/equipBtn");
        Play.Click("IndexMain/parent/EquipPanel/mergyBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/MergyPanel") != null));
        // the heroes tab (the prefab's toggle shows it)
        Play.Find("IndexMain/parent/MergyPanel").GetComponent<MergyPanel>().show(1);
        Play.Click("IndexMain/parent/MergyPanel/herosPanel/callBtn");
        Assert.True(Play.Until(() => Play.Text(T + "/keepList/grid/KeepScroll1/costTxt") == "500"));
        Assert.True(Play.Find(T + "/keepList/grid/KeepScroll2/spaceImg") != null && Play.Find(T + "/keepList/grid/KeepScroll3/lockImg") != null);
        Play.Click(T + "/keepList/grid/KeepScroll1");
        Assert.Equal("签约 [E040FF]艾伦[-]?", Play.Text(T + "/okPanel/title"));
        Assert.Equal("500", Play.Text(T + "/okPanel/getPrice"));
        Play.Click(T + "/okPanel/recuitBtn");
        Assert.True(Play.Until(() => server.Requests.FindAll(r => r == "RoleMerge.info").Count == 3));
        Play.Click(T + "/keepList/grid/KeepScroll3");
        Assert.True(Play.Until(() => DiamondsDialog.Instance.context.text == "花费 100 钻石开启一个留存位?"));
        Play.Click("DiamondsDialog/okBtn");
        Play.Wait(0.2f);
        Assert.Contains("RoleScout.sign {\"uid\":101,\"storage\":1}", server.Requests);
        Assert.Contains("RoleMerge.buyRoom", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
