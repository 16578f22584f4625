/*
 * Each test runs on a fresh host with ads on. Most set PlayerData, talent levels or PlayerPrefs
 * directly, open a panel by a click or by calling SetInfo and OnEnter, then compare cash, storage,
 * holdings and printed text with values worked out from the starting 10,000 cash, reputation 10
 * and storage of 100.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the main game's jobs rest on: prices and limits, lands, events, endings, talents, records, ad offers.
public class RulesTests : GameTest
{
    [Fact]
    public void Buy_MostByCashAndFreeSpace_TalentDiscounts_NothingAffordable()
    {
        Start();
        var price = MainGamePanel.marketItems.Values.First().price;
        // Cash of ten and a half prices buys at most 10, the whole units it covers.
        P.cashMoney = price * 10 + price / 2;
        Assert.Contains("BuyTipPanel/Root/Count: 10", Run("click Item#1"));
        P.cashMoney = 10_000_000;
        // With ample cash the free space rules: 3 spaces cap the buy at 3, and none left gives the
        // full-storage tip.
        P.maxMarketCount = 3;
        Assert.Contains("MaxTip: 最多可购买3个", Run("click BuyCloseBtn", "click Item#1"));
        P.maxMarketCount = 0;
        Assert.Contains("MaxTip: 背包最多可容纳0个货物", Run("click BuyCloseBtn", "click Item#1"));
        // Level 1 of talents 1005/1006: 5% off goods 1004/1002, so 95,000 buys 100 at 1,000.
        GameManager.talentData.talent[1005].Level = GameManager.talentData.talent[1006].Level = 1;
        P.maxMarketCount = 200;
        var buy = Panel<BuyTipPanel>();
        foreach (int id in new[] { 1004, 1002 })
        {
            P.cashMoney = 95_000;
            // SetInfo fixes the price at 1,000 for the given good, so 95,000 at 5% off, or 950
            // each, buys exactly 100 and leaves 0.
            buy.SetInfo(null, "", 1000, P.cashMoney, id);
            buy.OnEnter();
            Run("click BuyItemButton");
            Assert.Equal(0, P.cashMoney);
            Assert.Equal(100, P.ownItems[id].itemNum);
        }
        // With no cash the buy turns into the money video offer; once adCount reaches 5, it gives
        // way to the lack-of-funds tip and no ad panel shows.
        Assert.Contains("看了就给你钱", Run("click Item#1", "click BuyItemButton"));
        P.adCount = 5;
        Assert.Contains("GameTip/Text: 资金不足", Run("click AdNo", "click Item#1", "click BuyItemButton"));
        Assert.False(Shown<ADPanel>());
    }

    [Fact]
    public void Sell_OnlyOnThisYearsMarket_SellingAllRemovesTheRow()
    {
        Start();
        int off = Enumerable.Range(1001, 8).First(i => !MainGamePanel.marketItems.ContainsKey(i));
        var on = MainGamePanel.marketItems.Values.First();
        // Both goods are added without touching cash, which is why the sale below is checked
        // against the starting 10,000.
        P.Buy(off, 0, 5);
        P.Buy(on._shopItemData.ID, 0, 4);
        Assert.Contains("MaxTip: 今年市场上没有", Run("click ItemItem#1"));
        Assert.Contains("GameTip/Text: 今年没有人收购这个货物", Run("click SellItemButton"));
        Assert.Equal(5, P.ownItems[off].itemNum);
        // Selling all 4 of the market good removes its row, leaving only the off-market good,
        // which could not be sold, in the data and on screen.
        Run("click ItemItem#2", "click SellItemButton");
        Assert.Equal(10_000 + on.price * 4, P.cashMoney);
        Assert.Equal(new[] { off }, P.ownItems.Keys);
        Assert.Single(Panel<MainGamePanel>().ownItemRoot.GetComponentsInChildren<OwnItemUI>());
    }

    [Fact]
    public void Storage_BlocksOf100AtDoublingPrices_Talent1002_CashLimit_Offer()
    {
        Start();
        GameManager.talentData.talent[1002].Level = 1;
        // Storage of 250 lacks 50 of the block that ends at 300. That block costs 20,000 a space,
        // twice the first, and talent 1002 takes 10% off: 50 × 18,000 = 900,000, leaving
        // 9,100,000; the next block, at 100 × 40,000 × 0.9, costs 3,600,000.
        P.maxMarketCount = 250;
        P.cashMoney = 10_000_000;
        string s = Run("click AddStoreBtn");
        Assert.Contains("Root/Count: 50", s);
        Assert.Contains("Cost: 需要消耗现金900,000", s);
        Run("click StoreBuyBtn");
        Assert.Equal(300, P.maxMarketCount);
        Assert.Equal(9_100_000, P.cashMoney);
        Assert.Contains("Cost: 需要消耗现金3,600,000", Run("click AddStoreBtn"));
        P.cashMoney = 85_000;
        // With 85,000, only 2 spaces at 36,000 fit, so the cost shown is 72,000; with no cash the
        // buy becomes the money offer and storage stays at 300.
        Assert.Contains("Cost: 需要消耗现金72,000", Run("click StoreCloseBtn", "click AddStoreBtn"));
        P.cashMoney = 0;
        Assert.Contains("看了就给你钱", Run("click StoreCloseBtn", "click AddStoreBtn", "click StoreBuyBtn"));
        Assert.Equal(300, P.maxMarketCount);
    }

    [Fact]
    public void Lands_Rank_OneHolding_Cash_IncomeFromBuyAgePlusStartTax_SellAllClears()
    {
        Start();
        P.Official = 1;
        P.cashMoney = 0;
        Panel<MainGamePanel>().InitLandItem();
        // At rank 1 the second land needs rank 2, and its purchase, confirmed at rank 0, is
        // refused for lack of rank.
        Assert.Contains("Locked/Text: 官职为2时 / 解锁", Run("click LandTab"));
        Run("click BuyLandBtn#2");
        P.Official = 0;
        Assert.Contains("GameTip/Text: 官职等级不足", Run("click BuyLandOK"));
        P.Official = 1;
        // Without cash, the first land leads to the money offer; with 1,000,000 it costs 5,000.
        Assert.Contains("看了就给你钱", Run("click BuyLandBtn#1", "click BuyLandOK"));
        P.cashMoney = 1_000_000;
        Run("click AdNo", "click BuyLandBtn#1", "click BuyLandOK");
        Assert.Equal(995_000, P.cashMoney);
        Assert.Contains("GameTip/Text: 已经有一块领地了", Run("click BuyLandBtn#1", "click BuyLandOK"));
        Assert.Equal(new[] { 2001 }, P.ownLands.Keys);
        // The first year yields nothing; the second pays about ten times the land's price from
        // before that year and gives 10 of good 1008.
        Assert.DoesNotContain("领地生产获得", Run("click NextYearBtn"));
        double price = P.landPrices[2001];
        decimal cash = P.cashMoney;
        Assert.Contains("GameTip/Text: 麦田领地生产获得", Run("click NextYearBtn"));
        Assert.InRange((double)(P.cashMoney - cash), price * 10 - 1, price * 10 + 1);
        Assert.Equal(10, P.ownItems[1008].itemNum);
        cash = P.cashMoney;
        GameManager.talentData.talent[1014].Level = 1;
        // Selling the whole hold of 100 with talent 1014 at level 1 brings about 105 times the
        // price and clears the lands.
        Run("click SellLandBtn", "click ExchangeBtn");
        Assert.Empty(P.ownLands);
        Assert.InRange((double)(P.cashMoney - cash), 105 * P.landPrices[2001] - 1, 105 * P.landPrices[2001] + 1);
    }

    /// <summary>
    /// An event whose Yes costs 100: Y1, at the given chance, adds 20 storage; otherwise Y2 adds 5
    /// reputation and 5 of good 1003.
    /// </summary>
    static BaseEvent Event(int probability) => new BaseEvent
    {
        eventString = "?",
        YesCost = new BaseEvent.Cost { Desc = "是", Money = -100 },
        NoCost = new BaseEvent.Cost { Desc = "否" },
        Y1Action = new BaseEvent.Action { Probability = probability, Result = "Y1", SpecialEvent = "仓库", SpecialID = "1000:20" },
        Y2Action = new BaseEvent.Action { Result = "Y2", Reputation = 5, SpecialEvent = "货物", SpecialID = "1003:5" },
    };

    [Fact]
    public void EventPanel_CostThenRoll_SpecialStorageOrGoodsAtZero_MissingResultCloses()
    {
        Start();
        var ev = Panel<EventPanel>();
        // A chance of 100 rolls Y1: storage goes from 100 to 120 and cash from 10,000 to 9,900.
        ev.SetDailyEventInfo(Event(100));
        ev.OnEnter();
        Assert.Contains("Result/Text: Y1", Run("click EventYes"));
        Assert.Equal(120, P.maxMarketCount);
        Assert.Equal(9_900, P.cashMoney);
        // A chance of 0 gives Y2: reputation goes from 10 to 15, five of good 1003 are added, and
        // cash falls to 9,800.
        ev.SetDailyEventInfo(Event(0));
        ev.OnEnter();
        Assert.Contains("Result/Text: Y2", Run("click EventYes"));
        Assert.Equal(15, P.reputation);
        Assert.Equal(5, P.ownItems[1003].itemNum);
        Assert.Equal(9_800, P.cashMoney);
        var e = Event(100);
        e.Y2Action = null;
        // As an other event without Y2, it shows no No option; Yes still takes the 100 but closes
        // the panel without adding storage.
        ev.SetOtherEventInfo(e);
        ev.OnEnter();
        Assert.False(ev.noBtn.activeSelf || ev.NoCost.isActiveAndEnabled);
        Run("click EventYes");
        Assert.False(Shown<EventPanel>());
        Assert.Equal(9_700, P.cashMoney);
        Assert.Equal(120, P.maxMarketCount);
    }

    [Fact]
    public void ADEventPanel_999GrantsTotalOverTenPlus100000_1000AddsStorage()
    {
        Start();
        SetCash(1_010_000);
        var ad = Panel<ADEventPanel>();
        // Event 4 grants 100,000 plus a tenth of the total, 100,000 + 101,000 = 201,000, so cash
        // reaches 1,211,000; event 5 adds 20 storage.
        ad.SetInfo(Table<adEventData>.Find(4));
        ad.OnEnter();
        Assert.Contains("Award: 金钱 + 201000", Run("wait 0"));
        Run("click AdEventOK");
        Assert.Equal(1_211_000, P.cashMoney);
        ad.SetInfo(Table<adEventData>.Find(5));
        ad.OnEnter();
        Run("click AdEventOK");
        Assert.Equal(120, P.maxMarketCount);
        Assert.False(Shown<ADEventPanel>());
    }

    [Fact]
    public void EventManager_FourEndingThresholds_ElseDaily_ThenOfferByReputation()
    {
        Start();
        var em = EventManager.Instance;
        var desc = Panel<EndingTipPanel>().descTip;
        void Check(EventManager.EventType t) { em.checkingEventType = t; em.CheckEvent(); }
        // Each ending threshold is tried alone (a total of 100,000,000, reputation 1500, level 4,
        // rank 3), each shows its own text, and the last leaves the type at none.
        P.totleMoney = 100_000_000;
        Check(EventManager.EventType.ending);
        Assert.Equal("腰缠万贯的你决定进贡宝物给国王", desc.text);
        P.totleMoney = 0;
        P.reputation = 1500;
        Check(EventManager.EventType.ending);
        Assert.Equal("你的名声无人不知，国王特批你进堡密会", desc.text);
        P.reputation = 4;
        P.level = 4;
        Check(EventManager.EventType.ending);
        Assert.Equal("神出鬼没的你悄悄的摸进了国王的城堡", desc.text);
        P.level = 0;
        P.Official = 3;
        Check(EventManager.EventType.ending);
        Assert.Equal("晨会开完后，你单独留了下来", desc.text);
        Assert.Equal(EventManager.EventType.none, em.checkingEventType);
        Assert.False(Shown<EventPanel>());
        P.Official = 0;
        // Below all four thresholds the daily event shows; checking again with reputation 4 brings
        // the bad-name offer, while reputation 5 brings the ad event.
        Check(EventManager.EventType.ending);
        Assert.True(Shown<EventPanel>());
        em.CheckEvent();
        Assert.Contains("听闻你的名声太差了", Panel<ADPanel>().desc.text);
        Assert.False(Shown<ADEventPanel>());
        P.reputation = 5;
        Check(EventManager.EventType.ad);
        Assert.True(Shown<ADEventPanel>());
    }

    [Fact]
    public void Talents_Locked_CostTaken_TooFewPoints_FiveVideosADay_Maxed_RedPoint()
    {
        Start();
        PlayerPrefs.SetInt("SkillGuide", 1);
        var data = GameManager.talentData;
        Run("click TalentBtn");
        // A talent locked behind another refuses the upgrade and leaves level 0 and 100 points.
        Assert.Contains("Tip: 需要先学会身强体壮", Run("click TalentItem (8)"));
        Run("click talentOK");
        Assert.Equal((0, 100), (data.talent[1009].Level, data.talentPoint));
        Run("click TalentItem (3)", "click talentOK");
        Assert.Equal((1, 0), (data.talent[1004].Level, data.talentPoint));
        Assert.False(Panel<MainGamePanel>().skillRedPoint.activeSelf);
        // Video counts are kept per day under a key made of today's date. At 4 of 5, one more
        // lifts the points from 0 to 500, lights the red point again and hides the offer.
        PlayerPrefs.SetInt(DateTime.Now.Date + "WatchAdsTimes", 4);
        Assert.Contains("Times: 次数(4/5)", Run("click TalentItem (4)", "click talentOK"));
        Run("click WatchForPoints");
        Assert.Equal(500, data.talentPoint);
        Assert.True(Panel<MainGamePanel>().skillRedPoint.activeSelf);
        Assert.False(Panel<TalentSystemPanel>().adsObj.activeSelf);
        Run("click TalentItem (4)", "click talentOK");
        Assert.Contains("Line1005/Text: —", Run("show"));
        data.talentPoint = 0;
        Assert.Contains("Times: 次数(5/5)", Run("click TalentItem (3)", "click talentOK"));
        Assert.Contains("GameTip/Text: 明天再来吧", Run("click WatchForPoints"));
        Assert.Equal(0, data.talentPoint);
        // Level 3 is the top: the tip says the talent is maxed and the OK button hides.
        data.talent[1001].Level = 3;
        Assert.Contains("Tip: 已经满级", Run("click TalentItem"));
        Assert.False(Panel<TalentTipsPanel>().okObj.activeSelf);
        // One talent still at 0 with 400 points lights the red point, even with the rest maxed.
        foreach (var t in data.talent.Values) t.Level = 3;
        data.talent[1014].Level = 0;
        data.talentPoint = 400;
        Panel<MainGamePanel>().SkillRedPointSet();
        Assert.True(Panel<MainGamePanel>().skillRedPoint.activeSelf);
    }

    [Fact]
    public void Records_OneTierCodePerThresholdReached_SavedWithTheGame()
    {
        Start();
        // Level 4, reputation 500, rank 1 and 10,000,000 in cash give tiers 3, 3, 2 and 2, with
        // six record lines keyed by id; the tier and the lines survive a save and reload.
        P.level = 4;
        P.reputation = 500;
        P.Official = 1;
        SetCash(10_000_000);
        var r = RecordManager.Instance;
        Assert.Equal(new[] { 3, 3, 2, 2 }, new[] { r.maxGoldCode, r.maxlevelCode, r.maxreputationCode, r.maxofficialCode });
        Assert.Equal("18岁时，总资产达到10,000,000", r.recordString[2]);
        Assert.Equal("18岁时，等级达到4", r.recordString[12]);
        Assert.Equal(6, r.recordString.Count);
        Run("click SaveBtn");
        Start();
        Assert.Equal(3, RecordManager.Instance.maxGoldCode);
        Assert.Equal("18岁时，名声达到500", RecordManager.Instance.recordString[21]);
    }

    [Fact]
    public void AdOffers_FreeMoneyIs100000PlusTotalOverTen_FiveAtMost_Reputation20()
    {
        // The free money pays 100,000 plus a tenth of the 1,010,000 total. The fifth use removes
        // the button, and the reputation offer adds 20 to the starting 10.
        Start();
        SetCash(1_010_000);
        Assert.Contains("看了就给你钱 / 201,000", Run("click FreeMoneyBtn"));
        Assert.Contains("adCount: 免费加钱 / (1/5)", Run("click AdOK"));
        Assert.Equal(1_211_000, P.cashMoney);
        P.adCount = 4;
        Run("click FreeMoneyBtn", "click AdOK");
        Assert.False(GameObject.Find("FreeMoneyBtn"));
        Run("click AddReputationBtn");
        Assert.Equal(30, P.reputation);
    }
}
