/*
 * Turns the global sound flag on and off from a settings panel and starts or stops the background
 * music to match. OnEnter and every toggle call InitSettingInfo, so the two-image switch and its
 * labels always reflect SoundControl's current flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : BasePanel
{
    public Image left, right;
    public Sprite[] sprites;
    public Text[] settingTxt;

    public override void OnEnter()
    {
        base.OnStart();

        InitSettingInfo();
    }

    public override void OnExit()
    {
        base.OnEnd();
    }

    public void OnCloseClick()
    {
        this.OnExit();
    }

    public void OnSettingClick()
    {
        // The flag is flipped first so that the branch below acts on the new state.
        SoundControl.Instance.SoundOpen = !SoundControl.Instance.SoundOpen;
        if (SoundControl.Instance.SoundOpen)
        {
            LevelSceneManager.Instance.g_BackgroundMusic.Play();
        }
        else
        {
            LevelSceneManager.Instance.g_BackgroundMusic.Stop();
        }

        InitSettingInfo();
    }

    /// <summary>
    /// When sound is on, the left image gets sprites[0] and only the first label shows text; when
    /// off, the two sprites swap and only the second label shows text.
    /// </summary>
    void InitSettingInfo()
    {
        if (SoundControl.Instance.SoundOpen)
        {
            left.sprite = sprites[0];
            right.sprite = sprites[1];

            settingTxt[0].text = "开";
            settingTxt[1].text = string.Empty;
        }
        else
        {
            left.sprite = sprites[1];
            right.sprite = sprites[0];

            settingTxt[0].text = string.Empty;
            settingTxt[1].text = "关";
        }
    }
}
