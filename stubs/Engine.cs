// Stand-in for the Unity engine's player loop and services (Time, Random, Input, Debug, Screen,
// Resources, coroutines, Invoke, scene loading). Engine is the host's handle: it holds the scene
// list that the example builds in code, loads scenes and runs the frames. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static Action[] s_Scenes;
        static int s_PendingScene = -1;
        internal static bool s_Loading;
        internal static AsyncOperation s_Async;
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Object> s_DestroyQueue = new List<Object>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        internal static readonly List<Func<bool>> s_Tweens = new List<Func<bool>>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour m_Owner;
            public string m_Method;
            public float m_At, m_Rate;
        }

        /// Starts afresh with the host's scene list (index = build index) and loads scene 0.
        public static void Start(Action[] scenes)
        {
            s_Scenes = scenes;
            Time.time = 0;
            Random.s_Random = new System.Random(1);
            Input.keys.Clear();
            Input.keysDown.Clear();
            Input.axes.Clear();
            Input.touches = new Touch[0];
            Input.mousePosition = Vector3.zero;
            LoadScene(0);
        }

        /// The old scene's objects go; the new one is built, then every active behaviour wakes.
        public static void LoadScene(int index)
        {
            foreach (GameObject root in s_Roots.ToList()) DestroyNow(root);
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Tweens.Clear();
            s_DestroyQueue.Clear();
            s_Async = null;
            s_PendingScene = -1;
            s_Loading = true;
            try { s_Scenes[index](); } finally { s_Loading = false; }
            foreach (MonoBehaviour mb in Behaviours()) Awake(mb);
        }

        /// Keeps a host-built object out of the scene as a prefab: nothing runs on it.
        public static GameObject MakePrefab(GameObject go)
        {
            s_Roots.Remove(go);
            go.m_Prefab = true;
            return go;
        }

        /// One frame; the host's input events are handled after Start and before Update, as the event system's are.
        public static void Frame(Action events = null)
        {
            Time.time += Time.deltaTime;
            foreach (Rigidbody body in Objects(false).SelectMany(go => go.GetComponents<Rigidbody>())) body.Step();
            Resume(0);
            MonoBehaviour[] behaviours = Behaviours();
            foreach (MonoBehaviour mb in behaviours.Where(b => !b.m_Started && Live(b)))
            {
                mb.m_Started = true;
                Call(mb, "Start");
            }
            events?.Invoke();
            foreach (Func<bool> tween in s_Tweens.ToList()) if (!tween()) s_Tweens.Remove(tween);
            // Only Update and LateUpdate are called each frame; FixedUpdate is never called,
            // unlike in Unity.
            Each(behaviours, "Update");
            foreach (Invocation invocation in s_Invokes.ToList().Where(i => Time.time >= i.m_At))
            {
                if (invocation.m_Rate < 0 || !invocation.m_Owner) s_Invokes.Remove(invocation);
                invocation.m_At += invocation.m_Rate;
                if (invocation.m_Owner) Call(invocation.m_Owner, invocation.m_Method);
            }
            Resume(1);
            Each(behaviours, "LateUpdate");
            if (s_Async != null && s_Async.progress < 0.9f)
            {
                s_Async.progress = Math.Min(0.9f, s_Async.progress + 0.05f);
            }
            else if (s_Async != null && s_Async.allowSceneActivation)
            {
                s_Async.progress = 1;
                s_PendingScene = s_Async.m_SceneIndex;
                s_Async = null;
            }
            Resume(2);
            foreach (Object obj in s_DestroyQueue.ToList()) DestroyNow(obj);
            s_DestroyQueue.Clear();
            if (s_PendingScene >= 0) LoadScene(s_PendingScene);
        }

        /// A path as GameObject.Find takes it: a name, or names joined by '/' ending the object's path.
        public static GameObject Find(string path, bool includeInactive) =>
            Objects(includeInactive).FirstOrDefault(go => ("/" + PathOf(go)).EndsWith("/" + path.TrimStart('/')));

        static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        internal static List<GameObject> Objects(bool includeInactive)
        {
            List<GameObject> all = new List<GameObject>();
            void Walk(Transform t)
            {
                if (!includeInactive && !t.gameObject.m_Active) return;
                all.Add(t.gameObject);
                foreach (Transform child in t.m_Children.ToList()) Walk(child);
            }
            foreach (GameObject root in s_Roots.ToList()) Walk(root.transform);
            return all;
        }

        static MonoBehaviour[] Behaviours() => Objects(false).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
        static bool Live(MonoBehaviour mb) => mb && mb.enabled && mb.gameObject.activeInHierarchy;

        static void Each(MonoBehaviour[] behaviours, string method)
        {
            foreach (MonoBehaviour mb in behaviours) if (mb.m_Started && Live(mb)) Call(mb, method);
        }

        /// Awake once, then OnEnable each time the behaviour becomes active.
        internal static void Awake(MonoBehaviour mb)
        {
            if (!mb.gameObject.activeInHierarchy) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled) Call(mb, "OnEnable");
        }

        /// The most derived declaration of a parameterless method, public or private.
        internal static MethodInfo Method(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            return s_Methods[(type, name)] = found;
        }

        /// An exception is logged and the frame goes on, as in Unity.
        internal static void Call(MonoBehaviour mb, string method)
        {
            try { Method(mb.GetType(), method)?.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine };
            if (Step(c)) s_Coroutines.Add(c);
            return c;
        }

        static bool Step(Coroutine c)
        {
            try
            {
                if (!c.m_Routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
            if (c.m_Routine.Current is WaitForSeconds wait) c.m_Until = Time.time + wait.m_Seconds;
            return true;
        }

        /// Phase 0 after physics (WaitForFixedUpdate), 1 after Update (null, WaitForSeconds), 2 at the end of the frame.
        static void Resume(int phase)
        {
            foreach (Coroutine c in s_Coroutines.ToList())
            {
                if (!c.m_Owner || !c.m_Owner.gameObject.activeInHierarchy)
                {
                    s_Coroutines.Remove(c);
                    continue;
                }
                object wait = c.m_Routine.Current;
                int waitPhase = wait is WaitForFixedUpdate ? 0 : wait is WaitForEndOfFrame ? 2 : 1;
                if (waitPhase == phase && Time.time >= c.m_Until && !Step(c)) s_Coroutines.Remove(c);
            }
        }

        /// Copies a hierarchy: components with their fields, references into the original pointing at the copy.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => !(p.Key is GameObject || p.Key is Transform)))
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            if (!s_Loading) foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>()) Awake(mb);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = original.tag;
            go.m_Active = original.m_Active;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            if (parent != null)
            {
                s_Roots.Remove(go);
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            foreach (Component c in original.m_Components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                go.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.m_Children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            object Remap(object v) => v is Object o && map.TryGetValue(o, out Object m) ? m : v;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v is Array array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i)), i);
                        f.SetValue(to, copy);
                    }
                    else if (v is IList list && f.FieldType.IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object e in list) copy.Add(Remap(e));
                        f.SetValue(to, copy);
                    }
                    else if (v is Object || v is string || f.FieldType.IsValueType)
                    {
                        f.SetValue(to, Remap(v));
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!(obj is GameObject go) || go.m_Destroyed) return;
            // The destroyed object is only detached and marked; OnDisable and OnDestroy are not
            // called, unlike in Unity.
            if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform); else s_Roots.Remove(go);
            void Mark(GameObject g)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components) c.m_Destroyed = true;
                foreach (Transform child in g.transform.m_Children) Mark(child.gameObject);
            }
            Mark(go);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame lasts exactly 0.02 seconds here, unlike Unity, where deltaTime varies with
        /// the real frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    /// Seeded, so that a run repeats; the int Range excludes its maximum.
    public static class Random
    {
        internal static System.Random s_Random = new System.Random(1);
        public static int Range(int min, int max) => s_Random.Next(min, max);
        /// <summary>
        /// The float maximum is never returned here, because NextDouble is below 1; Unity's float
        /// Range can return its maximum.
        /// </summary>
        public static float Range(float min, float max) => min + (float)s_Random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1920 by 1080, unlike Unity, which reports the actual display
        /// or window.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>
    /// Only these two keys exist here, unlike Unity's full KeyCode set.
    /// </summary>
    public enum KeyCode { Y, LeftShift }
    public enum TouchPhase { Began, Moved, Stationary }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public int tapCount;
    }

    /// Set by the host: the keys held and gone down this frame, the axes, the touches and the pointer.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity throws for an axis not set up in
        /// its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// No art ships: a sprite is a blank placeholder named after its path.
    public class Sprite : Object
    {
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // A sprite load always succeeds here, with a new sprite named after the path, whereas
            // Unity returns null when no such asset exists.
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal float m_Until;
    }

    /// Progress climbs a little each frame to 0.9 and waits there until allowSceneActivation.
    public class AsyncOperation : YieldInstruction
    {
        internal int m_SceneIndex;
        public float progress;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.s_Async = new AsyncOperation { m_SceneIndex = sceneBuildIndex };
    }
}
