/*
 * Shows the jail view after a capture and then returns the camera. Show plays clip 4, freezes
 * controller movement, moves this object to the camera's x, enables the one jail prefab that
 * matches the controller and pans the camera there. Three seconds later Hide pans back to the
 * camera position that Show saved. MoveCamera pauses CameraMove during each pan and sets the scene
 * to Lobby when the pan ends. On the return pan only, it also restores movement and operation and
 * tells whichever king controller exists that the jail scene is over.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class JailScene : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so it points at the instance that woke most recently.
    /// </summary>
    public static JailScene Instance;

    [SerializeField] private GameObject[] m_ControllerJailPrefabs;
    [SerializeField] private GameObject[] m_SkeletonObjects;
    /// <summary>
    /// Written only in Show and used as the target of the return pan, so Show must run before Hide.
    /// </summary>
    private Vector3 m_DefaultCameraPosition;

    private void Awake() { Instance = this; }

    /// <summary> 激活骨骼 </summary>(骨架动画，有次序，随机)
    private void OnEnable() {
        // Turning every skeleton off first means only this enable's random picks are visible.
        foreach (var item in m_SkeletonObjects) {
            item.SetActive(false);
        }
        // The loop bound rolls again on each pass; any skeleton may be turned on.
        for (int i = 0; i < Random.Range(1, 4); i++) { //随机截取一个骨骼片段
            m_SkeletonObjects[Random.Range(0, m_SkeletonObjects.Length)].SetActive(true);
        }
    }

    public void Show(PlayerController _Controller) {
        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[4], 1f);
        // Saved before the pan starts, because the pan moves the camera away from this position.
        m_DefaultCameraPosition = Camera.main.transform.position;
        LevelManager.Instance.g_AllowControllerMove = false;
        // Keeps this object's own y, takes the camera's x and forces z to 0.
        transform.position = new Vector3(Camera.main.transform.position.x, transform.position.y, 0f);
        foreach (var item in m_ControllerJailPrefabs) {
            if (item) {
                item.SetActive(false);
            }
        }
        // The enum value is used as an array index, so the prefab array must follow
        // PlayerController's order and hold a non-null entry at that index. The loop above skips
        // null entries, but this line does not.
        m_ControllerJailPrefabs[(int)_Controller].SetActive(true); //找到杀手身份对应下标激活
        gameObject.SetActive(true);
        // This runs after SetActive(true) because Unity cannot start a coroutine on an inactive
        // GameObject.
        StartCoroutine(MoveCamera(transform.position));
        Invoke("Hide", 3f);
    }
    public void Hide() {
        StartCoroutine(MoveCamera(m_DefaultCameraPosition, true));
    }

    /// <summary> 移动摄像机 </summary>
    /// <param name="point"> 位置 </param>
    /// <param name="hideMode"> 是否为隐藏模式 </param>
    private IEnumerator MoveCamera(Vector3 point, bool hideMode = false) {
        var camera = Camera.main.transform;
        CameraMove.Instance.enabled = false;
        // Vector2.Distance ignores z, and Lerp closes 10% of the remaining gap each frame. From a
        // gap of 10, the gap falls below 0.3 after 34 frames.
        while (Vector2.Distance(camera.position, point) > 0.3f) {
            // The Vector2 result is converted back to a Vector3 with z set to 0.
            camera.position = Vector2.Lerp(camera.position, point, 0.1f);
            yield return null;
        }
        CameraMove.Instance.enabled = true;
        // Both the outgoing pan and the return pan reach this line.
        LevelManager.Instance.g_CurrentGameScene = GameScene.Lobby;
        // Only Hide passes true.
        if (hideMode) { //关卡开始前
            LevelManager.Instance.g_AllowControllerMove = true; //允许人物图片移动
            LevelManager.Instance.m_AllowOperation = true; //允许刺客操作
            // NPCKingController takes priority. KingController is notified only when no NPC king
            // exists.
            if (NPCKingController.Instance != null) {
                NPCKingController.Instance.OnJailSceneHide();
                //新手引导关卡 是否正在引导
                if (PlayerPrefs.GetInt("GuideState", 0) == 1)
                {
                    UIManager.ins.GetPanel<StartTipPanel>().OnEnter();
                    Time.timeScale = 0f; //当前世界的放张比例
                }
                else if (AdManager.Instance.HasAds)
                {
                    //是否有广告
                    UIManager.ins.GetPanel<RespawnUIPanel>().OnEnter();
                    Time.timeScale = 0f;//先暂停Time.timeScale表示世界运行的放张比率
                }
            } else if (KingController.Instance != null) {
                //！！！国王移动位置
                KingController.Instance.OnJailSceneHide();
            }
        }
    }
}
