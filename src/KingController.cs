/*
 * The king the player becomes after the assassination. Start makes it the camera target, and
 * Update walks it right at the normal speed while LevelManager allows movement, which leaving the
 * jail turns back on. Death and both wines first disable the component, which ends the walk, then
 * hand off to the death controller or an ending story; red wine also records a king event for the
 * story text.
 */
using UnityEngine;

/// <summary> 玩家的国王 </summary>
public class KingController : MonoBehaviour {

    public static KingController Instance;
    [SerializeField] private DeathController m_DeathController;

    private void Awake() { Instance = this; }

    private void Start() {
        CameraMove.Instance.m_CameraTarget = gameObject;
    }

    private void Update() {
        if (!LevelManager.Instance.g_AllowControllerMove) {
            return;
        }
        transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeed * Time.deltaTime);
    }

    /// <summary> 离开监狱场景 </summary>
    public void OnJailSceneHide() {
        LevelManager.Instance.g_AllowControllerMove = true;
    }

    public void Death(PlayerController _Killer, bool _TakeCrown) {
        enabled = false;
        m_DeathController.Death(_Killer, _TakeCrown);
    }

    public void DrinkGreenWine() {
        enabled = false;
        LevelSceneManager.Instance.StartStoryScene(StorySceneType.GreenDrink);
    }

    public void DrinkRedWine() {
        enabled = false;
        RecordManager.Instance.kingEvent.Add("你喝下了酒保递来的毒酒，倒在了王座之上；");
        LevelSceneManager.Instance.StartStoryScene(StorySceneType.RedDrink);
    }
}
