/*
 * Starts the game against a scripted GameServer and follows it from start-up through login. Each
 * test hands Play.Start a JSON object whose keys are request names and whose values are the canned
 * answers. It then drives the scene by object path through Play.Login, Play.Type and Play.Click
 * and waits with Play.Until. Finally it checks label text, the requests the server logged, and
 * that UnityEngine.Engine.Errors stayed empty.
 */
using Xunit;

public class StartTests
{
    /// <summary>
    /// A fragment, not a whole object: callers wrap it in braces together with Play.Servers. Its
    /// Role.logins answer carries the role name and the level 12 that J2 reads back as the name
    /// label and Lv.12.
    /// </summary>
    private const string Logins = "\"Role.logins\": {\"version\": 1, \"client\": 0, \"cache_url\": \"\", \"server_id\": \"1\", \"uid\": \"10001\", \"role_name\": \"勇者小明\", \"level\": 12, \"server_time\": 1765000000}, \"RoleExplore.getinfo\": {\"id\": 1}";

    [Fact]
    public void J1StartUpInitsTheSdkLoadsSettingsAndReachesTheDebugLogin()
    {
        // No canned answers are given, since the assertions below only look at the login scene and
        // the global settings.
        Play.Start("{}");

        Assert.True(Play.Until(() => Play.Find("LoginMain/debugObj") != null));
        Assert.Equal("账号", Play.Text("LoginMain/bg/debugObj/username/Label"));
        Assert.True(GlobalTools.GameDebug);
        Assert.Equal(8001, GlobalTools.GamePort);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J2LoginFetchesServersConnectsLogsInAndShowsTheRoleOnIndex()
    {
        GameServer server = Play.Start("{" + Play.Servers + "\"Role.getUid\": {\"uid\": \"10001\", \"level\": 12, \"role_name\": \"勇者小明\"}, " + Logins + "}");

        Play.Login("xiaoming");

        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/IndexPanel") != null));
        Assert.Equal("勇者小明", Play.Text("IndexMain/parent/IndexPanel/nameTxt"));
        Assert.Equal("Lv.12", Play.Text("IndexMain/parent/IndexPanel/levelTxt"));
        // The server list goes out as a POST line whose path carries the account name given to
        // Play.Login. The other requests are logged as the method name followed by a JSON body.
        Assert.Contains("POST /Tool_Version/getServers/pf/hoolaien3/name/xiaoming/g/1 getServerList=hehe", server.Requests);
        Assert.Contains("Role.getUid {\"userName\":\"xiaoming\"}", server.Requests);
        // Only the prefix and the userName field are pinned, so other fields in the Role.logins
        // body may change without breaking the test.
        Assert.Contains(server.Requests, r => r.StartsWith("Role.logins {") && r.Contains("\"userName\":\"xiaoming\""));
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void J3ANewAccountWatchesTheMovieCreatesItsRoleAndReachesIndex()
    {
        // Role.getUid returns an empty role name, and Role.logins is a two-element array: the
        // first answer is flagged create and the second carries the new role. The final count of
        // two Role.logins requests matches one request per element.
        GameServer server = Play.Start("{" + Play.Servers + "\"Role.getUid\": {\"uid\": \"10002\", \"level\": 1, \"role_name\": \"\"}, " +
            "\"Role.logins\": [{\"version\": 1, \"client\": 0, \"cache_url\": \"\", \"server_id\": \"1\", \"create\": 1}, " +
            "{\"version\": 1, \"client\": 0, \"cache_url\": \"\", \"server_id\": \"1\", \"uid\": \"10002\", \"role_name\": \"新勇者\", \"level\": 1}], \"Role.register\": {}, \"RoleExplore.getinfo\": {\"id\": 1}}");

        Play.Login("newbie");
        // The create panel's name field must be filled in before the test types over it. The
        // failure message joins the logged requests and the engine errors.
        Assert.True(Play.Until(() => Play.Find("LoginMain/parent/CreatePanel/username")?.GetComponent<UIInput>().value.Length > 0), string.Join(",", server.Requests) + " " + string.Join(";", UnityEngine.Engine.Errors));
        Play.Type("LoginMain/parent/CreatePanel/username", "新勇者");
        Play.Click("LoginMain/parent/CreatePanel/goBtn");

        Assert.True(Play.Until(() => Play.Find("IndexMain/parent/IndexPanel") != null));
        Assert.Equal("新勇者", Play.Text("IndexMain/parent/IndexPanel/nameTxt"));
        Assert.Contains("Role.register {\"userName\":\"newbie\",\"roleName\":\"新勇者\",\"major\":1}", server.Requests);
        Assert.Equal(2, server.Requests.FindAll(r => r.StartsWith("Role.logins")).Count);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    [Fact]
    public void ALoginAnsweredWithAnErrorShowsItAndStaysOnLogin()
    {
        Play.Start("{" + Play.Servers + "\"Role.getUid\": {\"uid\": \"10003\", \"level\": 1, \"role_name\": \"x\"}, \"Role.logins\": {\"error\": \"Role.Login.Failed\"}}");

        Play.Login("banned");

        // The server's error string is shown as a tip wrapped in a red colour tag, found by
        // scanning every UILabel under TipsManager.
        Assert.True(Play.Until(() => System.Array.Exists(TipsManager.Instance.GetComponentsInChildren<UILabel>(), l => l.text == "[FF3333]Role.Login.Failed[-]")));
        // Waiting three seconds before the checks means a late move to IndexMain would still be
        // caught rather than missed by looking too early.
        Play.Wait(3);
        Assert.Null(Play.Find("IndexMain"));
        Assert.NotNull(Play.Find("LoginMain"));
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
