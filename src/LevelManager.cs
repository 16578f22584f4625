/*
 * Runs the assassination level on AssassinateRoot. Each enable clears leftover characters, resets
 * the flags and spawns an NPC king with the player's assassin behind him. Holding attack near the
 * king fills the slider; when it is full, the king dies, the player becomes king (King mode) and
 * an NPC assassin spawns behind. As king, the look-back button flags nearby NPC assassins for 1.5
 * seconds. Holding attack while g_CurrentIsDiscover is set sends the player to jail.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 刺杀关卡：在 AssassinateRoot 上，每次激活重新开始 </summary>
public class LevelManager : MonoBehaviour {

    public static LevelManager Instance;

    /// <summary>
    /// m_AllowOperation gates both attack and look-back input; a capture clears it until the next
    /// enable.
    /// </summary>
    public bool g_AllowControllerMove, m_AllowOperation, g_CurrentIsDiscover, guide;
    public GameScene g_CurrentGameScene;
    public OperationMode g_CurrentOperationMode;
    public float g_ControllerDistanceLimit = 2f, g_ControllerMoveSpeed = 1f, g_ControllerMoveSpeedFast = 3f;
    /// <summary>
    /// Slider points per held second in range: at 25, a full 100 takes four seconds.
    /// </summary>
    public float m_AttackSliderMoveSpeed = 25f, m_KillerAttackHandMoveSpeed = 1f;
    public Slider m_AttackSlider;
    public GameObject skillBtn, guideGo;
    public GameObject g_NPCKingController_Yellow, g_KillerController, g_KingController;
    public GameObject[] g_NPCKillerControllers;
    [SerializeField] private GameObject m_AttackButton;
    [SerializeField] private AudioSource m_AudioSource;
    private bool m_IsAttacking; // 攻击键按住
    private readonly List<NPCKillerController> m_Discovered = new List<NPCKillerController>();

    private void Awake() {
        Instance = this;
        // Down and up on the attack button keep m_IsAttacking true exactly while it is held, which
        // Update treats as the attack key.
        var listener = EventTriggerListener.GetListener(m_AttackButton);
        listener.onPointerDown = go => m_IsAttacking = true;
        listener.onPointerUp = go => m_IsAttacking = false;
    }

    /// <summary> 开始关卡 </summary>
    private void OnEnable() {
        var root = GameManager.Instance.AssassinateRoot.transform;
        for (int i = 0; i < root.childCount; i++) {
            var go = root.GetChild(i).gameObject;
            if (go.GetComponent<NPCKingController>() || go.GetComponent<KillerController>() || go.GetComponent<KingController>()
                || go.GetComponent<NPCKillerController>() || go.GetComponent<DeathController>() || go.GetComponent<TimeDestroyObject>()) {
                Destroy(go);
            }
        }
        g_CurrentOperationMode = OperationMode.Attack;
        g_AllowControllerMove = m_AllowOperation = true;
        g_CurrentIsDiscover = false;
        g_CurrentGameScene = GameScene.Lobby;
        m_AttackSlider.value = 0f;
        CameraMove.Instance.enabled = true;
        var king = Instantiate(g_NPCKingController_Yellow, root.position, Quaternion.identity, root);
        var pos = root.position;
        // Three units back is beyond the default 2-unit limit, so the assassin starts at fast
        // speed.
        pos.x -= 3f;
        Instantiate(g_KillerController, pos, Quaternion.identity, root);
        // A value of 0, which is also what an unsaved key returns, shows the guide object and puts
        // the new king in guide mode.
        guide = PlayerPrefs.GetInt("GuideState", 0) == 0;
        guideGo.SetActive(guide);
        if (guide) {
            king.GetComponent<NPCKingController>().OnInGuide();
        }
        UIManager.ins.GetPanel<MainGamePanel>().SkillRedPointSet();
    }

    private void Update() {
        if (g_CurrentOperationMode != OperationMode.Attack || !m_IsAttacking || !m_AllowOperation) {
            return;
        }
        // 国王回头时出手：被抓
        if (g_CurrentIsDiscover) {
            m_AllowOperation = false;
            m_AttackSlider.value = 0f;
            g_CurrentGameScene = GameScene.Jail;
            JailScene.Instance.Show(PlayerController.YellowKiller);
            return;
        }
        var king = NPCKingController.Instance;
        // The slider rises only within range and never drains, so earlier progress is kept when
        // the gap opens.
        if (Vector3.Distance(KillerController.Instance.transform.position, king.transform.position) < g_ControllerDistanceLimit) {
            m_AttackSlider.value += m_AttackSliderMoveSpeed * Time.deltaTime;
        }
        if (m_AttackSlider.value >= 100f) {
            // 刺杀成功，玩家成为国王
            king.Death(PlayerController.YellowKiller);
            // The new king is created before CreateRandomNPCKiller runs, because that method reads
            // KingController.Instance, which the king sets in its Awake.
            Instantiate(g_KingController, king.transform.position, Quaternion.identity, GameManager.Instance.AssassinateRoot.transform);
            Destroy(KillerController.Instance.gameObject);
            g_CurrentOperationMode = OperationMode.King;
            m_AttackSlider.value = 0f;
            CreateRandomNPCKiller();
        }
    }

    /// <summary> 国王回头（按钮） </summary>
    public void OnLookBackBtnClick() {
        if (g_CurrentOperationMode != OperationMode.King || !m_AllowOperation) {
            return;
        }
        foreach (var killer in GameManager.Instance.AssassinateRoot.GetComponentsInChildren<NPCKillerController>()) {
            if (Vector3.Distance(killer.transform.position, KingController.Instance.transform.position) < g_ControllerDistanceLimit) {
                killer.OnKingDiscoverFunction();
                m_Discovered.Add(killer);
            }
        }
        // Cancelling first restarts the window, so assassins found by repeated presses are all
        // released together 1.5 s after the last press.
        CancelInvoke("LookBackOver");
        Invoke("LookBackOver", 1.5f);
    }
    private void LookBackOver() {
        foreach (var killer in m_Discovered) {
            killer.OnKingDiscoverFunctionOver();
        }
        m_Discovered.Clear();
    }

    /// <summary> 在国王身后生成随机刺客 </summary>
    public void CreateRandomNPCKiller() {
        var pos = KingController.Instance.transform.position;
        // Twice the limit behind, 4 units by default, which is outside the range a look-back
        // reaches.
        pos.x -= g_ControllerDistanceLimit * 2f;
        Instantiate(g_NPCKillerControllers[Random.Range(0, g_NPCKillerControllers.Length)], pos, Quaternion.identity, GameManager.Instance.AssassinateRoot.transform);
    }

    public static void Play2DAudioClips(AudioClip _Clip, float _Volume) {
        // Respects the saved sound setting; PlayOneShot overlaps any sound already playing.
        if (SoundControl.Instance.SoundOpen) {
            Instance.m_AudioSource.PlayOneShot(_Clip, _Volume);
        }
    }
}
