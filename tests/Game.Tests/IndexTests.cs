/*
 * Drives the client through the main screen after login. Every test starts from LoginToIndex,
 * which builds one JSON object of canned server answers, logs in and waits for the index panel.
 * Each test then clicks scene paths and uses Play.Until to wait for an answer to reach a label. It
 * finally checks the requests the GameServer recorded, written as a request name optionally
 * followed by compact JSON parameters, and checks that UnityEngine.Engine.Errors stayed empty.
 * KnightTests and LandWarTests reuse LoginToIndex as their entry point.
 */
using Xunit;

public class IndexTests
{
    /// <summary>
    /// more is a comma-separated list of "request": answer pairs with no trailing comma, spliced in
    /// before the closing brace. level is written into both the Role.getUid and the Role.logins
    /// answers. The Contains checks add the default explore and hero answers only when the caller
    /// has not supplied its own, so the object never gets a duplicate key.
    /// </summary>
    internal static GameServer LoginToIndex(int level, string more)
    {
        // a role that logs in is told its adventure stage, where its own hero fights
        if (!more.Contains("\"RoleExplore.getinfo\"")) more = "\"RoleExplore.getinfo\": {\"id\": 1}, " + more;
        if (!more.Contains("\"RoleHero.getHeros\"")) more = "\"RoleHero.getHeros\": {\"list\": {\"1\": {\"pid\": 1, \"sysid\": 101, \"name\": \"艾伦\", \"level\": 1, \"quality\": 3, \"master\": 1, \"pos\": 1}}}, " + more;
        // uid 10001, role name 勇者小明 and coin 18000 are the values later assertions read back, for
        // example through nameTxt and coinTxt.
        GameServer server = Play.Start("{" + Play.Servers + "\"Role.getUid\": {\"uid\": \"10001\", \"level\": " + level + ", \"role_name\": \"勇者小明\"}, " +
            "\"Role.logins\": {\"version\": 1, \"client\": 0, \"cache_url\": \"\", \"server_id\": \"1\", \"uid\": \"10001\", \"role_name\": \"勇者小明\", \"level\": " + level + ", \"coin\": 18000}, " + more + "}");
        Play.Login("xiaoming");
        // The result of Play.Until is asserted, so a login that never produces IndexPanel fails
        // here instead of in a later lookup.
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/IndexPanel") != null));
        return server;
    }

    [Fact]
    public void J4TheChatAndTheBagOpenFromIndexShowTheServersAnswerAndCloseBackToIndex()
    {
        // The RoleItem.list answer has two entries, which is why bagText is expected to read 2.
        GameServer server = LoginToIndex(5, "\"ActBeta.getinfo\": {\"beta_pay\": 60, \"beta_gold\": 600}, \"Chat.logs\": {\"list1\": [{\"type\": 1, \"uid\": \"20001\", \"name\": \"路人甲\", \"msg\": \"大家好\"}]}, " +
            "\"RoleItem.list\": {\"list\": [{\"id\": 1, \"sysid\": \"1001\", \"num\": 5}, {\"id\": 2, \"sysid\": \"2001\", \"num\": 1}]}");
        Assert.Equal("勇者小明", Play.Text("IndexMain/parent/IndexPanel/nameTxt"));
        Assert.Equal("18000", Play.Text("IndexMain/parent/IndexPanel/resPanel/coinTxt"));

        Play.Click("IndexMain/parent/IndexPanel/chatBtn");
        // The chat line arrives wrapped in a [383838]...[-] colour tag, so the comparison includes
        // that markup.
        Assert.True(Play.Until(() => Play.Text("IndexMain/chatPanel/list1/grid/leftObject(Clone)/msgTxt") == "[383838]大家好[-]"));
        Play.Click("IndexMain/chatPanel/closeBtn");
        Assert.Null(Play.Find("IndexMain/chatPanel"));

        Play.Click("IndexMain/parent/IndexPanel/bagBtn");
        // The message argument is only reported on failure: whether Bag exists, every recorded
        // request and the engine errors.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/Bag/detail/nameTxt") == "[00FF00]体力药水[-]"), (Play.Find("IndexMain/parent/Bag") != null) + " " + string.Join(",", server.Requests) + " " + string.Join(";", UnityEngine.Engine.Errors));
        Assert.Equal("2", Play.Text("IndexMain/parent/Bag/bagText"));
        Play.Click("IndexMain/parent/Bag/returnBtn");
        // The short wait gives returnBtn time to close Bag before its absence is asserted.
        Play.Wait(0.1f);
        Assert.Null(Play.Find("IndexMain/parent/Bag"));
        Assert.NotNull(Play.Find("IndexMain/parent/IndexPanel"));

        // After the first return from Bag, the index shows a tip leading to the bag. tipGotoBtn
        // opens Bag and removes the tip, and the tip stays gone after the second return.
        Assert.Equal("背包整理开放啦!\n去看看吧", Play.Text("IndexMain/parent/IndexPanel/tipPanel/tipDescTxt"));
        Play.Click("IndexMain/parent/IndexPanel/tipPanel/tipGotoBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/Bag") != null && Play.Find("IndexMain/parent/IndexPanel/tipPanel") == null));
        Play.Click("IndexMain/parent/Bag/returnBtn");
        Play.Wait(0.5f);
        Assert.Null(Play.Find("IndexMain/parent/IndexPanel/tipPanel"));

        Play.Click("IndexMain/parent/IndexPanel/rechargeReturnBtn");
        // needCountTxt and returnCountTxt are compared with fixed strings produced from the
        // ActBeta.getinfo answer given at login.
        Assert.True(Play.Until(() => Play.Text("IndexMain/parent/RechargeReturnPanel/needCountTxt") == "$40"));
        Assert.Equal("300", Play.Text("IndexMain/parent/RechargeReturnPanel/returnCountTxt"));
        Play.Click("IndexMain/parent/RechargeReturnPanel/closeBtn");
        Assert.Null(Play.Find("IndexMain/parent/RechargeReturnPanel"));
        // challegeBtn toggles: the first click opens challegePanel with its bossBtn, and the
        // second click removes it.
        Play.Click("IndexMain/parent/IndexPanel/challegeBtn");
        Assert.NotNull(Play.Find("IndexMain/parent/IndexPanel/challegePanel/bossBtn"));
        Play.Click("IndexMain/parent/IndexPanel/challegeBtn");
        Assert.Null(Play.Find("IndexMain/parent/IndexPanel/challegePanel"));
        Assert.Contains("Chat.logs {\"type\":1}", server.Requests);
        Assert.Contains("RoleItem.list", server.Requests);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J5ALevelUpInAnAnswerShowsLevelUpPanelThenTheLevelGiftWhoseAwardAnswerShowsItsItems()
    {
        // This RoleItem.list answer is wrapped as data plus a change block that raises the role
        // from login level 2 to 3 and sets coin to 123456. That change triggers the level-up panel
        // and the coin text 12万, which means 123456 is shown in units of ten thousand with the
        // remainder dropped.
        GameServer server = LoginToIndex(2, "\"RoleItem.list\": {\"data\": {\"list\": []}, \"change\": {\"role\": {\"level\": 3, \"coin\": 123456}}}, " +
            "\"ActLevelGift.reward\": {}");
        // Empties the level gift list before the bag click.
        DataManagerLevelGifts(0);

        Play.Click("IndexMain/parent/IndexPanel/bagBtn");
        Assert.True(Play.Until(() => Play.Text("IndexMain/levelUpPanel/levelTxt") == "恭喜升到 3 级"));
        Assert.Equal("解锁了聊天频道", Play.Text("IndexMain/levelUpPanel/openTxt"));
        Assert.Equal("Lv.3", Play.Text("IndexMain/parent/IndexPanel/levelTxt"));
        Assert.Equal("12万", Play.Text("IndexMain/parent/IndexPanel/resPanel/coinTxt"));

        Play.Click("IndexMain/levelUpPanel/ok");
        // Dismissing the level-up panel brings up the level gift award. itembox1 and itembox2
        // exist but itembox3 does not, so the award shows exactly two items.
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/GiftAward1Panel/itembox2") != null));
        Assert.Equal("x5", Play.Text("IndexMain/parent/GiftAward1Panel/itembox1/countTxt"));
        Assert.Null(Play.Find("IndexMain/parent/GiftAward1Panel/itembox3"));
        Play.Click("IndexMain/parent/GiftAward1Panel/okBtn");
        Assert.True(Play.Until(() => Play.Find("IndexMain/awardGivePanel/itembox2") != null));
        Assert.Equal("x1", Play.Text("IndexMain/awardGivePanel/itembox2/countTxt"));
        Assert.Null(Play.Find("IndexMain/parent/GiftAward1Panel"));
        // The reward request carries level 2, the level before the change. Afterwards the gift
        // list holds exactly one entry.
        Assert.Contains("ActLevelGift.reward {\"level\":2}", server.Requests);
        Assert.Single(UnitySingleton<DataManager>.Instance.levelGift.list);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J6ANewRoleIsGuidedLineByLineToTheBagButtonWhichOpensTheBag()
    {
        // A level 1 role with an empty bag is shown the guide.
        LoginToIndex(1, "\"RoleItem.list\": {\"list\": []}");

        Assert.True(Play.Until(() => Play.Text("IndexMain/gameGuide/msgBox/msgTxt") == "欢迎来到这片大陆, 勇者!"));
        // Each click on the guide's black overlay advances one line of text.
        Play.Click("IndexMain/gameGuide/black");
        Assert.Equal("我是你的向导莉娜。", Play.Text("IndexMain/gameGuide/msgBox/msgTxt"));
        Play.Click("IndexMain/gameGuide/black");
        Assert.True(Play.Until(() => Play.Text("IndexMain/gameGuide/msgBox/msgTxt") == "点击背包, 看看你带了什么吧。"));
        Play.Click("IndexMain/gameGuide/black");
        Assert.NotNull(Play.Find("IndexMain/gameGuide/arrow"));
        // The guide places its own cloned bagBtn. Clicking the clone closes the guide and opens
        // Bag.
        Play.Click("IndexMain/gameGuide/bagBtn(Clone)");
        Assert.True(Play.Until(() => Play.Find("IndexMain/gameGuide") == null && Play.Find("IndexMain/parent/Bag") != null));
        // Finishing the guide neither raises the level nor leaves a tip panel behind.
        Assert.False(UnitySingleton<DataManager>.Instance.role.level > 1);
        Assert.Null(Play.Find("IndexMain/parent/IndexPanel/tipPanel"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    private static void DataManagerLevelGifts(int count)
    {
        // Creates an array of count null JsonData elements; with 0 the list is empty.
        UnitySingleton<DataManager>.Instance.levelGift.list = new LitJson.JsonData[count];
    }
}
