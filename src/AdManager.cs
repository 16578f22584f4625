/*
 * Passes reward ads to the TJ API and keeps rating flags in PlayerPrefs. Awake publishes the
 * instance. A reward ad runs the given action only when TJ reports a reward, and a "no ads" result
 * shows a tip instead.
 */
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance;
    public bool HasAds { get { return TJCfg.adOpen; } }

    private void Awake()
    {
        Instance = this;
    }

    public void ShowRewardAD(Action action)
    {
        TJ.ADS.Param param = new TJ.ADS.Param();
        param.cbi.Add(TJ.EventType.Reward, action);
        param.cbi.Add(TJ.EventType.NoAds, () => GameTip.ShowTip("暂无广告"));
        TJ.ADS.Api.ShowReward(param);
    }

    public void ShowIncent()
    {
        TJ.ADS.Api.ShowReward(new TJ.ADS.Param());
    }

    //统计事件，没有统计服务器，只写日志
    public static void Event(string id, string a = "", string b = "")
    {
        Debug.Log(("Event " + id + " " + a + " " + b).TrimEnd());
    }

    public void CommentToChannel()
    {
        PlayerPrefs.SetInt("hasRate", 1);
    }

    public void RecordCommentTime()
    {
        // The refusal time is stored with the current culture's date format.
        PlayerPrefs.SetString("refuseRateTime", DateTime.Now.ToString());
    }
}
