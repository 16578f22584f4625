using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: a fresh save folder, the ad settings at their defaults; a script exception (standard error) fails it.
public abstract class GameTest : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "gt" + Guid.NewGuid().ToString("N"), "data");
    readonly TextWriter stderr = Console.Error;
    readonly StringWriter errors = new StringWriter();
    protected Host host;

    protected GameTest()
    {
        foreach (var v in new[] { "TJ_ADS", "TJ_CHANNEL", "TJ_ONLINE_PARAMS" }) Environment.SetEnvironmentVariable(v, null);
        Console.SetError(errors);
    }

    public void Dispose()
    {
        Console.SetError(stderr);
        if (Directory.Exists(Dir)) Directory.Delete(Path.GetDirectoryName(Dir), true);
        Assert.Equal("", errors.ToString());
    }

    protected Host Start(bool ads = true)
    {
        Environment.SetEnvironmentVariable("TJ_ADS", ads ? null : "off");
        return host = new Host(Dir);
    }

    protected string Run(params string[] commands) => string.Concat(commands.Select(host.Run));
    protected static PlayerData P => GameManager.playerData;
    // Cash as a trade leaves it: the total and the records follow.
    protected static void SetCash(decimal cash) { P.cashMoney = cash; Panel<MainGamePanel>().UpdateMoney(); }
    protected static T Panel<T>() where T : BasePanel => UIManager.ins.GetPanel<T>();
    protected static bool Shown<T>() where T : BasePanel => Panel<T>().gameObject.activeSelf;
    protected static LevelManager Lm => LevelManager.Instance;
    protected static GameObject Root => GameManager.Instance.AssassinateRoot;

    // The year's event: the choice, then EventOK when a result shows.
    protected string Choose(string choice)
    {
        string s = Run("click " + choice);
        return Panel<EventPanel>().ResultRoot.activeInHierarchy ? s + Run("click EventOK") : s;
    }

    // Through the passage (ads off) into a level past the guide; a full attack (the king never looks): the player reigns.
    protected string Reign()
    {
        PlayerPrefs.SetInt("GuideState", 1);
        Run("click SecretPassageBtn", "wait 1");
        NPCKingController.Instance.g_IsFinishKilled = true;
        Lm.m_AttackSlider.value = 99;
        return Run("press AttackBtn", "release AttackBtn");
    }

    // Puts an assassin of that kind just behind the king in place of the one that came.
    protected NPCKillerController Assassin(PlayerController kind)
    {
        UnityEngine.Object.Destroy(Root.GetComponentInChildren<NPCKillerController>().gameObject);
        var go = UnityEngine.Object.Instantiate(Lm.g_NPCKillerControllers[(int)kind], KingController.Instance.transform.position - Vector3.right, Quaternion.identity, Root.transform);
        return go.GetComponent<NPCKillerController>();
    }
}
