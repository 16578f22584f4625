// Stand-in for the ad and config SDK (TJ, TJCfg, TJApp); settings come from the environment variables TJ_ADS, TJ_ONLINE_PARAMS, TJ_CHANNEL.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace TJ
{
    public enum EventType { Reward, NoAds }

    public static class ADS
    {
        public class Param
        {
            public Dictionary<EventType, Action> cbi = new Dictionary<EventType, Action>();
        }

        public static class Api
        {
            // With ads on the video counts as watched at once.
            public static void ShowReward(Param param)
            {
                if (param.cbi.TryGetValue(TJCfg.adOpen ? EventType.Reward : EventType.NoAds, out var a)) a();
            }
        }
    }
}

public static class TJCfg
{
    public static bool adOpen => Environment.GetEnvironmentVariable("TJ_ADS") is not ("off" or "0");
    public static void WaitForData(Action callback) => callback();
    public static T GetOnlineParam<T>() =>
        JsonSerializer.Deserialize<T>(Environment.GetEnvironmentVariable("TJ_ONLINE_PARAMS") ?? "{}", new JsonSerializerOptions { IncludeFields = true });
}

public static class TJApp
{
    public static string channel => Environment.GetEnvironmentVariable("TJ_CHANNEL") ?? "";
}
