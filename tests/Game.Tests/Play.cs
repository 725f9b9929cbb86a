using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the game as its player does: the engine stand-in's frame loop with the game assembly, the game-server
/// stand-in in the same process (its HTTP side is the proxy the game's WWW goes through), and taps and typing.
/// </summary>
public static class Play
{
    /// <summary>The game socket's port (the game keeps ports in a short); HTTP is on the next one.</summary>
    public static readonly int Port = FrameworkTests.FreePortPair();

    private static GameServer server;

    static Play()
    {
        Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + (Port + 1));
        // The player data directory includes the process id, so test processes running side by
        // side never share saved data.
        Environment.SetEnvironmentVariable("UNITY_PLAYER_DATA", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
        Engine.GameAssembly = typeof(BaseMonoBehaviour).Assembly;
        // the prefab content, as the player takes it (cat stubs/UnityPlayer/prefabs.txt - | ...)
        foreach (string line in File.ReadAllLines(Path.Combine(Resources.Root, "../../../stubs/UnityPlayer/prefabs.txt")))
        {
            // The split stops at three pieces, so the third piece keeps any spaces it contains.
            // Lines that are not "prefab <name> <rest>" are skipped.
            string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 3 && parts[0] == "prefab") Program.Prefab(parts[1], parts[2]);
        }
    }

    /// <summary>Starts the game-server stand-in with a scenario ({port} stands for its port) and the game from a scene.</summary>
    public static GameServer Start(string scenario, string scene = "Empty")
    {
        if (server != null)
        {
            server.Stop();
            // The old server is stopped before the new one is made; both use the same Port.
            Thread.Sleep(200); // the old connection's closing reaches the game before a new one opens
        }
        // The scenario's {port} becomes the game socket's port, as the server list in Servers
        // expects.
        server = new GameServer(scenario.Replace("{port}", Port.ToString()), Port) { Output = null };
        server.Start();
        // Roots left by the previous test are destroyed, and errors cleared, so the new scene
        // starts alone and Engine.Errors reflects only this test.
        foreach (GameObject root in Engine.Roots) UnityEngine.Object.DestroyImmediate(root);
        Engine.Errors.Clear();
        Engine.LoadSceneNow(scene);
        return server;
    }

    /// <summary>Runs frames until the condition holds or the game time runs out (and half as much real time, for the
    /// server's answers on a loaded machine).</summary>
    public static bool Until(Func<bool> condition, float seconds = 40)
    {
        var real = System.Diagnostics.Stopwatch.StartNew();
        // The loop keeps going while either limit is unmet. With the default 40 it runs at least
        // 40 seconds of game frames and at least 20 real seconds, unless the condition holds
        // first.
        for (int i = 0; i < seconds / Time.FrameLength || real.Elapsed.TotalSeconds < seconds / 2; i++)
        {
            if (condition()) return true;
            Engine.Frame();
            Thread.Sleep(5);
        }
        // One last check after the final frame, so a condition met on that frame still counts.
        return condition();
    }

    public static void Wait(float seconds)
    {
        // Each frame sleeps 33 ms, longer than Until's 5 ms.
        for (int i = 0; i < seconds / Time.FrameLength; i++) { Engine.Frame(); Thread.Sleep(33); } // paced as the player, so that answers arrive under load
    }

    /// <summary>An object by names joined with '/' from a scene root, as it is (nothing materialized).</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Children are only matched when activeSelf, and the last active match wins. The
        // activeInHierarchy check below also catches an inactive root.
        Transform t = Engine.Roots.FirstOrDefault(r => r.name == names[0])?.transform;
        for (int i = 1; i < names.Length && t != null; i++)
        {
            Transform next = null;
            for (int c = 0; c < t.childCount; c++)
                if (t.GetChild(c).name == names[i] && t.GetChild(c).gameObject.activeSelf) next = t.GetChild(c);
            t = next;
        }
        return t == null || !t.gameObject.activeInHierarchy ? null : t.gameObject;
    }

    public static string Text(string path)
    {
        GameObject go = Find(path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    public static void Click(string path)
    {
        // The path must resolve; a missing object throws here instead of clicking nothing. The
        // frame that follows lets the click's effects apply.
        Find(path).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Engine.Frame();
    }

    public static void Type(string path, string text)
    {
        // Setting value here only takes effect on the frame that follows.
        Find(path).GetComponent<UIInput>().value = text;
        Engine.Frame();
    }

    /// <summary>Debug login with a username and password, the first server of the list, and its go button.</summary>
    public static void Login(string username)
    {
        Until(() => Find("LoginMain/username") != null);
        Type("LoginMain/username", username);
        Type("LoginMain/password", "123456");
        Click("LoginMain/debugBtn");
        // The result of Until is not checked. If the button never appears, the Click below throws.
        Until(() => Find("LoginMain/serverSelect/goBtn") != null && Find("LoginMain/serverSelect/goBtn").GetComponent<UIButton>().isEnabled);
        Click("LoginMain/serverSelect/goBtn");
    }

    /// <summary>
    /// The fragment ends with ", " so that a test's own answers can follow it. {port} is filled in
    /// by Start.
    /// </summary>
    public const string Servers = "\"/Tool_Version/getServers\": {\"gzip\": {\"list\": {\"1\": {\"id\": \"1\", \"pf\": \"standin\", \"open\": \"2\", \"status\": \"2\", \"title\": \"测试一服\", \"short\": \"A1\", \"server\": \"127.0.0.1:{port}\", \"time\": 0}}, \"self\": {}}}, \"/Tool_Version/loginServer\": {\"ok\": 1}, \"Role.version\": {\"version\": 1, \"cache\": 1}, \"Notice.getinfo\": {\"list\": []}, ";
}
