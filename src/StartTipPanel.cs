/*
 * Closing the tip sets the time scale back to 1, resuming normal game time.
 */
using UnityEngine;

public class StartTipPanel : BasePanel {

    public override void OnEnter() {
        OnStart();
    }

    public void OnCloseBtnClick() {
        Time.timeScale = 1f;
        OnEnd();
    }
}
