using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Rows of Resources/Data/&lt;T's name&gt;.json, loaded once; Find looks a row up by its ID field.
/// </summary>
public static class Table<T>
{
    static List<T> m_Values;
    static Dictionary<int, T> m_Rows;

    public static List<T> values
    {
        get
        {
            if (m_Values == null)
            {
                m_Values = JsonConvert.DeserializeObject<List<T>>(Resources.Load<TextAsset>("Data/" + typeof(T).Name).text);
            }
            return m_Values;
        }
    }

    public static T Find(int id)
    {
        if (m_Rows == null)
        {
            m_Rows = new Dictionary<int, T>();
            foreach (T row in values)
            {
                m_Rows[(int)typeof(T).GetField("ID").GetValue(row)] = row;
            }
        }
        return m_Rows.GetValueOrDefault(id);
    }
}
