/*
 * Plays the assassination level end to end: the tests reach it through the passage or through
 * Reign, fight or rule there, place assassins with Assassin, and check the printed text, the pause
 * through Time.timeScale, the achievements in PlayerPrefs and the level's operation mode.
 */
using UnityEngine;
using Xunit;

// One test per job of the assassination level (jobs 19-21).
public class LevelJobsTests : GameTest
{
    [Fact]
    public void Job19_CaughtInTheGuideLevelThenRevivedThenTheKingFalls()
    {
        Start();
        // The first level's king looks back at once.
        string s = Run("click SecretPassageBtn", "click AdOK", "wait 0");
        Assert.Contains("LevelUI/Guide/Text", s);
        Assert.Contains("LevelUI/SkillBtn/RedPoint/Text: ●", s);
        Assert.Contains("，国王回头了！", s);
        Assert.Contains("JailScene/JailYellowKiller/Text: 黄衣刺客被关进了大牢", Run("press AttackBtn", "release AttackBtn"));
        // Six seconds after the jail the revive panel shows, with the game paused at time scale 0;
        // reviving restores it to 1.
        Run("wait 6");
        Assert.True(Shown<RespawnUIPanel>());
        Assert.Equal(0, Time.timeScale);
        // As in Reign, this keeps the king from looking back again, so the next held attack fells
        // him and the player becomes king.
        NPCKingController.Instance.g_IsFinishKilled = true;
        Run("click ReviveBtn");
        Assert.Equal(1, Time.timeScale);
        s = Run("press AttackBtn", "wait 4");
        Assert.Contains("Body/Text: 国王倒下了", s);
        Assert.Contains("Event achievement 1009", s);
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement1009"));
        Assert.Contains("LevelUI/Status: 你是国王，身后：", s);
        Assert.Equal(OperationMode.King, Lm.g_CurrentOperationMode);
    }

    [Fact]
    public void Job20_AsKingJailAnAssassinThenYellowTakesTheThrone()
    {
        Start(false);
        Reign();
        Assassin(PlayerController.Woman);
        Assert.Contains("Status: 你是国王，身后：美女刺客（贴近）杀气0", Run("show"));
        string s = Run("click LookBackBtn", "wait 1");
        Assert.Contains("Soldiers(Clone)/Text: 士兵冲上来抓住了刺客", s);
        Assert.Contains("JailScene/JailWoman/Text: 美女刺客被关进了大牢", s);
        Assert.Contains("Event achievement 1012", s);
        Run("wait 5");
        // He strikes 4 s after he comes; a look-back just after the strike leaves him to it.
        Assassin(PlayerController.YellowKiller);
        s = Run("wait 3.3", "click LookBackBtn", "wait 5");
        Assert.Contains("Status: 刺杀 0/100", s);
        Assert.DoesNotContain("JailYellowKiller", s);
        Assert.Equal(OperationMode.Attack, Lm.g_CurrentOperationMode);
    }

    [Fact]
    public void Job21_TheStoryEndingThenANewGame()
    {
        Start(false);
        // A total of 1,010,000 reaches the gold record of 1,000,000, which the story names; its OK
        // starts a new game with the king events and the save cleared.
        SetCash(1_010_000);
        Run("click NextYearBtn");
        Reign();
        Assassin(PlayerController.Clown);
        Assert.Contains("Story/Text: 结局：小丑篡位 / 18岁时，总资产达到1,000,000 / 邪恶的小丑杀害了你", Run("wait 9"));
        Assert.Contains("Age: 18/70", Run("click StoryOK"));
        Assert.False(Root.activeSelf);
        Assert.Empty(RecordManager.Instance.kingEvent);
        Assert.Equal("", PlayerPrefs.GetString("GameData"));
    }
}
