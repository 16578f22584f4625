/*
 * Plays sounds loaded from Resources/Sound by name. UI clips play as one-shots only while the
 * sound setting is on; it is saved in PlayerPrefs and on by default. Background music replaces the
 * clip and starts regardless of that setting.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour
{
    public static SoundControl Instance;
    public AudioSource bgSource;//背景音乐（循环）
    public AudioSource uiSource;

    public bool SoundOpen
    {
        get { return PlayerPrefs.GetInt("SoundOpen", 1) == 1; }
        set { PlayerPrefs.SetInt("SoundOpen", value ? 1 : 0); }
    }

    private void Awake()
    {
        Instance = this;
    }

    public void PlaySoundUI(string name)
    {
        if (SoundOpen)
        {
            uiSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
        }
    }

    public void PlaySoundBG(string name)
    {
        bgSource.clip = Resources.Load<AudioClip>("Sound/" + name);
        bgSource.Play();
    }

    public void StopBG()
    {
        bgSource.Stop();
    }
}
