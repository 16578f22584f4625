// Stand-in for the engine's player loop: the one non-engine class, which a host program uses to build the scene, run frames and feed input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<Transform> s_Roots = new List<Transform>();
        internal static List<(MonoBehaviour m, string n, float at)> s_Timers = new List<(MonoBehaviour, string, float)>();
        internal static List<Coroutine> s_Routines = new List<Coroutine>();
        internal static List<(Object o, float at)> s_Destroy = new List<(Object, float)>();
        internal static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_Pressed = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static int s_Frame;
        static Action s_BuildScene;
        internal static bool s_LoadScene;

        public static IEnumerable<GameObject> Roots => s_Roots.Select(t => t.gameObject).ToArray();
        public static bool QuitRequested;

        public static void SetFolders(string persistentDataPath, string resourcesPath)
        {
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            Resources.s_Folder = resourcesPath;
            Resources.s_Loaded.Clear();
            PlayerPrefs.Load();
        }

        public static void RunFrames(int count, float frameSeconds)
        {
            for (int i = 0; i < count; i++)
            {
                s_Frame++;
                Time.unscaledDeltaTime = frameSeconds;
                Time.deltaTime = frameSeconds * Time.timeScale;
                Time.time += Time.deltaTime;
                s_Keys = s_Pressed;
                s_Pressed = new HashSet<KeyCode>();
                foreach (var m in All<MonoBehaviour>())
                    if (m.m_Live && !m.m_Started) { m.m_Started = true; Send(m, "Start"); }
                foreach (var t in s_Timers.ToArray())
                    if (t.at <= Time.time && s_Timers.Remove(t)) Send(t.m, t.n);
                // Waiting coroutines resume before Update, and one started this frame waits for a
                // later frame; the engine resumes a yield-null coroutine after Update and before
                // LateUpdate.
                foreach (var c in s_Routines.ToArray())
                    if (c.frame < s_Frame && c.until <= Time.time && s_Routines.Contains(c)) Step(c);
                foreach (var n in new[] { "Update", "LateUpdate" })
                    foreach (var m in All<MonoBehaviour>())
                        if (m.m_Live && m.m_Started) Send(m, n);
                // Tweens advance after LateUpdate, whereas DOTween's default Normal update runs
                // alongside Update.
                DG.Tweening.DOTween.Tick();
                foreach (var a in All<Animator>(false)) if (a.enabled) a.Tick(Time.deltaTime);
                foreach (var d in s_Destroy.ToArray())
                    if (d.at <= Time.time && s_Destroy.Remove(d)) Kill(d.o);
                s_Keys.Clear();
                if (s_LoadScene) { s_LoadScene = false; Unload(); s_BuildScene(); }
            }
        }

        // Builds the scene now, and again each time a script loads it.
        public static void BuildScene(Action build) => (s_BuildScene = build)();

        public static void PressKey(KeyCode key) => s_Pressed.Add(key);
        /// <summary>
        /// The event goes only to handlers on this object, with no raycast. The engine's event
        /// system would pass it up to the nearest parent with a handler when this object has none.
        /// </summary>
        public static void Click(GameObject go) => Fire<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData()));
        public static void PointerDown(GameObject go) => Fire<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData()));
        public static void PointerUp(GameObject go) => Fire<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData()));

        static void Fire<T>(GameObject go, Action<T> a)
        {
            foreach (var h in go.GetComponents<T>())
                if (!(h is Behaviour b) || b.isActiveAndEnabled) Safe(() => a(h));
        }

        public static void Reset()
        {
            Unload();
            s_Pressed.Clear();
            s_LoadScene = false;
            Time.timeScale = 1;
            QuitRequested = false;
        }

        static void Unload()
        {
            foreach (var t in s_Roots) Mark(t.gameObject);
            s_Roots.Clear();
            s_Timers.Clear();
            s_Routines.Clear();
            s_Destroy.Clear();
            DG.Tweening.DOTween.s_Tweens.Clear();
        }

        static void Mark(GameObject g)
        {
            g.m_Destroyed = true;
            foreach (var c in g.m_Components) c.m_Destroyed = true;
            foreach (var t in g.transform.m_Children) Mark(t.gameObject);
        }

        public static void AddState(Animator animator, string state, float length, params (float time, string method)[] events)
        {
            animator.m_States.Add(new Animator.State
            {
                name = state, length = length,
                events = events.OrderBy(e => e.time).Select(e => new Animator.Event { time = e.time, method = e.method }).ToList()
            });
        }

        public static void Bind(UnityEventBase unityEvent, Object target, string method) =>
            unityEvent.m_Calls.Add(new PersistentCall { target = target, method = method });

        // Every component of type T in the scene, in hierarchy order (only active objects unless all).
        internal static List<T> All<T>(bool all = true)
        {
            var l = new List<T>();
            foreach (var t in s_Roots.ToArray()) GameObject.Collect(t.gameObject, l, all);
            return l;
        }

        // Awake, OnEnable and OnDisable as the object's active state and the component's enabled flag require.
        internal static void Refresh(GameObject g)
        {
            foreach (var c in g.m_Components.ToArray()) if (c is MonoBehaviour m) Sync(m);
            foreach (var t in g.transform.m_Children.ToArray()) Refresh(t.gameObject);
        }

        internal static void Sync(MonoBehaviour m)
        {
            if (m.m_Destroyed) return;
            bool act = m.gameObject.activeInHierarchy;
            if (!act) s_Routines.RemoveAll(r => ReferenceEquals(r.m, m));
            if (act && !m.m_Awoken) { m.m_Awoken = true; Send(m, "Awake"); }
            bool live = act && !m.m_Destroyed && m.enabled && m.gameObject.activeInHierarchy;
            if (live == m.m_Live) return;
            m.m_Live = live;
            Send(m, live ? "OnEnable" : "OnDisable");
        }

        internal static void Step(Coroutine c)
        {
            bool more = false;
            Safe(() => more = c.e.MoveNext());
            if (!more) { s_Routines.Remove(c); return; }
            c.frame = s_Frame;
            // Only WaitForSeconds delays. Any other yielded value, including a nested coroutine or
            // IEnumerator, waits just one frame, where the engine would wait for the nested
            // routine to end.
            c.until = c.e.Current is WaitForSeconds w ? Time.time + w.m_Seconds : 0;
            if (!s_Routines.Contains(c)) s_Routines.Add(c);
        }

        static void Kill(Object o)
        {
            if (Object.Dead(o)) return;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.m_Children.ToArray()) Kill(t.gameObject);
                foreach (var c in g.m_Components.ToArray()) Kill(c);
                Transform.Siblings(g.transform.m_Parent).Remove(g.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour m)
                {
                    if (m.m_Live) { m.m_Live = false; Send(m, "OnDisable"); }
                    if (m.m_Awoken) Send(m, "OnDestroy");
                    s_Routines.RemoveAll(r => ReferenceEquals(r.m, m));
                    s_Timers.RemoveAll(t => ReferenceEquals(t.m, m));
                }
                c.gameObject.m_Components.Remove(c);
            }
            o.m_Destroyed = true;
        }

        // Calls target's method by name (public or private, no parameter or one taking arg), as messages and Invoke do.
        internal static void Send(object target, string name, object arg = null)
        {
            var type = target.GetType();
            if (!s_Methods.TryGetValue((type, name), out var mi))
            {
                for (var t = type; mi == null && t != null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length < 2).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                s_Methods[(type, name)] = mi;
            }
            if (mi != null) Safe(() => mi.Invoke(target, mi.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        // As the engine does, an exception in a script is reported (to standard error) and the frame goes on.
        internal static bool Safe(Action a)
        {
            try { a(); return true; }
            catch (Exception e) { Console.Error.WriteLine(e is TargetInvocationException t ? t.InnerException : e); return false; }
        }
    }
}
