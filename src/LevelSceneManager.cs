/*
 * Handles the level's scripted transitions. CreateArmyPrefab spawns soldiers on the caught
 * character, then after one second of game time removes it and opens the jail for that assassin
 * identity. StartStoryScene builds the ending text: the ending's title, then each recorded
 * milestone, then the king's event lines, one per line. Closing it ends the game.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 关卡场景：背景音乐、士兵抓捕、结局故事 </summary>
public class LevelSceneManager : MonoBehaviour {

    public static LevelSceneManager Instance;
    public AudioSource g_BackgroundMusic;
    [SerializeField] private GameObject m_ArmyPrefab;   // 士兵
    [SerializeField] private GameObject m_StoryObject;  // 结局故事
    [SerializeField] private Text m_StoryText;

    /// <summary>
    /// Indexed by StorySceneType's value, so the order must stay WC, Love, GreenDrink, RedDrink.
    /// </summary>
    private static readonly string[] m_EndingNames = { "结局：小丑篡位", "结局：归隐田园", "结局：不灭王朝", "结局：毒酒" };

    private void Awake() { Instance = this; }

    /// <summary> 士兵抓走刺客，然后进监狱 </summary>
    public void CreateArmyPrefab(GameObject _Target, PlayerController _Controller) {
        StartCoroutine(Army(_Target, _Controller));
    }
    private IEnumerator Army(GameObject _Target, PlayerController _Controller) {
        Instantiate(m_ArmyPrefab, _Target.transform.position, Quaternion.identity, GameManager.Instance.AssassinateRoot.transform);
        yield return new WaitForSeconds(1f);
        Destroy(_Target);
        JailScene.Instance.Show(_Controller);
    }

    public void StartStoryScene(StorySceneType _Type) {
        m_StoryText.text = string.Join("\n", new[] { m_EndingNames[(int)_Type] }
            .Concat(RecordManager.Instance.recordString.Values).Concat(RecordManager.Instance.kingEvent));
        m_StoryObject.SetActive(true);
    }

    public void OnStoryOverClick() {
        m_StoryObject.SetActive(false);
        GameManager.Instance.GameOver();
    }
}
