/*
 * Stand-in for the Unity player loop, scenes, coroutines, time and input. Host holds the few calls
 * that only a host makes here (register scenes, run a frame, keep a prefab, press keys, start over);
 * the rest is the engine's own surface, SceneManager, Coroutine, Time and Input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<int, SceneManagement.Scene> scenes = new Dictionary<int, SceneManagement.Scene>();
        internal static readonly Dictionary<int, Action> makers = new Dictionary<int, Action>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static SceneManagement.Scene active;
        internal static int? pending;
        static bool loading;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>The URLs that Application.OpenURL was asked to open, and whether Quit was asked.</summary>
        public static readonly List<string> Opened = new List<string>();
        public static bool Quitted;

        /// <summary>Registers a scene: its build index, name and the code that makes its objects.</summary>
        public static void Scene(int buildIndex, string name, Action make)
        {
            scenes[buildIndex] = new SceneManagement.Scene(name, buildIndex);
            makers[buildIndex] = make;
        }

        /// <summary>Keeps an object and its children as an asset outside every scene.</summary>
        public static GameObject Prefab(GameObject go)
        {
            SetInScene(go, false);
            return go;
        }

        public static void Press(KeyCode key) { down.Add(key); }
        public static void Release(KeyCode key) { up.Add(key); }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            if (pending.HasValue)
                LoadPending();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            List<Behaviour> todo;
            while ((todo = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (Behaviour b in todo)
                    if (!b.started && Runs(b))
                    {
                        b.started = true;
                        Run(b, "Start");
                    }
            // FixedUpdate runs exactly once per Host.Frame, before Update, whatever the frame's
            // length. Unity instead runs FixedUpdate zero or more times a frame at its fixed
            // timestep.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (Behaviour b in Behaviours())
                    if (b.started && Runs(b))
                        Run(b, message);

            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                    c.done = true;
                else if (!c.done && c.Ready(Time.deltaTime))
                    c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            down.Clear();
            up.Clear();
        }

        /// <summary>Starts over: no scenes, objects, prefs, keys or pause.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList())
                Destroy(go);
            objects.Clear();
            coroutines.Clear();
            scenes.Clear();
            makers.Clear();
            pending = null;
            active = default(SceneManagement.Scene);
            down.Clear();
            up.Clear();
            Opened.Clear();
            Quitted = false;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Time.time = Time.deltaTime = 0;
            Input.acceleration = Vector3.zero;
            AudioListener.volume = 1;
            AudioListener.pause = false;
        }

        static void LoadPending()
        {
            int index = pending.Value;
            pending = null;
            foreach (GameObject go in objects.Where(g => g.inScene && g.transform.parent == null).ToList())
                Destroy(go);
            coroutines.Clear();
            active = scenes[index];
            loading = true;
            try
            {
                makers[index]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.Where(g => g.inScene && g.transform.parent == null).ToList())
                Wake(go);
        }

        internal static List<GameObject> Live()
        {
            return objects.Where(go => go.inScene && !go.destroyed && go.activeInHierarchy).ToList();
        }

        static List<Behaviour> Behaviours()
        {
            return Live().SelectMany(go => go.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();
        }

        static bool Runs(Behaviour b)
        {
            return b && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }

        internal static void SetInScene(GameObject go, bool value)
        {
            go.inScene = value;
            foreach (Transform child in go.transform.children)
                SetInScene(child.gameObject, value);
        }

        /// <summary>Awake and OnEnable for what has just become active in the scene.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.inScene || go.destroyed || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToList())
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    Run(c, "Awake");
                }
                if (c is Behaviour b && b.enabled && !b.onEnableCalled && go.activeInHierarchy)
                {
                    b.onEnableCalled = true;
                    Run(b, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToList())
                Sleep(c);
            foreach (Transform child in go.transform.children.ToList())
                Sleep(child.gameObject);
        }

        internal static void Sleep(Component c)
        {
            if (c is Behaviour b && b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Run(b, "OnDisable");
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (!go)
                return;
            Sleep(go);
            foreach (Component c in go.components.ToList())
            {
                if (c.awoken)
                    Run(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToList())
                Destroy(child.gameObject);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            if (!source.activeSelf)
                copy.SetActive(false);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            // MemberwiseClone copies every field of a component, private and unserialized ones
            // included. Both copies then share any list, dictionary or other object a field refers
            // to. Unity's Instantiate copies only serialized fields.
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var c2 = (Component)clone.Invoke(c, null);
                c2.gameObject = copy;
                c2.awoken = false;
                if (c2 is Behaviour b)
                    b.started = b.onEnableCalled = false;
                copy.components.Add(c2);
                map[c] = c2;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Points the copies' fields at the copies of what they referenced inside the original.</summary>
        internal static void Remap(Dictionary<Object, Object> map)
        {
            // Only fields that directly hold an Object, or an array of them, are pointed at the
            // copies. References inside a List or a nested serializable class stay on the original
            // objects, whereas Unity's Instantiate remaps those too.
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList())
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(c, mapped);
                        else if (v is Array a)
                        {
                            var copy = (Array)a.Clone();
                            for (int i = 0; i < copy.Length; i++)
                                if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me))
                                    copy.SetValue(me, i);
                            f.SetValue(c, copy);
                        }
                    }
        }

        /// <summary>As Unity's serializer does: public arrays start empty and serializable classes made.</summary>
        internal static void InitFields(object o)
        {
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.GetValue(o) != null || f.IsInitOnly)
                    continue;
                if (t.IsArray)
                    f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if ((t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t)
                         && t.GetConstructor(Type.EmptyTypes) != null && !(t.Namespace ?? "").StartsWith("System"))
                    f.SetValue(o, Activator.CreateInstance(t));
            }
        }

        /// <summary>Calls a message by name, private ones too, with or without its one argument.</summary>
        internal static void Call(object target, string name, object arg = null)
        {
            string key = target.GetType().FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null)
                return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>A message from the player loop: an exception is logged and the loop goes on.</summary>
        static void Run(object target, string name)
        {
            try
            {
                Call(target, name);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object current;
        float left;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready(float deltaTime)
        {
            if (current is WaitForSeconds)
                return (left -= deltaTime) <= 0;
            if (current is WWW www)
                return www.isDone;
            if (current is Coroutine c)
                return c.done;
            return true;
        }

        internal void Step()
        {
            try
            {
                if (done || !routine.MoveNext())
                    done = true;
                else if ((current = routine.Current) is WaitForSeconds w)
                    left = w.seconds;
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        /// <summary>Set by the host, as the device's sensor would.</summary>
        public static Vector3 acceleration { get; set; }
        public static bool GetKeyDown(KeyCode key) { return Host.down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Host.up.Contains(key); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is made at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Host.scenes.ContainsKey(sceneBuildIndex))
                Host.pending = sceneBuildIndex;
            else
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
        }

        public static void LoadScene(string sceneName)
        {
            // Matches by name only, while Unity's LoadScene(string) also accepts a scene path.
            Scene scene = Host.scenes.Values.FirstOrDefault(s => s.name == sceneName);
            if (scene.name == null)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
            else
                LoadScene(scene.buildIndex);
        }

        public static Scene GetActiveScene() { return Host.active; }
    }

    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }
}
