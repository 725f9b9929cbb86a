using Xunit;

/// <summary>Activities II: the activity list and its pages, the welfare and seven-day screens, hero limit, adventure guide, each opened from Index.</summary>
public class ActivityTests
{
    private const string Wonder = "\"ActSplendid.getinfo\": {\"list\": [{\"id\": \"w1\", \"start_time\": 1796083200, \"end_time\": 1796688000, \"close_time\": 1796688000, \"short\": \"累计充值\", \"title\": \"累计充值送好礼\", \"desc\": \"活动期间累计充值\", \"icon\": \"\", \"daily\": 0, \"order\": 20, \"state\": 1, " +
        "\"box\": [{\"id\": \"b1\", \"desc\": \"累计充值100钻石\", \"res\": \"3:1001:10\", \"num\": 0, \"max\": 100, \"done\": 0, \"order\": 1}]}]}";

    private static bool Tipped(string text)
    {
        return System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == text);
    }

    [Fact]
    public void J47TheActivityListShowsTheServersActivitiesOpensEachPageAndSendsATypedKey()
    {
        GameServer server = IndexTests.LoginToIndex(5, Wonder + ", \"ActRank.getinfo\": {\"ranks\": {}}, \"ActGift.fetch\": {}");
        Play.Click("IndexMain/parent/IndexPanel/activityBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/ActivityPanel/grid/btn20/Animation/Label") == "累计充值"));
        Assert.Equal("兑换码", Play.Text("IndexMain/parent/ActivityPanel/btn9/Animation/Label"));
        Play.Click("IndexMain/parent/ActivityPanel/grid/btn20");
        Assert.Equal("累计充值送好礼", Play.Text("IndexMain/parent/ActivityPanel/wonderfulPanel/titleTxt"));
        Assert.Equal("累计充值100钻石", Play.Text("IndexMain/parent/ActivityPanel/wonderfulPanel/list/grid/itemObject(Clone)/titleTxt"));

        Play.Click("IndexMain/parent/ActivityPanel/btn9");
        Assert.Null(Play.Find("IndexMain/parent/ActivityPanel/wonderfulPanel"));
        Play.Type("IndexMain/parent/ActivityPanel/InputKeyPanel/cdkeyTxt", "ABC123");
        Play.Click("IndexMain/parent/ActivityPanel/InputKeyPanel/keyBtn");
        Assert.True(Play.Until(() => Tipped("兑换成功, 奖励已发放")));
        Assert.Equal(new[] { "ActSplendid.getinfo", "ActRank.getinfo", "ActMeal.getinfo", "ActGift.fetch {\"id\":\"ABC123\"}" }, server.Requests.FindAll(r => r.StartsWith("Act")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
