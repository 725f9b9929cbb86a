/*
 * Unit checks of the game's framework pieces outside any screen: IniFile lookups, BaseData
 * binding, StringUtil text, and GameSocket's length-prefixed framing over a real loopback TCP
 * connection. The static constructor runs before any test. It points the player data folder at a
 * per-process temp directory and tells the engine which assembly holds the game's behaviours.
 * Parallel runs are disabled because the tests share static state such as GameManager's singleton,
 * GlobalTools' address and the engine's root objects.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FrameworkTests
{
    static FrameworkTests()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYER_DATA", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
        Engine.GameAssembly = typeof(BaseMonoBehaviour).Assembly;
    }

    private static IniFile Ini(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return new IniFile(path, true);
    }

    [Fact]
    public void IniFileReadsBySectionWithTypedValuesDefaultsAndServerErrorTexts()
    {
        // Spaces around '=' are trimmed and a line starting with ';' is skipped. The same key can
        // differ by section, and an escaped \n in the file becomes a real line break.
        IniFile ini = Ini("; comment\n[Setting]\nport = 8001\nip=127.0.0.1\n[Language]\nport=端口\nTip=第一行\\n第二行\n");
        ini.goTo("Setting");
        Assert.Equal(8001, ini.GetInt("port"));
        Assert.Equal("127.0.0.1", ini.GetString("ip"));
        Assert.Equal(0, ini.GetInt("missing"));
        ini.goTo("Language");
        Assert.Equal("端口", ini.GetString("port"));
        Assert.Equal("第一行\n第二行", ini.GetString("Tip"));
        // A missing key gives the default passed in, or without one the key itself. Once errorList
        // is set, the key is looked up there as an error_code row and its desc is returned.
        Assert.Equal("", ini.GetString("Role.Name.Used", string.Empty));
        Assert.Equal("Role.Name.Used", ini.GetString("Role.Name.Used"));

        var errors = new CacheWrap<error_code>();
        errors.Add("Role.Name.Used", JsonMapper.ToObject("{\"id\":\"Role.Name.Used\",\"desc\":\"名字已被使用\"}"));
        ini.errorList = errors;
        Assert.Equal("名字已被使用", ini.GetString("Role.Name.Used"));
    }

    [Fact]
    public void DataTakesTheServersFieldsAndTellsTheBoundScreensUntilUnbound()
    {
        var role = new RoleData();
        var seen = new System.Collections.Generic.List<object>();
        BaseData.UpdateCallback show = value => seen.Add(value);
        role.bind("coin", show);
        Assert.False(role.Init);

        role.initData(JsonMapper.ToObject("{\"coin\": 5, \"role_name\": \"甲\", \"not_a_field\": 1}"));
        role.unbind("coin", show);
        role.update("coin", 7L);

        // The callback saw the starting 0 and the server's 5, both as longs. The later update to 7
        // changed the field but, after unbind, reached no callback, and the unknown not_a_field
        // key was ignored.
        Assert.Equal(new object[] { 0L, 5L }, seen);
        Assert.Equal(7L, role.coin);
        Assert.Equal("甲", role.role_name);
        Assert.True(role.Init);
    }

    [Fact]
    public void StringUtilSplitsAndFormatsCountsAndTimes()
    {
        UnitySingleton<GameManager>.Instance.Language = Ini("[Language]\nStringUtil.formatCount.wan={0}万\nStringUtil.timeFormat.day={0}天\n");
        UnitySingleton<GameManager>.Instance.Language.goTo("Language");

        // A trailing separator leaves an empty last piece, but an empty input gives no pieces.
        // 123456 becomes 12 through the Language template while 99999 stays as digits, and 3725
        // seconds is 1 h 2 min 5 s.
        Assert.Equal(new[] { "1", "2", "" }, StringUtil.Split("1|2|", "|"));
        Assert.Empty(StringUtil.Split("", "|"));
        Assert.Equal("99999", StringUtil.formatCount(99999));
        Assert.Equal("12万", StringUtil.formatCount(123456));
        Assert.Equal("01:05", StringUtil.timeFormat(65));
        Assert.Equal("01:02:05", StringUtil.timeFormat(3725));
        Assert.Equal("2天00:00:10", StringUtil.timeFormat(2 * 86400 + 10, true, true));
    }

    [Fact]
    public void GameSocketJoinsAMessageSplitAcrossReadsAndSplitsTwoSentTogether()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0); // the system's pick, above 32767
        listener.Start();
        GlobalTools.GameIP = "127.0.0.1";
        GlobalTools.GamePort = ((IPEndPoint)listener.LocalEndpoint).Port;
        // Removes every root left by earlier tests so the socket object starts from an empty
        // scene.
        foreach (GameObject root in Engine.Roots) UnityEngine.Object.DestroyImmediate(root);
        GameSocket socket = GameSocket.Instance;
        socket.InitHandler();
        var got = new System.Collections.Generic.List<string>();
        socket.addCallBack("Role.loginr", msg => got.Add((string)msg["data"]["name"]));
        socket.SocketInit();
        using TcpClient client = listener.AcceptTcpClient();
        NetworkStream stream = client.GetStream();

        byte[] first = Frame("{\"c\":\"Role\",\"m\":\"loginr\",\"data\":{\"name\":\"甲\"}}");
        byte[] second = Frame("{\"c\":\"Role\",\"m\":\"loginr\",\"data\":{\"name\":\"乙\"}}");
        // Only the 4-byte length and 6 body bytes go first, and the pause lets them arrive alone.
        // Then the rest of the first frame and the whole second come in one write, so the reader
        // must join one message and split another.
        stream.Write(first, 0, 10);
        stream.Flush();
        System.Threading.Thread.Sleep(100);
        var rest = new byte[first.Length - 10 + second.Length];
        Array.Copy(first, 10, rest, 0, first.Length - 10);
        Array.Copy(second, 0, rest, first.Length - 10, second.Length);
        stream.Write(rest, 0, rest.Length);
        // Polls up to 500 times, about five seconds, advancing the engine a frame each time until
        // both names arrive.
        for (int i = 0; i < 500 && got.Count < 2; i++)
        {
            System.Threading.Thread.Sleep(10);
            Engine.Frame();
        }

        Assert.Equal(new[] { "甲", "乙" }, got);
        socket.Closed();
        listener.Stop();
    }

    /// <summary>A free port and the one after it.</summary>
    internal static int FreePortPair()
    {
        // The start comes from the process id, e.g. id 12345 gives 20000 + 2345 * 2 = 24690.
        // Stepping by 2 keeps pairs apart, and both listeners are stopped in finally, so the
        // returned pair is left free.
        for (int port = 20000 + Environment.ProcessId % 5000 * 2; ; port += 2)
        {
            var a = new TcpListener(IPAddress.Loopback, port);
            var b = new TcpListener(IPAddress.Loopback, port + 1);
            try
            {
                a.Start();
                b.Start();
                return port;
            }
            catch (SocketException)
            {
            }
            finally
            {
                a.Stop();
                b.Stop();
            }
        }
    }

    private static byte[] Frame(string json)
    {
        byte[] body = GameSocket.compress(json);
        byte[] frame = new byte[body.Length + 4];
        // Length prefix: the body's byte count in network (big-endian) order, followed by the
        // compressed body.
        BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length)).CopyTo(frame, 0);
        body.CopyTo(frame, 4);
        return frame;
    }
}
