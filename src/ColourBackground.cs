/*
 * Flashes a full-screen colour with DOTween: the image shows, the group fades in, then fades out
 * over the duration, then the image hides.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary> 全屏闪色 </summary>
public class ColourBackground : MonoBehaviour {

    public static ColourBackground Instance;
    [SerializeField] private Image m_Image;
    [SerializeField] private CanvasGroup m_CanvasGroup;

    private void Awake() { Instance = this; }

    public void Show(Color _Color, float _FadeIn, float _Duration) {
        m_Image.color = _Color;
        m_Image.gameObject.SetActive(true);
        // Killing the running tweens lets a new Show restart from alpha 0, so the earlier flash's
        // completion cannot hide the new image.
        m_CanvasGroup.DOKill();
        m_CanvasGroup.alpha = 0f;
        m_CanvasGroup.DOFade(1f, _FadeIn).OnComplete(() =>
            m_CanvasGroup.DOFade(0f, _Duration).OnComplete(() => m_Image.gameObject.SetActive(false)));
    }
}
