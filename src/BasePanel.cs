/*
 * Base for the popup panels. Subclasses override OnEnter and OnExit, call OnStart to pop the panel
 * in, and call OnEnd to fade and shrink it out, each over 0.2 s on unscaled time. The Closing flag
 * ties the two together: OnEnd sets it, OnStart clears it, and subclasses read it to ignore input
 * during a close.
 */
using UnityEngine;
using DG.Tweening;
[RequireComponent(typeof(CanvasGroup))]
public class BasePanel :MonoBehaviour
{
    /// <summary>
    /// Fetched only in OnStart, so OnEnd needs OnStart to have run on this panel first.
    /// </summary>
    private CanvasGroup CG;
    public Transform panelRoot = null;

    protected bool Closing;

    private void Start()
    {
        
    }

    private void Awake()
    {
        
    }

    public virtual void OnEnter()
    {

    }
    public virtual void OnEnter(params object[] args)
    {

    }
    public virtual void OnExit()
    {

    }
    public virtual void UpdatePanel()
    {

    }
    public virtual void UpdateCoin(double coin)
    {

    }
    public void OnStart(System.Action action=null)
    {
        SoundControl.Instance.PlaySoundUI("umenucl01");
        CG = gameObject.GetComponent<CanvasGroup>();
        gameObject.SetActive(true);
        // Starts from scale 0 so the OutBack tween grows the panel to full size with a slight
        // overshoot. Alpha is set to 1 directly, so the fade tween has nothing to change.
        panelRoot.localScale = Vector3.zero;
        // Kills a close fade and scale still running, so they cannot fade, shrink or hide the panel
        // again after it reopens.
        CG.DOKill();
        panelRoot.DOKill();
        CG.alpha = 1;
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        // The optional callback runs only after the scale tween completes, about 0.2 s after the
        // call, not at once.
        panelRoot.DOScale(Vector3.one,0.2f).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(()=> {
            if (action!=null)
            {
                action();
            }
        });
        Closing = false;
    }
    public void OnEnd(System.Action action = null)
    {
        // A second OnEnd during or after a close is ignored, including its callback, until OnStart
        // clears Closing.
        if (Closing)
        {
            return;
        }
        Closing = true;
        CG.DOKill();
        panelRoot.DOKill();
        CG.DOFade(0,0.2f).SetUpdate(true).SetEase(Ease.InBack);
        // The object is deactivated when the shrink finishes, and the callback runs after that.
        panelRoot.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(() =>
        {
            gameObject.SetActive(false);
            if (action != null)
            {
                action();
            }
        });
        SoundControl.Instance.PlaySoundUI("umenucl01");
    }

    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="args"></param>
    public virtual void SetInfomation(params object[] args)
    {

    }

}
