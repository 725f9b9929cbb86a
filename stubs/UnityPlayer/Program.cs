// The player: the short program that does Unity's part. It loads the game assembly, opens the first scene and
// runs the frame loop, taking typed commands (tree, click, input, submit, drag, press, wait, prefab, quit) from standard input.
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
        Console.WriteLine("scene " + scene + " opened; commands: tree [PATH], click PATH, input PATH TEXT, submit PATH, drag PATH ONTO, press PATH SECONDS, wait SECONDS, prefab RESOURCE [OBJECT/]FIELD PATH... (or PATH +CLASS, PATH off), quit");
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
        if (command == "prefab") return Prefab(path, text);
        if (command != "click" && command != "input" && command != "submit" && command != "drag" && command != "press") return "unknown command: " + command;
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
        if (command == "press")
        {
            // a finger held down for SECONDS of game time, then lifted
            float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float held);
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            for (int i = 0; i < Math.Max(1, (int)Math.Round(held / Time.FrameLength)); i++)
            {
                Engine.Frame();
                Thread.Sleep((int)(Time.FrameLength * 1000));
            }
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            return "pressed " + path + " for " + held + " s";
        }
        if (command == "drag")
        {
            GameObject to = Find(text);
            if (to == null) return "no such object: " + text;
            target.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
            UICamera.hoveredObject = to;
            target.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
            UICamera.hoveredObject = null;
            return "dragged " + path + " onto " + text;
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

    /// <summary>
    /// Prefab content that placeholders cannot guess (the items of a serialized list): under the prefab RESOURCE, the
    /// objects at the PATHs (grown as placeholders) are added to the list FIELD of the component at OBJECT that has
    /// it ("prefab RESOURCE [OBJECT/]FIELD PATH...", a FIELD of "-" only grows them; a component or object FIELD points at
    /// the one at PATH, from the prefab's root if it starts with '/'; a plain FIELD takes the VALUE written in place of PATH),
    /// or the object at PATH carries the game's classes CLASS, leaving the fields FIELD of each empty
    /// ("prefab RESOURCE PATH +CLASS [-FIELD...]...", or "prefab RESOURCE PATH -FIELD..." for the class it carries; "/" is the root), or the object at PATH starts inactive ("prefab RESOURCE PATH off").
    /// Copies made later carry them.
    /// </summary>
    public static string Prefab(string resource, string text)
    {
        string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => w.Replace("%20", " ")).ToArray();
        if (resource == null || words.Length == 0) return "prefab needs RESOURCE [OBJECT/]FIELD PATH...";
        if (!(Resources.Load(resource) is GameObject prefab)) return "not a prefab: " + resource;
        if (words.Length == 2 && words[1] == "off")
        {
            // a sub-panel the prefab keeps hidden until its screen shows it
            prefab.transform.Find(words[0]).gameObject.SetActive(false);
            return "prefab " + resource + ": " + words[0] + " starts inactive";
        }
        if (words.Length >= 2 && (words[1].StartsWith("+") || words[1].StartsWith("-")))
        {
            // with no +CLASS, the -FIELDs are those of the class the object carries already
            Component added = words[1].StartsWith("-") ? prefab.transform.Find(words[0]).GetComponents<Component>().FirstOrDefault(c => c.GetType().GetField(words[1].Substring(1)) != null) : null;
            foreach (string w in words.Skip(1))
            {
                if (w.StartsWith("+"))
                {
                    Type type = Engine.GameAssembly.GetTypes().FirstOrDefault(t => t.Name == w.Substring(1) && typeof(Component).IsAssignableFrom(t));
                    if (type == null) return "no class " + w.Substring(1);
                    added = prefab.transform.Find(words[0]).gameObject.AddComponent(type);
                    continue;
                }
                // the placeholder grown for the field goes: the prefab has none there
                FieldInfo f = added?.GetType().GetField(w.Substring(1));
                if (f?.GetValue(added) is Component grown && grown.transform.parent == added.transform) UnityEngine.Object.DestroyImmediate(grown.gameObject);
                f?.SetValue(added, null);
            }
            return "prefab " + resource + ": " + words[0] + (words[1].StartsWith("+") ? " carries " + string.Join(", ", words.Where(w => w.StartsWith("+")).Select(w => w.Substring(1))) : " leaves " + string.Join(", ", words.Skip(1)) + " empty");
        }
        int cut = words[0].LastIndexOf('/');
        Transform owner = cut < 0 ? prefab.transform : prefab.transform.Find(words[0].Substring(0, cut));
        string field = words[0].Substring(cut + 1);
        System.Collections.IList list = null;
        Type item = null;
        FieldInfo array = null;
        Component arrayOwner = null;
        foreach (Component c in field == "-" ? new Component[0] : owner.GetComponents<Component>())
        {
            FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null && words.Length == 2 && (typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GameObject)))
            {
                // a single reference: the object at PATH is the one the field points at
                GameObject at = (words[1].StartsWith("/") ? prefab.transform.Find(words[1].Substring(1)) : owner.Find(words[1])).gameObject;
                // one elsewhere in the prefab: the placeholder grown for the field under OBJECT goes, as with -FIELD
                if (words[1].StartsWith("/") && (f.GetValue(c) as GameObject ?? (f.GetValue(c) as Component)?.gameObject) is GameObject grown && grown.transform.parent == owner) UnityEngine.Object.DestroyImmediate(grown);
                f.SetValue(c, f.FieldType == typeof(GameObject) ? at : at.GetComponent(f.FieldType));
                return "prefab " + resource + ": " + words[0] + " is " + words[1];
            }
            if (f != null && words.Length == 2 && (f.FieldType.IsPrimitive || f.FieldType == typeof(string)))
            {
                // a value the prefab sets (a one-shot animation's loop unticked)
                f.SetValue(c, Convert.ChangeType(words[1], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                return "prefab " + resource + ": " + words[0] + " = " + words[1];
            }
            if (f == null || !(f.GetValue(c) is System.Collections.IList found)) continue;
            list = found;
            item = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            // an array field (fixed in size) is given a new one holding its items and these
            if (f.FieldType.IsArray) (array, arrayOwner, list) = (f, c, new System.Collections.ArrayList(found));
            break;
        }
        if (field != "-" && list == null) return "no list " + field + " on " + words[0];
        foreach (string p in words.Skip(1))
        {
            GameObject go = owner.Find(p).gameObject;
            object o = item == typeof(GameObject) ? go : item != null ? go.GetComponent(item) : null;
            if (list != null && !list.Contains(o)) list.Add(o);
        }
        if (array != null)
        {
            Array a = Array.CreateInstance(item, list.Count);
            list.CopyTo(a, 0);
            array.SetValue(arrayOwner, a);
        }
        return "prefab " + resource + ": " + (words.Length - 1) + " objects" + (list != null ? " in " + words[0] : "");
    }

    /// <summary>An object by names joined with '/' from a scene root (NAME#N: the N-th of that name); only what is there, nothing materialized.</summary>
    private static GameObject Find(string path)
    {
        // %20 stands for a space in a name ("Scroll%20View")
        string[] names = path.Trim('/').Replace("%20", " ").Split('/');
        GameObject root = Engine.Roots.FirstOrDefault(r => r.name == names[0]);
        Transform t = root == null ? null : root.transform;
        for (int i = 1; i < names.Length && t != null; i++)
        {
            Transform next = null;
            // NAME#N is the N-th child of that name (rows of a list share one)
            int cut = names[i].LastIndexOf('#'), nth = 0;
            string name = cut > 0 && int.TryParse(names[i].Substring(cut + 1), out nth) ? names[i].Substring(0, cut) : names[i];
            for (int c = 0; c < t.childCount; c++)
                if (t.GetChild(c).name != name) continue;
                else if (cut > 0 && nth > 0) { if (--nth == 0) next = t.GetChild(c); }
                else if (cut <= 0 && (next == null || t.GetChild(c).gameObject.activeSelf)) next = t.GetChild(c);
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
