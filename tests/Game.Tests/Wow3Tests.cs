/*
 * UI tests that drive the game client against a stub server answering from canned JSON replies,
 * and check both the on-screen labels and the request strings the server records. OpenOwnUnion
 * brings each test to the same starting point: logged in, on the world map, owning a new union
 * with its member list open. The tests then click through the member, application and land panels.
 * Each test ends by asserting that the engine logged no errors.
 */
using Xunit;

/// <summary>The world war's union from the inside: created from the union list, its members, their appointment, the applications and the lands.</summary>
public class Wow3Tests
{
    private const string U = "IndexMain/parent/Wow3UnionPanel";

    /// <summary>A role at (10, 12) without a union, and the union it creates (the role its leader, one application).</summary>
    private const string World = "\"WorldWar.getinfo\": [{\"x\": 10, \"y\": 12, \"city\": 1, \"alliance_id\": \"\", \"license_num\": 8, \"license_buy\": 0, \"license_expire\": 0, " +
        "\"exchange\": 0, \"target_open\": 1, \"list\": {\"1|1\": [\"1,10,12,勇者城,,1\"]}, \"login\": {\"reward\": []}}], \"WorldWar.tile\": {\"error\": \"WorldWar.Busy\"}, " +
        "\"WorldWar.getChatList\": {\"type\": 1, \"list\": []}, \"WorldWar.tips\": {\"list\": {}, \"count\": 0, \"msg1\": 0, \"msg2\": 0, \"msg3\": 0}, \"WorldWar.warlist\": {\"list\": []}, \"WorldWar.getMarkList\": {\"list\": []}, " +
        "\"WorldWar.getAllianceList\": {\"list\": []}, \"WorldWar.alliance\": {\"id\": \"a2\", \"name\": \"晨星盟\", \"level\": \"2\", \"exp\": 60, \"city\": 1, \"owner\": \"10001\", " +
        "\"owner_name\": \"勇者小明\", \"num\": 2, \"max\": 30, \"notice\": \"\", \"city_res\": \"\", \"power\": 50000, \"city_num\": 1, \"pos\": 1, \"apply_num\": 1}, " +
        "\"WorldWar.getMemberList\": [{\"list\": [{\"uid\": \"10001\", \"role_name\": \"勇者小明\", \"pos\": 1, \"city\": 1, \"power\": 3000}, {\"uid\": \"20001\", \"role_name\": \"路人甲\", \"pos\": 3, \"city\": 1, \"power\": 9000}]}, " +
        "{\"list\": [{\"uid\": \"10001\", \"role_name\": \"勇者小明\", \"pos\": 1, \"city\": 1, \"power\": 3000}, {\"uid\": \"20001\", \"role_name\": \"路人甲\", \"pos\": 5, \"city\": 1, \"power\": 9000}]}], " +
        "\"WorldWar.op\": {\"type\": 1, \"uid\": \"20001\"}, \"WorldWar.getApplyList\": {\"list\": [{\"uid\": \"20003\", \"role_name\": \"路人丙\"}]}, " +
        "\"WorldWar.getAllianceCity\": {\"list\": [{\"id\": 1, \"name\": \"北风关\", \"level\": 3, \"x\": 20, \"y\": 21, \"type\": 4, \"country\": \"80/100\"}]}";

    /// <summary>The union prefab's sub-panels start hidden until its buttons show them (the prefab lines of stubs/UnityPlayer/prefabs.txt).</summary>
    private static void OpenOwnUnion(out GameServer server)
    {
        server = IndexTests.LoginToIndex(20, World);
        Play.Click("IndexMain/parent/IndexPanel/worldWarBtn");
        // Waits for the tile named by the getinfo coordinates, so the bottom menu is clicked only
        // once the map has been built.
        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/WorldWarPanel/WorldWar/floor/10|12") != null));
        Play.Click("IndexMain/parent/WorldWarPanel/bottomMenu/Grid/mBtn2");
        Play.Click("IndexMain/parent/Wow3UnionApplyPanel/createBtn");
        Play.Type("IndexMain/parent/Wow3UnionApplyPanel/buildPanel/inputTxt", "晨星盟");
        Play.Click("IndexMain/parent/Wow3UnionApplyPanel/buildPanel/orangeBtn");
        // The name label is checked against the typed name, which is also the name in the canned
        // alliance reply.
        Assert.True(Play.Until(() => Play.Text(U + "/unionNameTxt") == "晨星盟"));
        Play.Click(U + "/memberBtn");
        // Waits until the member rows exist, showing the role of uid 20001, before any test clicks
        // a row.
        Assert.True(Play.Until(() => Play.Text(U + "/memberPanel/scrollView/grid/itemObject(Clone)/nameTxt") == "路人甲"));
    }

    [Fact]
    public void J36ACreatedUnionShowsItsMembersAppointsOneAcceptsAnApplicationAndListsItsLands()
    {
        OpenOwnUnion(out GameServer server);
        Assert.Contains("WorldWar.createAlliance {\"name\":\"晨星盟\"}", server.Requests);
        const string M = U + "/memberPanel/scrollView/grid/itemObject(Clone)";
        Play.Click(M + "/opreateBtn");
        Assert.Equal("对 路人甲 的操作", Play.Text(U + "/memberPanel/editPanel/descTxt"));
        // Choosing box2 and confirming must send op type 1 with pos 5 for uid 20001. The refreshed
        // list then gives that member pos 5, and its icon label must show the new title.
        Play.Click(U + "/memberPanel/editPanel/box2");
        Play.Click(U + "/memberPanel/editPanel/okBtn");
        Assert.True(Play.Until(() => Play.Text(M + "/2icon/iconTxt") == "城防"));
        Assert.Contains("WorldWar.op {\"type\":1,\"pos\":5,\"uid\":\"20001\"}", server.Requests);
        Play.Click(U + "/memberPanel/returnBtn");

        Play.Click(U + "/applyBtn");
        Assert.True(Play.Until(() => Play.Text(U + "/applyPanel/scrollView/grid/itemObject(Clone)/nameTxt") == "路人丙 申请加入联盟"));
        Play.Click(U + "/applyPanel/scrollView/grid/itemObject(Clone)/okBtn");
        // Accepting the single application removes its row, and the agree request carries uid
        // 20003 from the application reply.
        Assert.True(Play.Until(() => Play.Find(U + "/applyPanel/scrollView/grid/itemObject(Clone)") == null));
        Assert.Contains("WorldWar.agree {\"uid\":\"20003\"}", server.Requests);
        Play.Click(U + "/applyPanel/returnBtn");

        Play.Click(U + "/occupyBtn");
        // The canned land list holds one land of type 4, so the lands panel shows one row and a
        // count of 1.
        Assert.True(Play.Until(() => Play.Text(U + "/wow3Union0ccupyPanel/scrollView/grid/itemObject(Clone)/armyTxt") == "关隘"));
        Assert.Equal("领地数量:1", Play.Text(U + "/wow3Union0ccupyPanel/NumTxt"));
        Play.Click(U + "/wow3Union0ccupyPanel/returnBtn");
        // Checked last so that errors from any panel during the flow fail the test.
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J36TheLeadershipIsNotHandedOverWithoutTheTyped8AndAnotherBoxThenAppoints()
    {
        OpenOwnUnion(out GameServer server);
        Play.Click(U + "/memberPanel/scrollView/grid/itemObject(Clone)/opreateBtn");
        // Box5 asks for a typed 8 before its action goes ahead. Typing 7 must bring up the tip
        // instead.
        Play.Click(U + "/memberPanel/editPanel/box5");
        Play.Click(U + "/memberPanel/editPanel/okBtn");
        Play.Type(U + "/memberPanel/editPanel/inputTxt", "7");
        Play.Click(U + "/memberPanel/editPanel/orangeBtn");
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "请输入 8 确认转让"), 2));
        // Gives a late request time to arrive, so the check below cannot pass just because the
        // request was slow.
        Play.Wait(0.5f);
        Assert.DoesNotContain(server.Requests, r => r.StartsWith("WorldWar.op"));
        Play.Click(U + "/memberPanel/editPanel/box2"); // one box of the group: box5 goes off
        Play.Click(U + "/memberPanel/editPanel/okBtn");
        // After switching to box2, confirming sends the appointment straight away, with no typed
        // confirmation.
        Assert.True(Play.Until(() => server.Requests.Contains("WorldWar.op {\"type\":1,\"pos\":5,\"uid\":\"20001\"}")));
        // The appointment must not reload the world info: getinfo stays at the single request made
        // on entry.
        Assert.Single(server.Requests.FindAll(r => r == "WorldWar.getinfo"));
        Play.Click(U + "/memberPanel/returnBtn");
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
