/*
 * Scene-wide hub. Awake publishes the instance, and Start opens the main game panel, adding the
 * new-player guide while the saved "KingGuide" value is 0 or unsaved. It passes achievement
 * pop-ups to its two display components and swaps the main panel for the assassination level by
 * activating AssassinateRoot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public static PlayerData playerData;
    public static TalentSystemData talentData;
    public GameObject AssassinateRoot;
    public GameObject ani;
    public float YiGameTimer;
    public AchieveShow achieveShow;
    public AchieveUnlocK achieveUnlock;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        UIManager.ins.GetPanel<MainGamePanel>().OnEnter();
        //新手引导
        if (PlayerPrefs.GetInt("KingGuide", 0) == 0)
        {
            UIManager.ins.GetPanel<NewGuideTipsPanel>().OnEnter();
        }
    }

    public void AchievementShow(string str)
    {
        achieveShow.AchieveDoShow(str);
    }

    public void AchieveUnlocShow(int id)
    {
        achieveUnlock.AchieveDoShow(id);
    }

    /// <summary>
    /// The bool is taken for the callers and not used. The level starts when AssassinateRoot
    /// becomes active.
    /// </summary>
    public void StartAssassinate(bool unused = false)
    {
        UIManager.ins.GetPanel<MainGamePanel>().OnExit();
        AssassinateRoot.SetActive(true);
    }

    public void GameOver()
    {
        // The data is deleted before scene 0 reloads, so the reloaded scene starts after the
        // deletion.
        MainGamePanel.DeleteData();
        SceneManager.LoadScene(0);
    }
}
