using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short message on screen: its Text child shows for two seconds (unscaled time, so also while paused).
/// </summary>
public class GameTip : MonoBehaviour
{
    static GameTip Instance;
    private Text m_Text;
    private float m_LeftTime;

    private void Awake()
    {
        Instance = this;
        m_Text = GetComponentInChildren<Text>(true);
    }

    public static void ShowTip(string str)
    {
        Instance.m_Text.text = str;
        Instance.m_Text.gameObject.SetActive(true);
        Instance.m_LeftTime = 2f;
    }

    private void Update()
    {
        m_LeftTime -= Time.unscaledDeltaTime;
        if (m_LeftTime <= 0)
        {
            m_Text.gameObject.SetActive(false);
        }
    }
}
