/*
 * Revive offer that opens only when ads are available and logs its events; each button's exit path
 * sets Time.timeScale back to 1. Watching the ad closes the panel, cancelling ends the game
 * through GameManager, and closing simply resumes play.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.CanvasGroup))]
public class RespawnUIPanel : BasePanel
{
    public override void OnEnter()
    {
        if (!AdManager.Instance.HasAds)
        {
            gameObject.SetActive(false);
            return;
        }

        AdManager.Event("show_revive", string.Empty, string.Empty);
        OnStart(null);
    }


    public override void OnExit()
    {
        OnEnd(null);
    }

    public void OnRespawnBtnClick()
    {
        // Nothing changes unless the ad's reward callback runs.
        AdManager.Instance.ShowRewardAD(() =>
        {
            Time.timeScale = 1f;
            OnExit();
            AdManager.Event("ad_revive", string.Empty, string.Empty);
        });
    }

    public void OnCancleBtnClick()
    {
        AdManager.Event("close_revive", string.Empty, string.Empty);
        Time.timeScale = 1f;
        GameManager.Instance.GameOver();
        OnExit();
    }

    public void OnCloseBtnClick()
    {
        Time.timeScale = 1f;
        OnExit();
    }
}
