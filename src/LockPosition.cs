/*
 * Pins this object's z to -10 after each frame's Updates.
 */
using UnityEngine;

public class LockPosition : MonoBehaviour {

    private void LateUpdate() {
        Vector3 position = transform.position;
        position.z = -10f;
        transform.position = position;
    }

}
