/*
 * Walks the player's assassin right each frame while LevelManager allows movement and an NPC king
 * exists. It switches to the fast speed at or beyond the distance limit: with defaults 2, 1 and 3,
 * an assassin 2.5 units behind moves 3 units per second.
 */
using UnityEngine;

/// <summary> 玩家的刺客：跟在国王身后 </summary>
public class KillerController : MonoBehaviour {

    public static KillerController Instance;

    private void Awake() { Instance = this; }

    private void Update() {
        if (!LevelManager.Instance.g_AllowControllerMove || !NPCKingController.Instance) {
            return;
        }
        var lm = LevelManager.Instance;
        bool far = Vector3.Distance(transform.position, NPCKingController.Instance.transform.position) >= lm.g_ControllerDistanceLimit;
        transform.Translate(Vector2.right * (far ? lm.g_ControllerMoveSpeedFast : lm.g_ControllerMoveSpeed) * Time.deltaTime);
    }
}
