// Stand-in for the Unity engine's player loop (the part of Unity that runs a scene): the frame loop, the
// MonoBehaviour life cycle called by reflection, coroutines, Invoke, Destroy, Instantiate, placeholders that
// stand for prefab and scene content, and scene loading. It is driven by the player (stubs/UnityPlayer) and
// the tests; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public string method; public float at, rate; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
        private static string pendingScene;
        internal static List<Component> building;
        private static Assembly gameAssembly;

        /// <summary>The root objects of the scene, in order.</summary>
        public static IList<GameObject> Roots { get { return roots.Where(r => !r.destroyed).ToList(); } }

        /// <summary>The assembly that holds the game's own classes.</summary>
        public static Assembly GameAssembly
        {
            get { return gameAssembly ?? (gameAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Game")); }
            set { gameAssembly = value; }
        }

        /// <summary>Every exception the game's code threw inside the loop, logged as Unity logs them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Runs one frame: Start, Update, Invoke, coroutines, LateUpdate, then destruction and scene loads.</summary>
        public static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour mb in pendingStart.ToArray())
            {
                if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                pendingStart.Remove(mb);
                mb.started = true;
                object r = Call(mb, "Start");
                if (r is IEnumerator e) mb.StartCoroutine(e);
            }
            List<MonoBehaviour> live = Behaviours(false);
            foreach (MonoBehaviour mb in live) if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (MonoBehaviour mb in Behaviours(true))
                foreach (Invocation inv in mb.invokes.ToArray())
                {
                    if (mb.destroyed || Time.time < inv.at || !mb.invokes.Contains(inv)) continue;
                    if (inv.rate < 0) mb.invokes.Remove(inv);
                    else inv.at += Math.Max(inv.rate, Time.deltaTime);
                    Call(mb, inv.method);
                }
            foreach (MonoBehaviour mb in Behaviours(true))
            {
                foreach (Coroutine co in mb.coroutines.ToArray()) if (!mb.destroyed) Step(mb, co);
                mb.coroutines.RemoveAll(c => c.done);
            }
            foreach (MonoBehaviour mb in live) if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            foreach (var timer in timers.ToArray())
                if (Time.time >= timer.Key) { timers.Remove(timer); timer.Value(); }
            foreach (Object obj in pendingDestroy.ToArray()) DestroyNow(obj);
            pendingDestroy.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
        }

        /// <summary>Opens a scene at once: what LoadScene does at the end of a frame. Its root carries the scene's camera.</summary>
        public static void LoadSceneNow(string scene)
        {
            foreach (GameObject root in roots.ToArray()) if (!root.keepOnLoad) DestroyNow(root);
            SceneManagement.SceneManager.activeScene = scene;
            Type main = FindType(scene + "Main");
            // the scene's content that prefab lines hold ("prefab IndexMain chatPanel/menu off") comes with it
            GameObject held = Resources.Held(scene + "Main");
            GameObject go = held != null ? CloneHierarchy(held, null, scene + "Main") : Placeholder(scene + "Main", null);
            go.AddComponent<Camera>();
            if (main != null && held == null) go.AddComponent(main);
        }

        internal static void LoadScene(string scene) { pendingScene = scene; }

        internal static void Later(float at, Action action) { timers.Add(new KeyValuePair<float, Action>(at, action)); }

        internal static Type FindType(string name)
        {
            Type found = GameAssembly == null ? null : GameAssembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            return found;
        }

        private static List<MonoBehaviour> Behaviours(bool includeInactive)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                foreach (Transform t in Descendants(root.transform, includeInactive))
                    foreach (Component c in t.gameObject.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        /// <summary>A transform and all below it; inactive branches only when asked.</summary>
        internal static IEnumerable<Transform> Descendants(Transform t, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeSelf) yield break;
            yield return t;
            foreach (Transform child in t.children.ToArray())
                foreach (Transform d in Descendants(child, includeInactive)) yield return d;
        }

        internal static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.asset) return;
            foreach (Transform t in Descendants(go.transform, includeInactive))
                foreach (Component c in t.gameObject.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
        }

        internal static Transform TransformOf(Object obj)
        {
            if (obj is GameObject go) return go.transform;
            if (obj is Component c) return c.transform;
            return null;
        }

        // Life cycle

        /// <summary>The method of that name and count of parameters; of those taking one, the one that takes the value's type, as Unity picks.</summary>
        internal static MethodInfo Method(Type type, string name, int args, object value = null)
        {
            MethodInfo first = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args && !m.ContainsGenericParameters)
                    {
                        if (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) return m;
                        first = first ?? m;
                    }
            return first;
        }

        /// <summary>Calls a method by name, as Unity's messages do: with the value when it takes one.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Method(mb.GetType(), name, value == null ? 0 : 1, value) ?? Method(mb.GetType(), name, value == null ? 1 : 0);
            if (m == null) return false;
            Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name, 0);
            return m == null ? null : Invoke(mb, m, null);
        }

        private static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>A component reaches an active object: Awake once, then OnEnable.</summary>
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb, true);
        }

        internal static void Enable(Behaviour b, bool on)
        {
            if (!(b is MonoBehaviour mb)) return;
            Call(mb, on ? "OnEnable" : "OnDisable");
            if (on && !mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
        }

        internal static void SetHierarchyActive(GameObject go, bool active, bool changed)
        {
            if (!changed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (active) Wake(mb);
                else
                {
                    if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active) SetHierarchyActive(child.gameObject, active, true);
        }

        // Coroutines

        internal static void Step(MonoBehaviour mb, Coroutine co)
        {
            while (!co.done)
            {
                if (co.wait != null && !co.wait()) return;
                co.wait = null;
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object current = top.Current;
                int frame = Time.frameCount;
                // every yield but a nested routine resumes in a later frame at the earliest
                if (current is WaitForSeconds ws) { float until = Time.time + ws.seconds; co.wait = () => Time.frameCount > frame && Time.time >= until; }
                else if (current is CustomYieldInstruction cy) co.wait = () => Time.frameCount > frame && !cy.keepWaiting;
                else if (current is AsyncOperation op) co.wait = () => Time.frameCount > frame && op.isDone;
                else if (current is Coroutine other) co.wait = () => Time.frameCount > frame && other.done;
                else if (current is IEnumerator nested) co.stack.Push(nested);
                else co.wait = () => Time.frameCount > frame;
            }
        }

        // Destruction

        internal static void Destroy(Object obj, bool immediate)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (immediate) DestroyNow(obj);
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) SetHierarchyActive(go, false, true);
                foreach (Transform t in Descendants(go.transform, true).ToArray())
                    foreach (Component c in t.gameObject.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                        c.destroyed = true;
                        pendingStart.Remove(c as MonoBehaviour);
                    }
                foreach (Transform t in Descendants(go.transform, true).ToArray()) t.gameObject.destroyed = true;
                if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                // Asked to destroy a Transform, this stub destroys the whole GameObject instead.
                // Unity refuses to destroy a Transform component: it logs an error and leaves the
                // object in place.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy && mb.awoken) Call(mb, "OnDisable");
                    if (mb.awoken) Call(mb, "OnDestroy");
                    pendingStart.Remove(mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // Placeholders and Instantiate

        /// <summary>An object that stands for prefab or scene content: it grows the children and components asked of it.</summary>
        internal static GameObject Placeholder(string name, Transform parent)
        {
            bool asset = parent != null && parent.gameObject.asset;
            var go = new GameObject(name, asset) { placeholder = true };
            if (parent != null)
            {
                go.layer = parent.gameObject.layer;
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        internal static GameObject Asset(string name)
        {
            return new GameObject(name, true) { placeholder = true };
        }

        internal static void MarkAsset(Transform t, bool asset)
        {
            foreach (Transform d in Descendants(t, true)) d.gameObject.asset = asset;
            if (asset) roots.Remove(t.gameObject);
        }

        private static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>Fills the still empty GameObject and Component fields of a game class with placeholder children.</summary>
        internal static void FillSerializedFields(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (f.DeclaringType.Assembly != GameAssembly || !Serialized(f) || f.GetValue(c) != null) continue;
                // a serialized list is never null in Unity: the prefab's (unknown) items stand for none
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                    continue;
                }
                Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (!(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) || type.IsAbstract) continue;
                // a link back to the screen that loads it (`signPanel.knightWarPanel = this`) is left empty in the prefab
                if (typeof(MonoBehaviour).IsAssignableFrom(type) && string.Equals(f.Name, type.Name, StringComparison.OrdinalIgnoreCase) && StoredByGameCode(f)) continue;
                // a field the class's own code assigns (found in Awake, loaded when first needed) is not prefab wiring
                if (AssignedByOwnCode(f)) continue;
                if (!f.FieldType.IsArray)
                {
                    f.SetValue(c, PlaceholderFor(f.Name, type, c.transform, c.GetType()));
                    continue;
                }
                int n = IndexedLength(f);
                Array array = Array.CreateInstance(type, n);
                for (int i = 0; i < n; i++) array.SetValue(PlaceholderFor(f.Name + i, type, c.transform, c.GetType()), i);
                f.SetValue(c, array);
            }
        }

        private static object PlaceholderFor(string name, Type type, Transform parent, Type owner)
        {
            // a reference back to a component above it (its panel) points there, as prefabs are built
            if (type != typeof(GameObject) && type != typeof(Transform))
                for (Transform t = parent; t != null; t = t.parentRef)
                {
                    Component above = t.gameObject.GetComponentStrict(type);
                    if (above != null) return above;
                }
            // two sibling panels that link to each other (a map and its chat strip) are wired to each other
            if (parent.parentRef != null && Fields(type).Any(l => l.FieldType == owner))
                foreach (Transform sibling in parent.parentRef.children)
                {
                    Component beside = sibling.gameObject.GetComponentStrict(type);
                    if (beside != null) return beside;
                }
            GameObject go = parent.Find(name) != null ? parent.Find(name).gameObject : Placeholder(name, parent);
            return type == typeof(GameObject) ? (object)go : go.GetComponent(type);
        }

        private static HashSet<int> storedFields;

        /// <summary>Whether the game's code assigns the field.</summary>
        private static bool StoredByGameCode(FieldInfo f)
        {
            if (storedFields == null)
            {
                storedFields = new HashSet<int>();
                foreach (Type t in GameAssembly.GetTypes())
                    foreach (MethodBase m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        byte[] il = m.GetMethodBody()?.GetILAsByteArray();
                        if (il == null) continue;
                        for (int i = 0; i + 4 < il.Length; i++)
                            if (il[i] == 0x7D) storedFields.Add(BitConverter.ToInt32(il, i + 1));
                    }
            }
            return storedFields.Contains(f.MetadataToken);
        }

        /// <summary>Whether the field's own class's code (its lambdas included) stores into it (stfld).</summary>
        private static bool AssignedByOwnCode(FieldInfo f)
        {
            foreach (MethodBase m in f.DeclaringType.GetNestedTypes(BindingFlags.NonPublic).Append(f.DeclaringType)
                .SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
            {
                byte[] il = m.GetMethodBody()?.GetILAsByteArray();
                if (il == null) continue;
                for (int i = 0; i + 4 < il.Length; i++)
                    if (il[i] == 0x7D && BitConverter.ToInt32(il, i + 1) == f.MetadataToken) return true;
            }
            return false;
        }

        /// <summary>How many elements of an array field its own class's code reads by constant index.</summary>
        private static int IndexedLength(FieldInfo f)
        {
            int n = 0;
            foreach (MethodBase m in f.DeclaringType.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Cast<MethodBase>().Concat(f.DeclaringType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                byte[] il = m.GetMethodBody()?.GetILAsByteArray();
                if (il == null) continue;
                for (int i = 0; i + 6 < il.Length; i++)
                {
                    if (il[i] != 0x7B || BitConverter.ToInt32(il, i + 1) != f.MetadataToken) continue;
                    byte op = il[i + 5];
                    int index = op >= 0x16 && op <= 0x1E ? op - 0x16 : op == 0x1F ? (sbyte)il[i + 6] : op == 0x20 && i + 9 < il.Length ? BitConverter.ToInt32(il, i + 6) : -1;
                    if (index >= 0 && index < 1000) n = Math.Max(n, index + 1);
                }
            }
            return n;
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject go) return CloneHierarchy(go, parent);
            if (original is Component c)
            {
                GameObject clone = CloneHierarchy(c.gameObject, parent);
                return clone.components[c.gameObject.components.IndexOf(c)];
            }
            var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CloneHierarchy(GameObject original, Transform parent, string name = null)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(original, map);
            clone.name = name ?? original.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            MarkAsset(clone.transform, false);
            if (parent != null) clone.transform.SetParent(parent, false);
            else roots.Add(clone);
            if (clone.activeInHierarchy) WakeTree(clone);
            return clone;
        }

        private static void WakeTree(GameObject go)
        {
            if (!go.active) return;
            // a component added while the tree wakes (by an Awake above) has woken already: once is enough
            foreach (Component c in go.components.ToArray()) if (!(c is MonoBehaviour mb && mb.awoken)) Wake(c);
            foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name, true)
            {
                placeholder = original.placeholder, active = original.active, layer = original.layer, tag = original.tag,
            };
            map[original] = clone;
            Transform from = original.transform, to = clone.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children)
            {
                if (child.destroyed) continue;
                GameObject childClone = CopyTree(child.gameObject, map);
                childClone.transform.parentRef = to;
                to.children.Add(childClone.transform);
            }
            return clone;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                // Of the fields declared in this stub's own assembly, only enabledFlag is copied,
                // so a cloned built-in component keeps its enabled state and otherwise starts from
                // its defaults. Unity's Instantiate copies all of a built-in component's
                // serialized settings. The transform's position, rotation and scale are copied
                // separately in CopyTree.
                if (f.DeclaringType.Assembly == typeof(Engine).Assembly ? f.Name != "enabledFlag" : !Serialized(f)) continue;
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator routine;
        internal Func<bool> wait;
        internal bool done;
        internal string methodName;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
            stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Step has no case of its own for this class, so a coroutine that yields it falls to the plain
    /// case and resumes in a later frame. In Unity the coroutine resumes at the end of the same
    /// frame, once that frame is rendered.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> done = () => true;
        public bool isDone { get { return done(); } }
        /// <summary>
        /// Progress is a fixed 0.9 until isDone and 1 after it. In Unity, progress rises from 0
        /// while the scene loads and only holds at 0.9 while activation is not allowed.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// The priority is stored but nothing in the stub reads it, so it orders no operation.
        /// Unity uses it to order pending asynchronous operations.
        /// </summary>
        public int priority { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    using System;

    public struct Scene
    {
        public string name { get; internal set; }
        /// <summary>
        /// Any Scene reports itself loaded in this stub, including one whose name was never loaded.
        /// Unity's isLoaded is false for a scene that is not loaded.
        /// </summary>
        public bool isLoaded { get { return true; } }
    }

    public static class SceneManager
    {
        internal static string activeScene = "";

        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            bool loaded = false;
            op.done = () => loaded;
            Engine.Later(Time.time, () => Activate(op, sceneName, () => loaded = true));
            return op;
        }
        public static Scene GetActiveScene() { return new Scene { name = activeScene }; }

        /// <summary>The scene loads at the end of the first frame in which its activation is allowed.</summary>
        private static void Activate(AsyncOperation op, string sceneName, Action loaded)
        {
            if (!op.allowSceneActivation) { Engine.Later(Time.time, () => Activate(op, sceneName, loaded)); return; }
            Engine.LoadScene(sceneName);
            // The flag that isDone reads turns true here, while the load has only been queued for
            // the end of the current frame. Unity reports an asynchronous scene load done only
            // once the scene has loaded and been activated.
            loaded();
        }
    }
}
