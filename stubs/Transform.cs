// Stand-in for the engine's Transform/RectTransform: hierarchy and positions (world = parent's world + local, no rotation or scale composed).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        Vector3 ParentPosition => m_Parent is null ? Vector3.zero : m_Parent.position;
        public Vector3 position { get => ParentPosition + localPosition; set => localPosition = value - ParentPosition; }
        public Quaternion rotation { get => new Quaternion { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }
        public Transform parent { get => m_Parent; set => SetParent(value); }
        public int childCount => m_Children.Count;

        internal static List<Transform> Siblings(Transform p) => p is null ? EngineHost.s_Roots : p.m_Children;

        internal void Link(Transform p)
        {
            Siblings(m_Parent).Remove(this);
            m_Parent = p;
            Siblings(p).Add(this);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            Link(p);
            if (worldPositionStays) position = world;
            EngineHost.Refresh(gameObject);
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.m_Children.FirstOrDefault(c => c.name == part)) is null) return null;
            return t;
        }

        public Transform GetChild(int index) => m_Children[index];
        public void SetAsLastSibling() => Link(m_Parent);
        /// <summary>
        /// Angles simply add up. They are not wrapped to 0–360, as the engine reports them, or
        /// composed as rotations.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
        /// <summary>
        /// The step is added to localPosition directly. The engine's default Space.Self moves along
        /// the object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;
    }

    public class RectTransform : Transform { }
}
