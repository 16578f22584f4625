// Stand-in for the engine's built-in components and assets: Camera, audio, sprites, CanvasGroup, Canvas, TextAsset, Animator, UnityEvent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first enabled camera regardless of tag, while Unity returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => EngineHost.All<Camera>(false).FirstOrDefault(c => c.enabled);
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only flips isPlaying, and nothing plays. Unlike in Unity, isPlaying stays true after a
        /// non-looping clip would end.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Empty body: it plays nothing, where Unity plays the clip once at the given volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    // States and their events come from EngineHost.AddState; each runs once from Play, neither looping nor chaining.
    public class Animator : Behaviour
    {
        [Serializable] internal class State { public string name; public float length; public List<Event> events; }
        [Serializable] internal class Event { public float time; public string method; }

        public float speed = 1;
        [SerializeField] internal List<State> m_States = new List<State>();
        State m_Current;
        float m_Clock;
        int m_Next;

        public void Play(string stateName)
        {
            m_Current = m_States.FirstOrDefault(s => s.name == stateName);
            m_Clock = 0;
            m_Next = 0;
        }

        internal void Tick(float dt)
        {
            var s = m_Current;
            if (s == null) return;
            m_Clock += dt * speed;
            while (m_Current == s && m_Next < s.events.Count && s.events[m_Next].time <= m_Clock)
                gameObject.SendMessage(s.events[m_Next++].method);
            if (m_Current == s && m_Clock >= s.length) m_Current = null;
        }
    }

    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public string method;
    }

    // Persistent calls (EngineHost.Bind) run first, then the runtime listeners.
    [Serializable]
    public class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_Calls = new List<PersistentCall>();
        internal List<Delegate> m_Listeners = new List<Delegate>();

        public void RemoveAllListeners() => m_Listeners.Clear();

        internal Delegate[] Call(object arg)
        {
            foreach (var c in m_Calls.ToArray()) EngineHost.Send(c.target, c.method, arg);
            return m_Listeners.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(Action call) => m_Listeners.Add(call);
        public void RemoveListener(Action call) => m_Listeners.Remove(call);
        public void Invoke() { foreach (Action a in Call(null)) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(Action<T0> call) => m_Listeners.Add(call);
        public void RemoveListener(Action<T0> call) => m_Listeners.Remove(call);
        public void Invoke(T0 arg0) { foreach (Action<T0> a in Call(arg0)) a(arg0); }
    }
}
