/*
 * AddDelayTimer stores the due time as Time.time plus the delay. Each Update first collects every
 * due timer, then removes and calls each one, so callbacks can add timers without disturbing the
 * loop. A timer added with zero delay from a callback fires on the next frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One-shot delay timers on game time, advanced by this component's Update.
/// </summary>
public class TimerManager : MonoBehaviour
{
    static TimerManager Instance;
    List<(float time, Action<object[]> callback, object[] args)> m_Timers = new List<(float, Action<object[]>, object[])>();

    private void Awake()
    {
        Instance = this;
    }

    public static void AddDelayTimer(string name, float delay, Action<object[]> callback, object[] args)
    {
        Instance.m_Timers.Add((Time.time + delay, callback, args));
    }

    private void Update()
    {
        foreach (var timer in m_Timers.FindAll(t => t.time <= Time.time))
        {
            m_Timers.Remove(timer);
            timer.callback(timer.args);
        }
    }
}
