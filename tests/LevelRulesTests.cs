/*
 * Each test starts a fresh host, mostly with ads off, and sets the scene with Reign and Assassin
 * from the base class. It then nudges the level's state directly (the slider, the king's look, an
 * assassin's hand) and reads the outcome from the printed text, PlayerPrefs and the level mode.
 */
using UnityEngine;
using Xunit;

// The level's rules: the catch, the kill, the king's look-back, an assassin's strike.
public class LevelRulesTests : GameTest
{
    [Fact]
    public void AttackingWhileTheKingLooks_Jail_SliderToZero_StartTipAfterTheGuide_GivingUpEndsTheGame()
    {
        Start(false);
        PlayerPrefs.SetInt("GuideState", 1);
        Run("click SecretPassageBtn", "wait 1");
        // Half an attack made while the king looks left jails the player and empties the slider.
        Lm.m_AttackSlider.value = 50;
        NPCKingController.Instance.AFUNC_LeftLook();
        Assert.Contains("JailYellowKiller/Text: 黄衣刺客被关进了大牢", Run("press AttackBtn", "release AttackBtn"));
        Assert.Equal(0, Lm.m_AttackSlider.value);
        Run("wait 6");
        // Past the guide, the start tip shows six seconds after the jail, and the game stays
        // paused until its OK.
        Assert.True(Shown<StartTipPanel>());
        Assert.Equal(0, Time.timeScale);
        Run("click StartTipOK");
        Assert.Equal(1, Time.timeScale);
        // The guide level with ads: the revive offer; giving up is a new game.
        Start();
        // GuideState 0 gives the guide level, where the king turns at once.
        PlayerPrefs.SetInt("GuideState", 0);
        Run("click SecretPassageBtn", "click AdOK", "wait 0", "press AttackBtn", "release AttackBtn", "wait 6");
        Assert.Contains("Age: 18/70", Run("click GiveUpBtn"));
        Assert.False(Root.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AFullAttackKillsTheKing_AchievementsByStatsAndKillCount()
    {
        Start(false);
        // Each stat sits at its ending threshold, so the kill unlocks 1001 to 1004 besides 1009
        // and 1010. The kill count goes from 2 to 3, and a new assassin stands behind the new
        // king.
        P.reputation = 1500;
        P.level = 4;
        P.Official = 3;
        SetCash(100_000_000);
        PlayerPrefs.SetInt("beKillCount", 2);
        Assert.Contains("Body/Text: 国王倒下了", Reign());
        foreach (int id in new[] { 1001, 1002, 1003, 1004, 1009, 1010 })
            Assert.Equal(1, PlayerPrefs.GetInt("Achievement" + id));
        Assert.Equal(3, PlayerPrefs.GetInt("beKillCount"));
        Assert.Equal(OperationMode.King, Lm.g_CurrentOperationMode);
        Assert.Equal(0, Lm.m_AttackSlider.value);
        Assert.NotNull(Root.GetComponentInChildren<NPCKillerController>());
    }

    [Fact]
    public void KingLooksBack_ClownJailed_TenthCatchGives1006_ARaisedHandStays()
    {
        Start(false);
        Reign();
        // With nine catches before, jailing the clown is the tenth, which unlocks 1006.
        PlayerPrefs.SetInt("killCount", 9);
        Assassin(PlayerController.Clown);
        Assert.Contains("JailClown/Text: 小丑被关进了大牢", Run("wait 0", "click LookBackBtn", "wait 1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement1006"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement1012"));
        Run("wait 5");
        var k = Assassin(PlayerController.RedDrinkSteward);
        Run("wait 0");
        // With the steward's hand raised to 150 degrees, the look-back leaves him standing: the
        // count stays at 10 and his object still exists.
        k.m_MHandTransform.eulerAngles = new Vector3(0, 0, 150);
        Assert.Contains("Stay/Text: 红衣酒保装作若无其事", Run("click LookBackBtn"));
        Assert.Equal(10, PlayerPrefs.GetInt("killCount"));
        Assert.True(k);
    }

    [Fact]
    public void AnAssassinsStrike_EndsTheReign_ALookBackAfterTheStrikeLeavesIt()
    {
        // Each assassin kind, left to strike, ends the reign with its own story ending and no
        // jailing.
        foreach (var (kind, ending) in new[] { (PlayerController.Woman, "归隐田园"), (PlayerController.Clown, "小丑篡位"), (PlayerController.GreenDrinkSteward, "不灭王朝"), (PlayerController.RedDrinkSteward, "毒酒") })
        {
            Start(false);
            Reign();
            Assassin(kind);
            string s = Run("wait 3.3", "click LookBackBtn", "wait 6");
            Assert.Contains("Story/Text: 结局：" + ending, s);
            Assert.DoesNotContain("被关进了大牢", s);
        }
    }
}
