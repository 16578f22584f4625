/*
 * Drives the main game through the host's text commands: each test calls Start for a host on its
 * own save folder, sends click, slide, press, wait, key and show commands through Run, and asserts
 * on the printed text and on shared static state, chiefly GameManager.playerData, the talent data,
 * PlayerPrefs and the panels. A second Start in the same test reloads from that folder, which is
 * how the save, the daily video limit and the end of the guide are shown to persist. Start(false)
 * turns ads off, and the base constructor clears TJ_CHANNEL again after the test that sets it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test per job of the main game (jobs 1-18), driven as the player drives it.
public class JobsTests : GameTest
{
    [Fact]
    public void Job01_NewGameShowsTheStartAndASavedGameContinues()
    {
        // A fresh save folder gives the new-game values: age 18 of 70, 10,000 cash and total,
        // reputation 10, storage 0 of 100.
        Start();
        string s = Run("show");
        foreach (var t in new[] { "Age: 18/70", "Cash: 10,000", "Total: 10,000", "Reputation: 10", "Level: 0", "Official: 0", "StoreCount: (0/100)" })
            Assert.Contains(t, s);
        Assert.Equal(6, Regex.Matches(s, @"Market/Item\(Clone\)#\d/Price: [\d,]+").Count);
        s = Run("click LandTab");
        Assert.True(new[] { "麦田", "牧场", "港口" }.All(s.Contains));
        // Upgrades talent item 7, which the reload below reads back as talent 1008 at level 1,
        // then ends the year so the save holds age 19.
        Run("click TalentBtn", "click TalentItem (7)", "click talentOK", "click NextYearBtn");
        Assert.Contains("GameTip/Text: 存档成功！", Run("click SaveBtn"));
        Start();
        Assert.Equal(19, P.currentAge);
        Assert.Equal(1, GameManager.talentData.talent[1008].Level);
        Assert.Contains("Age: 19/70", Run("show"));
    }

    [Fact]
    public void Job02_BuyGoods()
    {
        Start();
        // Ten million in cash makes storage the limit, not money, so the panel offers the whole
        // free space of 100.
        P.cashMoney = 10_000_000;
        var item = MainGamePanel.marketItems.Values.First();
        Assert.Contains("MaxTip: 最多可购买100个" + item._shopItemData.name, Run("click Item#1"));
        // Half the slider buys 50 of the 100, so cash falls by 50 times the price and storage
        // reads 50 of 100.
        string s = Run("slide BuySlider 0.5", "click BuyItemButton");
        Assert.Equal(10_000_000 - item.price * 50, P.cashMoney);
        Assert.Equal(50, P.ownItems[item._shopItemData.ID].itemNum);
        Assert.Contains("StoreCount: (50/100)", s);
        Assert.Contains("Own/ItemItem(Clone)/Count: 50", s);
    }

    [Fact]
    public void Job03_SellGoods()
    {
        Start();
        P.cashMoney = 10_000_000;
        var item = MainGamePanel.marketItems.Values.First();
        // With the slider left where it opens, the buy takes the full 100, which the sell panel
        // then offers back at this year's price.
        Run("click Item#1", "click BuyItemButton");
        decimal cash = P.cashMoney;
        Assert.Contains($"MaxTip: 今年售价{item.price:n0}，最多可出售100个", Run("click ItemItem"));
        string s = Run("slide SellSlider 0.5", "click SellItemButton");
        Assert.Equal(cash + item.price * 50, P.cashMoney);
        Assert.Contains("ItemItem(Clone)/Count: 50", s);
    }

    [Fact]
    public void Job04_NextYearRunsTheYearlyChain()
    {
        Start();
        var prices = P.landPrices.Values.ToList();
        string s = Run("click NextYearBtn");
        Assert.Contains("Age: 19/70", s);
        // Builds the expected market news: every item whose state left normal, with its low text
        // in red for xuekui and its high text in green otherwise, one per line; a year with none
        // reads as a calm market.
        var news = MainGamePanel.marketItems.Values.Where(m => m.state != MarketItem.State.normal).Select(m => m.state == MarketItem.State.xuekui
            ? "<color=#F56C6C>" + m._shopItemData.lowtext + "</color>" : "<color=#67C23A>" + m._shopItemData.hightext + "</color>");
        Assert.Equal(news.Any() ? string.Join("\n", news) : "今年市场平稳", Panel<MarketTipPanel>().text.text);
        Assert.True(Shown<MarketTipPanel>());
        Assert.NotEqual(prices, P.landPrices.Values.ToList());
        Assert.Contains("EventPanel/Root/Event/Text: ", Run("click MarketTipOK"));
        Choose("EventYes");
        Assert.True(Shown<ADEventPanel>());
        Run("click AdEventNo");
        Assert.False(Shown<ADEventPanel>());
        // At age 70 the next year brings the king's invitation to the old; accepting it and
        // waiting a second opens the level.
        P.currentAge = 70;
        Assert.Contains("国王邀请全国70岁以上的老人", Run("click NextYearBtn"));
        Run("click AdOK", "wait 1");
        Assert.True(Root.activeSelf);
    }

    [Fact]
    public void Job05_StorageBlocksAndTheFreeTwenty()
    {
        Start();
        P.cashMoney = 2_000_000;
        // A full block of 100 spaces costs 1,000,000, so half the slider costs 500,000 and takes
        // storage from 100 to 150.
        Assert.Contains("Cost: 需要消耗现金1,000,000", Run("click AddStoreBtn"));
        Assert.Contains("Cost: 需要消耗现金500,000", Run("slide StoreSlider 0.5"));
        Assert.Contains("StoreCount: (0/150)", Run("click StoreBuyBtn", "wait 1"));
        Assert.Equal(1_500_000, P.cashMoney);
        Run("click AddStoreBtn", "click FreeAddBtn");
        Assert.Equal(170, P.maxMarketCount);
        Assert.False(Shown<BuyMarketPanel>());
    }

    [Fact]
    public void Job06_Lands()
    {
        Start();
        Assert.Contains("Locked/Text: 官职为1时 / 解锁", Run("click LandTab"));
        // The first land costs 5,000, taking cash from 10,000 to 5,000, and starts a hold of 100
        // with two years to wait.
        Assert.Contains("Tip1: 初次购买领地必须花费5,000", Run("click BuyLandBtn"));
        string s = Run("click BuyLandOK");
        Assert.Contains("LandItem(Clone)#1/Waiting/Text: 领地赴任时间 / 2年", s);
        Assert.Contains("LandItem(Clone)#1/Hold: 100", s);
        Assert.Equal(5_000, P.cashMoney);
        Assert.Contains("GameTipPanel/Root/Name: 麦田", Run("click LandInfoBtn#1", "click LandInfoClose"));
        Run("click NextYearBtn", "click NextYearBtn");
        decimal cash = P.cashMoney;
        Assert.Contains("Type: 投资", Run("click InvestLandBtn"));
        Run("slide LandSlider 0.5", "click ExchangeBtn");
        // Investing half the slider adds to the hold; whatever lies above the first 100 is paid at
        // the price of land 2001.
        int bought = P.ownLands[2001].hold - 100;
        Assert.True(bought > 0);
        Assert.Equal(cash - bought * (decimal)P.landPrices[2001], P.cashMoney);
        // Going from age 29 to 30 unlocks the land reward: a red point on the tab and a tip of
        // 10,000 in starting funds.
        P.currentAge = 29;
        s = Run("click NextYearBtn");
        Assert.Contains("LandTab/RedPoint/Text: ●", s);
        Assert.Contains("AchieveShow/TipImage/Text: 恭喜解锁领地奖励启动资金10000", s);
        cash = P.cashMoney;
        // The ad button pays double, 20,000; after the tip is shown again, the plain button pays
        // 10,000.
        Run("click UnnormalBtn");
        Assert.Equal(cash + 20_000, P.cashMoney);
        GameManager.Instance.AchievementShow("恭喜解锁领地奖励启动资金10000");
        cash = P.cashMoney;
        Run("click NormalBtn");
        Assert.Equal(cash + 10_000, P.cashMoney);
    }

    [Fact]
    public void Job07_TalentsUpgradeSaveAndPointsByVideo()
    {
        Start();
        string s = Run("click TalentBtn");
        Assert.Contains("Point: 技能点:100", s);
        Assert.Contains("NewGuideTipsPanel/Root/Tip: -点击升级技能-", s);
        s = Run("click TalentItem (7)");
        Assert.Contains("Tip: 体魄更强 / 0->1", s);
        Assert.Contains("Cost/Text: 100", s);
        // After the upgrade the points read 160, and level 1 of talent 1008 is already in the
        // talent file before any SaveBtn.
        s = Run("click talentOK");
        Assert.Contains("TalentItem (7)/Level: 1", s);
        Assert.Contains("Point: 技能点:160", s);
        Assert.Contains("\"1008\":{\"Level\":1}", File.ReadAllText(Dir + "\\GameManager.talentData.txt"));
        Assert.Contains("Times: 次数(0/5)", Run("click AddPointBtn"));
        // One video lifts the points by 300, from 160 to 460; four more reach the daily five, and
        // after a reload the video offer stays hidden.
        Run("click WatchForPoints");
        Assert.Equal(460, GameManager.talentData.talentPoint);
        for (int i = 0; i < 4; i++) Run("click AddPointBtn", "click WatchForPoints");
        Start();
        Run("click TalentBtn");
        Assert.False(Panel<TalentSystemPanel>().adsObj.activeSelf);
    }

    [Fact]
    public void Job08_Achievements()
    {
        Start();
        PlayerPrefs.SetInt("Achievement1009", 1);
        string s = Run("click AchievementBtn");
        Assert.Contains("TaskPanel/Root/Count: 1/9", s);
        Assert.Equal(9, Panel<TaskPanel>().root.GetComponentsInChildren<TaskItem>().Length);
        Assert.Contains("TaskTip/Info: 名声达到1500后刺杀国王", Run("click TaskInfoBtn#1"));
        Assert.Contains("TaskTip/Info: ???", Run("click TaskTip", "click TaskInfoBtn#5"));
        GameManager.Instance.AchieveUnlocShow(1009);
        Assert.Contains("AchieveUnlock/PopBg/Text: 第一次刺杀国王成功", Run("click TaskTip", "click TaskClose"));
        Run("click AchieveUnlock", "wait 1");
        Assert.Null(GameObject.Find("AchieveUnlock"));
    }

    [Fact]
    public void Job09_YearlyEventsAndTheBadNameOffer()
    {
        Start();
        // Reputation 0 brings the bad-name offer whichever button the event shows; accepting it
        // adds 15 to the reputation.
        P.reputation = 0;
        Assert.Contains("EventPanel/Root/Event/EventYes/Text: ", Run("click NextYearBtn", "click MarketTipOK"));
        Assert.Contains("听闻你的名声太差了", Choose(Panel<EventPanel>().noBtn.activeSelf ? "EventNo" : "EventYes"));
        Run("click AdOK");
        Assert.Equal(15, P.reputation);
    }

    [Fact]
    public void Job10_MoneyEndingLeadsToTheLevel()
    {
        Start();
        P.cashMoney = 99_000_000;
        Run("key Space");
        Assert.Equal(99_000_000, P.cashMoney);
        // At 100,000,000 the year ends in the money ending once the market tip is closed; its OK
        // opens the level and hides the main panel.
        P.cashMoney = 100_000_000;
        Run("click NextYearBtn");
        Assert.Contains("EndingTipPanel/Root/Desc: 腰缠万贯的你决定进贡宝物给国王", Run("click MarketTipOK"));
        Run("click EndingOK");
        Assert.True(Root.activeSelf);
        Assert.False(Shown<MainGamePanel>());
    }

    [Fact]
    public void Job11_WithoutAdsEveryOfferIsSkipped()
    {
        Start(false);
        var main = Panel<MainGamePanel>();
        // With ads off, none of the main panel's ad buttons show, and neither do the talent,
        // storage or event offers.
        Assert.False(main.addMoneyAdsObj.activeSelf || main.addReputationAdsObj.activeSelf || main.saveDataAdsObj.activeSelf);
        Run("click TalentBtn", "click TalentClose", "click TalentBtn");
        Assert.False(Panel<TalentSystemPanel>().adsObj.activeSelf);
        Run("click TalentClose");
        Run("click AddStoreBtn");
        Assert.False(Panel<BuyMarketPanel>().adsObj.activeSelf);
        Run("click StoreCloseBtn", "click NextYearBtn", "click MarketTipOK");
        Assert.False(Panel<EventPanel>().AddMarketButtonObj.activeSelf);
        Choose("EventYes");
        Assert.False(Shown<EventPanel>() || Shown<ADEventPanel>() || Shown<ADPanel>());
        // At 70 with no ads there is no invitation, and the game starts over at 18.
        P.currentAge = 70;
        Assert.Contains("Age: 18/70", Run("click NextYearBtn"));
        Assert.False(Shown<ADPanel>());
    }

    [Fact]
    public void Job12_SaveThenGameOverDeletesIt()
    {
        Start();
        // Cash of 1,010,000 reaches gold record tier 2, which sits in PlayerPrefs beside the saved
        // game data.
        P.cashMoney = 1_010_000;
        Run("click NextYearBtn", "click SaveBtn");
        Assert.Contains("\"currentAge\":19", PlayerPrefs.GetString("GameData"));
        Assert.Equal(2, PlayerPrefs.GetInt("maxGoldCode"));
        // The age-30 reward left unclicked; the game over starts afresh in the same run.
        P.currentAge = 29;
        Run("click NextYearBtn");
        P.currentAge = 70;
        // Declining the invitation at 70 ends the game: the save, the gold tier and the records
        // are gone, and the land red point and the achievement tip are hidden.
        string s = Run("click NextYearBtn", "click AdNo");
        Assert.Contains("Age: 18/70", s);
        Assert.False(Panel<MainGamePanel>().landRedPoint.activeSelf || GameManager.Instance.achieveShow.gameObject.activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("GameData"));
        Assert.False(PlayerPrefs.HasKey("maxGoldCode"));
        Assert.Empty(RecordManager.Instance.recordString);
        // The new game gives the age-30 land reward again, and the plain button pays 10,000.
        P.currentAge = 29;
        s = Run("click NextYearBtn");
        Assert.Contains("LandTab/RedPoint/Text: ●", s);
        Assert.Contains("恭喜解锁领地奖励启动资金10000", s);
        decimal cash = P.cashMoney;
        Run("click NormalBtn");
        Assert.Equal(cash + 10_000, P.cashMoney);
    }

    [Fact]
    public void Job13_TheExitDialog()
    {
        Start();
        Assert.Contains("ExitDialog/Bg/Text: 要退出游戏吗？", Run("click ExitBtn"));
        Run("click CancleBtn");
        Assert.Null(GameObject.Find("ExitDialog"));
        // FreeButton saves once, printing one archive event, and the game keeps running until
        // sureBtn asks the host to quit.
        string s = Run("click ExitBtn", "click FreeButton");
        Assert.Contains("SaveSuccess/Text: 存档成功", s);
        Assert.Single(Regex.Matches(s, "Event archive"));
        Assert.NotEqual("", PlayerPrefs.GetString("GameData"));
        Assert.False(EngineHost.QuitRequested);
        Run("click sureBtn");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void Job14_SoundOnAndOff()
    {
        Start();
        var music = SoundControl.Instance.bgSource;
        Assert.Contains("SettingPanel/Root/Left/Text: 开", Run("click SettingBtn"));
        Assert.Contains("SettingPanel/Root/Right/Text: 关", Run("click SoundSwitch"));
        Assert.False(music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOpen"));
        Run("click SoundSwitch", "click SettingClose");
        Assert.True(music.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOpen"));
    }

    [Fact]
    public void Job15_RatingOnceADayUntilRated()
    {
        Start();
        // Closing the talent panel asks for a rating. Once closed, it stays away that day, and
        // setting showRateDay to -1 brings it back; after RateBtn, resetting the day no longer
        // does.
        Assert.Contains("CommitPanel/Root/Title: 喜欢就给个好评吧", Run("click TalentBtn", "click TalentClose"));
        Run("click RateClose", "click TalentBtn", "click TalentClose");
        Assert.False(Shown<CommitPanel>());
        PlayerPrefs.SetInt("showRateDay", -1);
        Run("click TalentBtn", "click TalentClose");
        Assert.True(Shown<CommitPanel>());
        Run("click RateBtn");
        PlayerPrefs.SetInt("showRateDay", -1);
        Run("click TalentBtn", "click TalentClose");
        Assert.False(Shown<CommitPanel>());
    }

    [Fact]
    public void Job16_TheNewPlayerGuide()
    {
        Start();
        P.cashMoney = 10_000_000;
        var tip = Panel<NewGuideTipsPanel>().tipsTxt;
        Assert.Equal("-点击购买商品-", tip.text);
        string[] steps = { "Item", "BuyItemButton", "ItemItem", "SellItemButton", "AgeRootGo" };
        string[] tips = { "-购买-", "-点击出售商品-", "-出售-", "-赚够一个亿，进入皇宫-", "-点击进入下一年-" };
        for (int i = 0; i < steps.Length; i++)
        {
            Run("click " + steps[i]);
            Assert.Equal(tips[i], tip.text);
        }
        // The next year ends the guide, sets KingGuide to 1, and the guide stays ended after a
        // reload.
        Run("click NextYearBtn");
        Assert.False(Shown<NewGuideTipsPanel>());
        Assert.Equal(1, PlayerPrefs.GetInt("KingGuide"));
        Start();
        Assert.False(Shown<NewGuideTipsPanel>());
    }

    [Fact]
    public void Job17_TheSecretPassage()
    {
        Start();
        // With ads on, the passage comes as an ad offer and a second's wait after it opens the
        // level; with ads off, the click goes straight to the passage.
        Assert.Contains("这里有一条通直接往宫殿的密道", Run("click SecretPassageBtn"));
        Assert.Contains("Passage/Text: 穿过密道……", Run("click AdOK"));
        Assert.Contains("AssassinateRoot/LevelUI/AttackBtn/Text", Run("wait 1"));
        Assert.Equal(-1, PlayerPrefs.GetInt("Achievement1005"));
        Start(false);
        Assert.Contains("Passage/Text: 穿过密道……", Run("click SecretPassageBtn"));
        Run("wait 1");
        Assert.True(Root.activeSelf);
        Assert.False(Shown<ADPanel>());
    }

    [Fact]
    public void Job18_CoinsFlyAndThe4399Icon()
    {
        Start();
        Run("click FreeMoneyBtn");
        Assert.Contains("CoinEffect/EffectRoot/Coin(Clone)", Run("click AdOK"));
        Run("wait 1");
        Assert.Equal(0, Panel<MainGamePanel>().coinCurrencyEffect.EffectRoot.childCount);
        Assert.DoesNotContain("Icon/Text", Run("show"));
        // Channel 4399 shows the channel icon on the main panel, which the default channel leaves
        // out.
        Environment.SetEnvironmentVariable("TJ_CHANNEL", "4399");
        Start();
        Assert.Contains("MainGamePanel/Root/Icon/Text: 4399", Run("show"));
    }
}
