using Xunit;

public class BagTests
{
    private const string Items = "{\"id\": 1, \"sysid\": \"1001\", \"num\": NUM}, {\"id\": 2, \"sysid\": \"1002\", \"num\": 1}, {\"id\": 3, \"sysid\": \"4101\", \"num\": 1}";

    [Fact]
    public void J14TheBagListsItemsByTabUsesAndSellsThemAndTheCountsFollowButAnItemAboveTheLevelIsNotUsed()
    {
        GameServer server = IndexTests.LoginToIndex(12, "\"RoleItem.list\": {\"list\": [" + Items.Replace("NUM", "5") + "]}, " +
            "\"RoleItem.use\": {\"data\": {}, \"change\": {\"bag\": {\"list\": [" + Items.Replace("NUM", "4") + "]}}}, " +
            "\"RoleItem.sell\": {\"data\": {}, \"change\": {\"bag\": {\"list\": [" + Items.Replace("{\"id\": 1, \"sysid\": \"1001\", \"num\": NUM}, ", "") + "]}}}");
        const string B = "IndexMain/parent/Bag";
        Play.Click("IndexMain/parent/IndexPanel/bagBtn");
        Assert.True(Play.Until(() => Play.Text(B + "/bagText") == "3"));
        Play.Click(B + "/itemBtns/tabBtn2");
        Assert.Equal("item4101", Play.Find(B + "/scroll/item0/hero/icon").GetComponent<UISprite>().spriteName);
        Assert.Null(Play.Find(B + "/scroll/item1"));
        Play.Click(B + "/itemBtns/tabBtn1");
        Play.Click(Item("item1002"));
        Assert.Equal("[00C0FF]经验书[-]", Play.Text(B + "/detail/nameTxt"));
        Play.Click(B + "/detail/useBtn");
        Assert.Contains(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "等级不足, 无法使用");
        Play.Click(Item("item1001"));
        Play.Click(B + "/detail/useBtn");
        Assert.True(Play.Until(() => Play.Text(Item("item1001") + "/itemCount") == "x 4"));
        Play.Click(Item("item1001"));
        Play.Click(B + "/detail/sellBtn");
        Play.Click("DialogManager/okBtn");
        Assert.True(Play.Until(() => Play.Text(B + "/bagText") == "2"));
        Assert.Equal(new[] { "RoleItem.list", "RoleItem.use {\"id\":1,\"num\":\"1\"}", "RoleItem.sell {\"id\":1,\"num\":4}" }, server.Requests.FindAll(r => r.StartsWith("RoleItem")));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    private static string Item(string icon)
    {
        for (int i = 0; ; i++)
            if (Play.Find("IndexMain/parent/Bag/scroll/item" + i + "/icon").GetComponent<UISprite>().spriteName == icon) return "IndexMain/parent/Bag/scroll/item" + i;
    }
}
