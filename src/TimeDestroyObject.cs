/*
 * Destroys its GameObject 60 seconds after each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeDestroyObject : MonoBehaviour
{
    private float m_LifeTime = 60f;
    void OnEnable()
    {
        Destroy(gameObject, m_LifeTime);
    }
}
