// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        public virtual string name { get; set; }

        internal static bool Dead(Object o) => o is null || o.m_Destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) && Dead(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => EngineHost.s_Destroy.Add((obj, Time.time + t));

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, position, rotation);

        static T Clone<T>(T original, Transform parent, Vector3? pos, Quaternion rot) where T : Object
        {
            // Only a GameObject or Component can be cloned here; any other Object fails on the
            // null gameObject, while the engine's Instantiate copies any Object.
            var src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(src, map);
            foreach (var p in map) if (p.Key is Component) CopyFields(p.Key, p.Value, map);
            root.name = src.name + "(Clone)";
            var t = root.transform;
            if (parent == null) t.localPosition = src.transform.position;
            t.Link(parent);
            if (pos != null) { t.position = pos.Value; t.rotation = rot; }
            EngineHost.Refresh(root);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            var n = new GameObject(g.name) { m_Active = g.m_Active };
            map[g] = n;
            map[g.transform] = n.transform;
            foreach (var c in g.m_Components.Skip(1)) map[c] = n.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var ch in g.transform.m_Children) CopyTree(ch.gameObject, map).transform.Link(n.transform);
            return n;
        }

        // Serialized fields: public or [SerializeField], not readonly, not [NonSerialized].
        static void CopyFields(object a, object b, Dictionary<Object, Object> map)
        {
            // Every generic IList is copied like a List, and Serializable types from System
            // namespaces are skipped, which does not match the engine's serializer rules exactly.
            for (var t = a.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField))) && Copy(f.GetValue(a), map, out var v))
                        f.SetValue(b, v);
        }

        static bool Copy(object v, Dictionary<Object, Object> map, out object r)
        {
            r = v;
            switch (v)
            {
                case null: case string: return true;
                case Object o: r = map.TryGetValue(o, out var c) ? c : o; return true;
                case Delegate: return false;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) if (Copy(a.GetValue(i), map, out var e)) na.SetValue(e, i);
                    r = na; return true;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(Copy(x, map, out var e2) ? e2 : null);
                    r = nl; return true;
            }
            var t = v.GetType();
            if (t.IsValueType) return true;
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            r = Activator.CreateInstance(t, true);
            CopyFields(v, r, map);
            return true;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new RectTransform());
            EngineHost.s_Roots.Add(transform);
        }

        internal T Attach<T>(T c) where T : Component { c.gameObject = this; m_Components.Add(c); return c; }

        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            EngineHost.Refresh(this);
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, l, includeInactive);
            return l.ToArray();
        }

        internal static void Collect<T>(GameObject g, List<T> l, bool all)
        {
            if (!all && !g.activeInHierarchy) return;
            l.AddRange(g.m_Components.OfType<T>());
            foreach (var t in g.transform.m_Children) Collect(t.gameObject, l, all);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (var r in type.GetCustomAttributes<RequireComponent>(true))
                if (!m_Components.Any(r.m_Type0.IsInstanceOfType)) AddComponent(r.m_Type0);
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour m) EngineHost.Sync(m);
            return c;
        }

        /// <summary>
        /// The name is matched whole against single objects; the engine also accepts a
        /// "parent/child" path here.
        /// </summary>
        public static GameObject Find(string name) => EngineHost.All<Transform>(false).FirstOrDefault(t => t.name == name)?.gameObject;

        /// <summary>
        /// A method no component has is ignored silently. The engine's default RequireReceiver
        /// option logs an error instead.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var c in m_Components.ToArray()) if (c is MonoBehaviour) EngineHost.Send(c, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour m) EngineHost.Sync(m); }
        }
        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Live, m_Started;

        public void Invoke(string methodName, float time) => EngineHost.s_Timers.Add((this, methodName, Time.time + time));
        public void CancelInvoke(string methodName) => EngineHost.s_Timers.RemoveAll(t => ReferenceEquals(t.m, this) && t.n == methodName);

        /// <summary>
        /// It also starts on an inactive object, where the engine refuses to start it and logs an
        /// error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { m = this, e = routine };
            EngineHost.Step(c);
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m;
        internal IEnumerator e;
        internal float until;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) => m_Seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Only the one-type constructor exists; the engine's attribute also takes two or three
        /// types.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }
}
