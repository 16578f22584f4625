/*
 * Detaches the body up to its king's parent, keeping its world position, then shows it.
 */
using UnityEngine;

/// <summary> 国王尸体：挂在国王的子物体（默认隐藏）上 </summary>
public class DeathController : MonoBehaviour {

    public void Death(PlayerController _Killer, bool _TakeCrown) {
        // 脱离国王，留在原地
        transform.SetParent(transform.parent.parent, true);
        gameObject.SetActive(true);
    }
}
