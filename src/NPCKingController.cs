/*
 * Drives the NPC king: it walks right at g_ControllerMoveSpeed whenever the global move flag is
 * set and becomes the camera target in Start. Every 2–8 s it plays a random animation, but only
 * when KillerController is within range and the attack slider is below 85. The LeftLook animation
 * event stops all movement and marks discovery for 1.5–4 s, then AFUNC_LeftLookOver clears it
 * unless the jail scene is active. Death hands off to DeathController, unlocks achievements, turns
 * off the guide and destroys the king.
 */
using UnityEngine;

public class NPCKingController : MonoBehaviour {

    // 静态
    public static NPCKingController Instance;

    // 私有
    [SerializeField] private Animator m_Animator;
    [SerializeField] private DeathController m_DeathController;
    /// <summary>
    /// While true, the LeftLook event does not stop movement or mark discovery.
    /// </summary>
    public bool g_IsFinishKilled;
    private void Start() {
        Instance = this;


        // The first animation roll happens after 2–6 s, and each later roll after 2–8 s.
        Invoke("RandomKingAnims", UnityEngine.Random.Range(2f, 6f));
        CameraMove.Instance.m_CameraTarget = gameObject;
    }
    //！！！国王动作
    private void RandomKingAnims() {
        // Reschedules before the checks, so the rolls continue even when nothing is played.
        CancelInvoke("RandomKingAnims");
        Invoke("RandomKingAnims", UnityEngine.Random.Range(2f, 8f));
        if (Vector3.Distance(KillerController.Instance.transform.position, transform.position) >= LevelManager.Instance.g_ControllerDistanceLimit) {
            return;
        }
        // Keeps the king from starting a new animation once the shared attack slider reaches 85.
        if (LevelManager.Instance.m_AttackSlider.value >= 85f) {
            return;
        }
        m_Animator.Play("Walk");
        // The integer Range excludes 14, so the result is 0–13. The odds are Walk 3/14, UpLook
        // 2/14, Cough 2/14, FastLeftLook 3/14 and LeftLook 4/14. In guide mode the result is 0–6,
        // which gives Walk 3/7, UpLook 2/7 and Cough 2/7, with no left looks.
        int random = UnityEngine.Random.Range(0, 14);
        if (LevelManager.Instance.guide)
        {
            random = UnityEngine.Random.Range(0, 7);

        }
        switch (random) {
            case 0:
            case 1:
            case 2:
                m_Animator.Play("Walk");
                break;
            case 3:
            case 4:
                m_Animator.Play("UpLook");//向上看
                break;
            case 5:
            case 6:
                m_Animator.Play("Cough");//咳嗽
                break;
            case 7:
            case 8:
            case 9:
                m_Animator.Play("FastLeftLook");//向左看（快-正在看）
                break;
            case 10:
            case 11:
            case 12:
            case 13:
                m_Animator.Play("LeftLook");//向左看（慢-正在看）
                break;
        }
    }

    public void OnInGuide()
    {
        // Plays FastLeftLook at ten times speed, and a timer restores speed 1 after 0.1 s.
        m_Animator.speed = 10;
        m_Animator.Play("FastLeftLook");
        TimerManager.AddDelayTimer("RecoverAnimationSpeed", 0.1f,(args) => m_Animator.speed = 1,new object[0]);
    }

    private void Update() {
        if (!LevelManager.Instance.g_AllowControllerMove)
        {
            return;
        }
        //移动
        transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeed * Time.deltaTime);
    }

    /// <summary> 咳嗽 </summary>
    public void Cough() {
        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[0], 1f);
    }

  
    
    
    
    
    /// <summary> 死亡 </summary>
    public void Death(PlayerController _Killer) {
        m_DeathController.Death(_Killer, false);
        if(GameManager.playerData!=null)
        {
            //等级
            if(GameManager.playerData.reputation>=1500 && PlayerPrefs.GetInt("Achievement" + 1001,0)==0)
            {
                PlayerPrefs.SetInt("Achievement" + 1001, 1);
                GameManager.Instance.AchieveUnlocShow(1001);
                AdManager.Event("achievement",1001.ToString(),string.Empty);
            }
            if (GameManager.playerData.level >= 4  && PlayerPrefs.GetInt("Achievement" + 1002, 0) == 0)
            {
                PlayerPrefs.SetInt("Achievement" + 1002, 1);
                GameManager.Instance.AchieveUnlocShow(1002);
                AdManager.Event("achievement", 1002.ToString(), string.Empty);
            }
            if (GameManager.playerData.Official >=3 && PlayerPrefs.GetInt("Achievement" + 1003, 0) == 0)
            {
                PlayerPrefs.SetInt("Achievement" + 1003, 1);
                GameManager.Instance.AchieveUnlocShow(1003);
                AdManager.Event("achievement", 1003.ToString(), string.Empty);
            }
            if (GameManager.playerData.totleMoney >= 100000000 && PlayerPrefs.GetInt("Achievement" + 1004, 0) == 0)
            {
                PlayerPrefs.SetInt("Achievement" + 1004, 1);
                GameManager.Instance.AchieveUnlocShow(1004);
                AdManager.Event("achievement", 1004.ToString(), string.Empty);
            }
        }
        // JailScene.MoveCamera reads this value of 1 and shows StartTipPanel on its return pan.
        PlayerPrefs.SetInt("GuideState", 1); //"GuideState"引导步骤
        // beKillCount counts king deaths. Achievement 1009 unlocks at the first death and 1010 at
        // the third.
        int killcount = PlayerPrefs.GetInt("beKillCount", 0);
        killcount++;
        if (killcount >= 1 && PlayerPrefs.GetInt("Achievement" + 1009, 0) == 0)
        {
            PlayerPrefs.SetInt("Achievement" + 1009, 1);
            GameManager.Instance.AchieveUnlocShow(1009);
            AdManager.Event("achievement", 1009.ToString(), string.Empty);

        }
        if (killcount >= 3 && PlayerPrefs.GetInt("Achievement" + 1010, 0) == 0)
        {
            PlayerPrefs.SetInt("Achievement" + 1010, 1);
            GameManager.Instance.AchieveUnlocShow(1010);
            AdManager.Event("achievement", 1010.ToString(), string.Empty);

        }
        PlayerPrefs.SetInt("beKillCount", killcount);
        Debug.Log("完成刺杀次数"+ killcount);

        // The guide flag and its object are cleared before the king destroys itself.
        LevelManager.Instance.guide = false;	//玩完第一关了，国王死亡后引导机制关闭；
        LevelManager.Instance.guideGo.SetActive(false);
        Destroy(gameObject);
    }
    #region 动画事件

    private void AFUNC_LeftLookOver() { // 避免向左看与监狱场景冲突
        // While the jail scene is active, the look ends without restoring movement or clearing
        // discovery.
        if (LevelManager.Instance.g_CurrentGameScene == GameScene.Jail) {
            return;
        }
        m_Animator.Play("Walk");
        // Movement is restored only if CameraMove is enabled, which is false during JailScene's
        // camera pans.
        if (CameraMove.Instance.enabled) {
            LevelManager.Instance.g_AllowControllerMove = true;
        }
        LevelManager.Instance.g_CurrentIsDiscover = false;
    }
    public void AFUNC_LeftLook() {
        if (g_IsFinishKilled) {
            return;
        }
        LevelManager.Instance.g_AllowControllerMove = false;
        LevelManager.Instance.g_CurrentIsDiscover = true;
        // The look lasts 1.5–4 s. This timer is not cancelled, so it still fires during the jail
        // scene and returns early there.
        Invoke("AFUNC_LeftLookOver", UnityEngine.Random.Range(1.5f, 4f)); //随机左看时常
    }

    /// <summary> 离开监狱场景 </summary>
    public void OnJailSceneHide() {
        // JailScene calls this after re-enabling CameraMove and setting the scene to Lobby, so
        // both checks pass and movement resumes.
        AFUNC_LeftLookOver();
    }


    #endregion
}
