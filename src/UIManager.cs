/*
 * GetPanel finds the first panel of the type among this object's children, including inactive
 * ones, and caches it by type. A missing panel is cached and returned as null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager ins;
    public bool isRedShow;
    public int daSuanNum;
    private Dictionary<Type, BasePanel> m_Panels = new Dictionary<Type, BasePanel>();

    private void Awake()
    {
        ins = this;
    }

    public T GetPanel<T>() where T : BasePanel
    {
        if (!m_Panels.TryGetValue(typeof(T), out BasePanel panel))
        {
            panel = m_Panels[typeof(T)] = GetComponentInChildren<T>(true);
        }
        return (T)panel;
    }
}
