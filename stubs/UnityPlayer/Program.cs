// The player: the short program that does Unity's part. It loads the game assembly, opens the first scene and
// runs the frame loop, taking typed commands (tree, click, input, submit, prefab, wait, quit) from standard input.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Engine.GameAssembly = Assembly.Load("Game");
        string scene = args.Length > 0 ? args[0] : "Empty";
        Engine.LoadSceneNow(scene);
        Engine.Frame();
        Console.WriteLine("scene " + scene + " opened; commands: tree [PATH], click PATH, input PATH TEXT, submit PATH, prefab RESOURCE PATH, wait SECONDS, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string command = parts[0], path = parts.Length > 1 ? parts[1] : null;
            if (command == "quit") break;
            if (command == "wait")
            {
                if (!float.TryParse(path, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
                {
                    Console.WriteLine("wait needs a number of seconds");
                    continue;
                }
                int frames = Math.Max(1, (int)Math.Round(seconds / Time.FrameLength));
                for (int i = 0; i < frames && !Application.quitting; i++)
                {
                    Engine.Frame();
                    Thread.Sleep((int)(Time.FrameLength * 1000));
                }
                Console.WriteLine("waited " + seconds + " s");
            }
            else
            {
                Console.WriteLine(Run(command, path, parts.Length > 2 ? parts[2] : ""));
                Engine.Frame();
            }
            if (Application.quitting) break;
        }
        return 0;
    }

    private static string Run(string command, string path, string text)
    {
        if (command == "tree")
        {
            var sb = new StringBuilder();
            if (path == null) foreach (GameObject root in Engine.Roots) Tree(root.transform, 0, sb);
            else
            {
                GameObject go = Find(path);
                if (go == null) return "no such object: " + path;
                Tree(go.transform, 0, sb);
            }
            return sb.ToString().TrimEnd();
        }
        if (command == "prefab")
        {
            // prefab content the stand-in cannot guess (the items of a list the code counts by childCount), named by the run
            if (!(Resources.Load(path ?? "") is GameObject prefab) || text.Length == 0) return "prefab needs a prefab's Resources path and a child PATH";
            return "prefab " + path + " holds " + prefab.transform.Find(text).name;
        }
        if (command != "click" && command != "input" && command != "submit") return "unknown command: " + command;
        if (path == null) return command + " needs a PATH";
        GameObject target = Find(path);
        if (target == null) return "no such object: " + path;
        if (!target.activeInHierarchy) return "not active: " + path;
        if (command == "click")
        {
            if (target.GetComponents<Collider>().Any(c => !c.enabled)) return "not clickable (disabled): " + path;
            target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return "clicked " + path;
        }
        Component input = target.GetComponents<Component>().FirstOrDefault(c => Is(c, "UIInput"));
        if (input == null) return "not an input: " + path;
        if (command == "input")
        {
            input.GetType().GetProperty("value").SetValue(input, text);
            return "typed \"" + text + "\" into " + path;
        }
        input.GetType().GetMethod("Submit", Type.EmptyTypes).Invoke(input, null);
        return "submitted " + path;
    }

    /// <summary>An object by names joined with '/' from a scene root; only what is there, nothing materialized.</summary>
    private static GameObject Find(string path)
    {
        string[] names = path.Trim('/').Split('/');
        GameObject root = Engine.Roots.FirstOrDefault(r => r.name == names[0]);
        Transform t = root == null ? null : root.transform;
        for (int i = 1; i < names.Length && t != null; i++)
        {
            Transform next = null;
            for (int c = 0; c < t.childCount; c++)
                if (t.GetChild(c).name == names[i] && (next == null || t.GetChild(c).gameObject.activeSelf)) next = t.GetChild(c);
            t = next;
        }
        return t == null ? null : t.gameObject;
    }

    private static void Tree(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.name);
        foreach (Component c in t.GetComponents<Component>())
        {
            string shown = Shows(c);
            if (shown != null) sb.Append("  ").Append(shown);
        }
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Tree(t.GetChild(i), depth + 1, sb);
    }

    private static bool Is(Component c, string typeName)
    {
        for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == typeName) return true;
        return false;
    }

    private static object Get(Component c, string member)
    {
        PropertyInfo p = c.GetType().GetProperty(member);
        return p != null ? p.GetValue(c) : c.GetType().GetField(member)?.GetValue(c);
    }

    /// <summary>What a widget shows: a label's text, a sprite's or texture's name, an input's value, a toggle's state, a button's state.</summary>
    private static string Shows(Component c)
    {
        if (Is(c, "UIInput")) return "[input: \"" + Get(c, "value") + "\"]";
        if (Is(c, "UILabel")) return "\"" + Get(c, "text") + "\"";
        if (Is(c, "UISprite")) return "[sprite: " + Get(c, "spriteName") + "]";
        if (Is(c, "UITexture")) return "[texture: " + (Get(c, "mainTexture") as UnityEngine.Object)?.name + "]";
        if (Is(c, "UIToggle")) return (bool)Get(c, "value") ? "[toggle: on]" : "[toggle: off]";
        if (Is(c, "UIButton")) return (bool)Get(c, "isEnabled") ? "[button]" : "[button: disabled]";
        return null;
    }
}
