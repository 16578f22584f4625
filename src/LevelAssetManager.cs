using UnityEngine;
using UnityEngine.UI;

public class LevelAssetManager : MonoBehaviour {

    public static LevelAssetManager Instance;

    /*--音效--
    0_国王咳嗽；
    1_正确符号；
    2_钩子；
    3_国王喝茶；
    4_铁链；
    5_宝箱；
    */
    public AudioClip[] g_AudioClips;

    private void Awake() { Instance = this; }
}
