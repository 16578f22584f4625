/*
 * Keeps the camera's x on its target's x after all Updates, leaving y and z unchanged; with no
 * target, the camera does not move.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

    public static CameraMove Instance;
    public GameObject m_CameraTarget;

    private void Awake() { Instance = this; }

    // 跟随目标的 x
    private void LateUpdate() {
        if (!m_CameraTarget) return;
        var position = transform.position;
        position.x = m_CameraTarget.transform.position.x;
        transform.position = position;
    }
}
