/*
 * Runs an NPC assassin that walks right after KingController and tries to strike. While attack
 * mode is on and the king is within range, Update fills a 0–100 slider, turns the hand and swaps
 * the head sprite by band. When the slider reaches 100, Shot runs once and plays Kill. Animation
 * events then flash the background and, after 1 s, run the outcome for this character: a new king
 * and killer, the love scene, the clown's crowning or a drink. When the king discovers the
 * assassin, it is either jailed or held still, and OnKingDiscoverFunctionOver lets it resume. A
 * nonzero m_SyncMHandAngle holds the hand at that angle and stops the rest of Update.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NPCKillerController : MonoBehaviour {

    public static NPCKillerController Instance;

    /// <summary>
    /// Chooses the branches in Shot, OnKingDiscoverFunction and AFUNC_KilledChangeSkin, and is
    /// passed on to Death and CreateArmyPrefab.
    /// </summary>
    public PlayerController m_PlayerController;

    [HideInInspector]
    public float m_DefaultMHandAngle;//默认待机局部欧拉角
    public Transform m_MHandTransform;
    [SerializeField] private Animator m_Animator;

    [SerializeField] private SpriteRenderer m_HeadSpriteRenderer;//头部精灵渲染器
    [SerializeField] private Sprite[] m_HeadLevelSprites;//头部不同难度的精灵图

    /// <summary>
    /// Set once, when the slider reaches 100. Both discovery handlers ignore calls after that.
    /// </summary>
    private bool m_IsAttacked;//刺客此轮是否已攻击
    /// <summary>
    /// A per-instance gate, checked in addition to LevelManager's global g_AllowControllerMove.
    /// </summary>
    public bool m_AllowControllerMove= true;
    private bool m_AttackOperation;//刺客攻击操作
    /// <summary>
    /// Rises by m_AttackSliderMoveSpeed per second. At a speed of 20, it goes from 0 to 100 in 5 s.
    /// </summary>
    private float m_AttackSliderValue;//指针攻击滑杆值
    
    /// <summary>
    /// Zero means the hand is not held. An angle of exactly 0 therefore cannot be held through this
    /// field.
    /// </summary>
    private float m_SyncMHandAngle;//同步左右手的局部欧拉角
    /// <summary>
    /// Nothing in this class sets it back to false, so capture ends Stay and both discovery
    /// handlers for this instance.
    /// </summary>
    private bool m_IsJailed; // 是否被囚禁

    // 被发现时逃脱的几率限值
    [SerializeField]
    [Range(0, 10)]
    private float m_SafeDiscoverLimit = 6;
    [SerializeField] private GameObject m_StayGameObject;
    /// <summary>
    /// Multiplies the hand turn applied once per frame. The sign sets the direction of turn.
    /// </summary>
    [SerializeField] private float m_AttackHandRotateOffset;//攻击时手部旋转（负为顺，正为逆）

    private void Awake() {
        Instance = this;
    }

    private void Start() {
        m_DefaultMHandAngle = m_MHandTransform.eulerAngles.z;
        // Attack mode starts on, so the slider fills whenever the king is in range.
        m_AttackOperation = true;
        // Acts only when the stored value is -1. The unset default of 0 does nothing, and writing
        // 1 keeps the block from running again.
        if (PlayerPrefs.GetInt("Achievement" + 1005,0)==-1)
        {
            PlayerPrefs.SetInt("Achievement" + 1005, 1);
            GameManager.Instance.AchieveUnlocShow(1005);
            Debug.Log("另辟蹊径");
            AdManager.Event("achievement",1005.ToString(),string.Empty);
        }
        Debug.Log("当国王");


    }

    private void Update() {
        // 根据同步值 在主控得到发现时
        if (m_SyncMHandAngle!=0)
        {
            var angle = m_MHandTransform.eulerAngles;
            angle.z = m_SyncMHandAngle;
            m_MHandTransform.eulerAngles = angle;
            return;
        }
        // Reads KingController.Instance before the null check further down, so a king must exist
        // when attack mode is on.
        if (m_AttackOperation && Vector3.Distance(KingController.Instance.transform.position, transform.position) < LevelManager.Instance.g_ControllerDistanceLimit) {
            m_AttackSliderValue += LevelManager.Instance.m_AttackSliderMoveSpeed * Time.deltaTime;
            m_MHandTransform.Rotate(Vector3.forward * LevelManager.Instance.m_KillerAttackHandMoveSpeed * m_AttackHandRotateOffset);
        }

        // Only the first sprite is null-checked, so the array needs three entries. The bands are
        // 0–34.9 for sprite 0, 35–69.9 for sprite 1 and 70–100 for sprite 2. A value above 100
        // leaves the current sprite in place.
        if (m_HeadLevelSprites[0] != null) {
            if (m_AttackSliderValue >= 0f && m_AttackSliderValue < 35f) {
                m_HeadSpriteRenderer.sprite = m_HeadLevelSprites[0];
            } else if (m_AttackSliderValue >= 35f && m_AttackSliderValue < 70f) {
                m_HeadSpriteRenderer.sprite = m_HeadLevelSprites[1];
            } else if (m_AttackSliderValue >= 70f && m_AttackSliderValue <= 100f) {
                m_HeadSpriteRenderer.sprite = m_HeadLevelSprites[2];
            }
        }
        
        //滑杆完全增满且无保护状态，刺客攻击成功
        if (m_AttackSliderValue >= 100f)
        {
            if (m_IsAttacked)
            {
                return;
            }

            if (!m_IsAttacked)
            {

                m_IsAttacked = true;

                Shot();
                return;
            }
            
           
        }
        
        if (LevelManager.Instance.g_AllowControllerMove) {
            if (!m_AllowControllerMove) {
                return;
            }
            if (!KingController.Instance) {
                return;
            }

            // Moves at the fast speed at or beyond the distance limit and at the normal speed
            // inside it, so the assassin closes in and then keeps pace.
            if (Vector3.Distance(transform.position, KingController.Instance.transform.position) >= LevelManager.Instance.g_ControllerDistanceLimit) {
                transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeedFast * Time.deltaTime);
            } else {
                transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeed * Time.deltaTime);
            }

        }

    }

    #region 刺客攻击操作方式-滑杆

    /// <summary>
    /// Reschedules itself for 2–6 s before any check, so the cycle continues even when it returns
    /// early. Each branch replaces that timer with a freshly rolled delay. An attack restarts only
    /// when attack mode is off and no strike has landed.
    /// </summary>
    private void StartAttack() {
        CancelInvoke("StartAttack");
        Invoke("StartAttack", UnityEngine.Random.Range(2f, 6f)); //随机 介于 X到X之间 攻击
        if (!m_AttackOperation) {
            CancelInvoke("StartAttack");
            Invoke("StartAttack", UnityEngine.Random.Range(2f, 6f));
            return;
        }
        if (m_IsAttacked) {
            CancelInvoke("StartAttack");
            Invoke("StartAttack", UnityEngine.Random.Range(2f, 6f));  //如果此轮刺客已被攻击 则等待下一轮
            return;
        }
        m_AttackOperation = true;
        m_AttackSliderValue = 0f;
    }

    private void StopAttack() {
        // Makes the method do nothing when attack mode is already off. That matters because Shot
        // always calls it.
        if (!m_AttackOperation) {
            return;
        }
        m_AttackOperation = false;
        m_MHandTransform.eulerAngles = new Vector3(0f, 0f, m_DefaultMHandAngle);
        m_Animator.Play("Walk");
        m_AttackSliderValue = 0f;
    }

    //刚杀时的动画
    private void Shot() {
        // The angle is captured before StopAttack resets the hand, so Clown and GreenDrinkSteward
        // keep the angle of the strike.
        Vector3 attackAngle = m_MHandTransform.eulerAngles;
        StopAttack();
        switch (m_PlayerController) {
            case PlayerController.Clown:
            case PlayerController.GreenDrinkSteward: //绿性酒保
                m_MHandTransform.eulerAngles = attackAngle;
                break;
            default:
                m_MHandTransform.eulerAngles = new Vector3(0f, 0f, m_DefaultMHandAngle);
                break;
        }
        m_Animator.Play("Kill");
    }

    //不同角色不同动画
    #region 动画事件

    public void AFUNC_KillColourBackground() {
        // Flashes red, then changes skin 1 s later.
        ColourBackground.Instance.Show(Color.red, 0.1f, 1f);
        Invoke("AFUNC_KilledChangeSkin", 1f);
    }
    public void AFUNC_KillColourBackground_Woman() {
        ColourBackground.Instance.Show(Color.white, 0.1f, 1f);
        Invoke("AFUNC_KilledLoveScene", 1f);
    }
    public void AFUNC_KillColourBackground_Clown() {
        ColourBackground.Instance.Show(Color.red, 0.1f, 1f);
        // The clown path runs AFUNC_WCScene, then the GetCrown animation, then AFUNC_GetCrown, and
        // finally AFUNC_WCSceneFunction after another 1 s.
        Invoke("AFUNC_WCScene", 1f); //！！小丑成为新国王
    }
    public void AFUNC_KillColourBackground_GreenSteward() { //绿性酒保
        // Holding the current angle makes Update freeze the hand there during the 1 s wait before
        // the drink.
        m_SyncMHandAngle = m_MHandTransform.eulerAngles.z;
        ColourBackground.Instance.Show(Color.white, 0.1f, 1f);
        Invoke("AFUNC_GiveGreenDrink", 1f);
    }
    public void AFUNC_KillColourBackground_RedSteward() { //红性酒保
        m_SyncMHandAngle = m_MHandTransform.eulerAngles.z;
        ColourBackground.Instance.Show(Color.white, 0.1f, 1f);
        Invoke("AFUNC_GiveRedDrink", 1f);
    }

    //喝酒
    private void AFUNC_GiveGreenDrink() {
        RecordManager.Instance.kingEvent.Add("你喝下了长生不老药，取代了老国王，建立了属于自己的不灭王朝；" );

        // Switching to the default angle keeps Update holding the hand instead of resuming the
        // attack, unless the default is 0, which stops the hold.
        m_SyncMHandAngle = m_DefaultMHandAngle;
        KingController.Instance.DrinkGreenWine();

        // Hides the stay marker and stops camera following, operation and all controller movement,
        // which ends play.
        m_StayGameObject.SetActive(false);
        CameraMove.Instance.enabled = false;
        LevelManager.Instance.m_AllowOperation = false;
        LevelManager.Instance.g_AllowControllerMove = false;
    }
    private void AFUNC_GiveRedDrink() {
        m_SyncMHandAngle = m_DefaultMHandAngle;
        KingController.Instance.DrinkRedWine();
        m_StayGameObject.SetActive(false);
        CameraMove.Instance.enabled = false;
        LevelManager.Instance.m_AllowOperation = false;
        LevelManager.Instance.g_AllowControllerMove = false;
    }

    //小丑成为国王，即玩失败了
    private void AFUNC_WCScene() {
        RecordManager.Instance.kingEvent.Add("邪恶的小丑杀害了你，诅咒了你的后代，你失去了王位；");
        // The clown passes true here, while AFUNC_KilledChangeSkin passes false.
        KingController.Instance.Death(m_PlayerController, true); //！！KingController-国王死亡
        m_Animator.Play("GetCrown"); //!! 国王进入死亡 小丑登基动画
    }
    private void AFUNC_GetCrown() {
        ColourBackground.Instance.Show(Color.white, 0.1f, 1f);
        Invoke("AFUNC_WCSceneFunction", 1f);
    }
    private void AFUNC_WCSceneFunction() { //新国王上台页面
        LevelSceneManager.Instance.StartStoryScene(StorySceneType.WC);
        Instance.gameObject.SetActive(false);
    }

    //与美女笑傲江湖
    private void AFUNC_KilledLoveScene() {
        RecordManager.Instance.kingEvent.Add("你与爱慕你的大臣结为伴侣，过上了幸福的生活；");
        LevelSceneManager.Instance.StartStoryScene(StorySceneType.Love); //!!下一个场景 
        KingController.Instance.gameObject.SetActive(false);
        // The king and this assassin are deactivated, not destroyed.
        Instance.gameObject.SetActive(false);
    }

    //换皮肤
    private void AFUNC_KilledChangeSkin() {
        
        // Only YellowKiller spawns a new NPC king. Every other controller, including
        // GreenDrinkSteward, spawns none here.
        KingController.Instance.Death(this.m_PlayerController,false); //硬性改变皮肤
        switch (m_PlayerController) {
            //改成prefab对应的大臣
            case PlayerController.YellowKiller:
                //更换国王
                Instantiate(LevelManager.Instance.g_NPCKingController_Yellow, transform.position, transform.rotation,GameManager.Instance.AssassinateRoot.transform);
                break;
                
            case PlayerController.GreenDrinkSteward:
                break;
        }
        //把自己在Controller列表中的prefab换成杀手自己
        var pos = transform.position;
        // The new killer controller appears 3 units left of this object, under AssassinateRoot.
        pos.x -= 3f;
        Instantiate(LevelManager.Instance.g_KillerController,pos,Quaternion.identity,GameManager.Instance.AssassinateRoot.transform);  

        //进入控制场景
        LevelManager.Instance.g_CurrentOperationMode = OperationMode.Attack;
        //销毁
        Destroy(KingController.Instance.gameObject);
        Destroy(gameObject);
    }

    #endregion

    #endregion

    #region 在主控得到发现静止

    //执行
    private void Stay() {
        // Once captured, the assassin is never put into Stay.
        if (m_IsJailed) {
            return;
        }
        var angle = m_MHandTransform.eulerAngles;
        angle.z = m_DefaultMHandAngle;
        m_MHandTransform.eulerAngles = angle;
        m_Animator.Play("Stay");
        // Attack stops and the slider clears. OnKingDiscoverFunctionOver turns attack back on.
        m_AttackOperation = false;
        m_AttackSliderValue = 0f;
    }

    /// <summary>
    /// 国王发现囚禁
    /// </summary>
    public void OnKingDiscoverFunction() {
        // Nothing happens after capture or after a strike has landed.
        if (m_IsJailed || m_IsAttacked) return;

        //色诱&丑角没有其他动作
        switch (m_PlayerController)
        {
            case PlayerController.Woman:
                DiscoverJail();
                break;
            
            case PlayerController.Clown:
                DiscoverJail();
                break;

            //其他可以逃脱
            default:
                // 发现时存在几率式逃脱 如果逃脱成功就stay
                var randomValue = Random.Range(0f, 10f);
                if (m_MHandTransform.eulerAngles.z <= 100)
                {
                    if (randomValue >= m_SafeDiscoverLimit)
                    {
                        Stay();
                    }
                    else
                    {
                        DiscoverJail();
                    }
                }
                else
                {
                    Stay();
                }
                
                break;
        }
    }

    /// <summary> 国王发现囚禁结束 </summary>
    public void OnKingDiscoverFunctionOver() {
        // Walking and attack resume. The slider starts from 0 because Stay cleared it.
        if (m_IsJailed || m_IsAttacked) {
            return;
        }
        m_Animator.Play("Walk");
        m_AttackOperation = true;
    }

    /// <summary> 发现囚禁 </summary>
    public void DiscoverJail() {
        // This holds the hand through Update's sync branch, unless the angle is exactly 0.
        m_SyncMHandAngle = m_MHandTransform.eulerAngles.z;//得到此时的左右手角度
        // NPCKingController.AFUNC_LeftLookOver checks this scene and returns early while it is
        // set.
        LevelManager.Instance.g_CurrentGameScene = GameScene.Jail;
        m_IsJailed = true;
        m_AttackOperation = false;
        m_AttackSliderValue = 0f;
        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[3], 1f);//音频3 【国王喝茶】 被禁动画
        m_Animator.Play("DiscoverJail");
        CameraMove.Instance.enabled = false;
        LevelManager.Instance.m_AllowOperation = false;
        LevelManager.Instance.g_AllowControllerMove = false;
        // Spawns the army for this controller and a replacement random killer.
        LevelSceneManager.Instance.CreateArmyPrefab(gameObject, m_PlayerController);
        LevelManager.Instance.CreateRandomNPCKiller();
        // 成就
        int killcount = PlayerPrefs.GetInt("killCount", 0);
        killcount++;
            if (killcount >= 10 && PlayerPrefs.GetInt("Achievement" + 1006, 0) == 0) {
                PlayerPrefs.SetInt("Achievement" + 1006, 1);
                GameManager.Instance.AchieveUnlocShow(1006);
                AdManager.Event("achievement", 1006.ToString(), string.Empty);
            }
            if (killcount >= 1  && PlayerPrefs.GetInt("Achievement" + 1012, 0) == 0)
            {
                PlayerPrefs.SetInt("Achievement" + 1012, 1);
                GameManager.Instance.AchieveUnlocShow(1012);
                AdManager.Event("achievement", 1012.ToString(), string.Empty);
            }
        Debug.Log("抓住刺客次数" + killcount);
        PlayerPrefs.SetInt("killCount", killcount);
    }

    public void StayAnimation() {
        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[1], 1f);
        if (m_StayGameObject) {
            m_StayGameObject.SetActive(true);
        }
        // Cancelling first restarts the 3 s hide timer, so repeated calls extend how long the
        // marker stays visible.
        CancelInvoke("StayAnimationOver");
        Invoke("StayAnimationOver", 3f);
    }
    private void StayAnimationOver() {
        if (m_StayGameObject) {
            m_StayGameObject.SetActive(false);
        }
    }
    #endregion

}
