/*
 * The player's run state: cash, stats, owned goods and lands, and each land's current price,
 * seeded from the land table's base line at construction. Buy merges a purchase into the owned
 * good and refreshes the main panel. GetLeftSpace measures free storage against maxMarketCount,
 * SetTotleMoney values everything, and the Test methods clamp stats at zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class PlayerData
{
    public decimal cashMoney = 10000;
    public decimal totleMoney;
    public decimal maxMoney;
    public int maxMoneyAge;
    public int currentAge = 18;
    public int maxAge = 70;
    public int reputation = 10;
    public int level;
    public int Official;
    public int adCount;
    public int maxMarketCount = 100;
    public Dictionary<int, OwnItem> ownItems = new Dictionary<int, OwnItem>();
    public Dictionary<int, OwnLand> ownLands = new Dictionary<int, OwnLand>();
    public Dictionary<int, double> landPrices = new Dictionary<int, double>();

    public PlayerData()
    {
        foreach (LandTable land in Table<LandTable>.values)
        {
            landPrices[land.ID] = land.priceBaseLine;
        }
    }

    public void Buy(int id, decimal price, int count)
    {
        if (!ownItems.TryGetValue(id, out OwnItem item))
        {
            item = ownItems[id] = new OwnItem { id = id, name = Table<shopItemData>.Find(id).name };
        }
        // Weighted average of old and new units: 10 at 100 plus 10 at 130 gives 20 at 115. A count
        // of 0 on a new good divides decimal zero by zero and throws.
        item.price = (item.price * item.itemNum + price * count) / (item.itemNum + count);
        item.itemNum += count;
        cashMoney -= price * count;
        UIManager.ins.GetPanel<MainGamePanel>().RefreshOwnItem();
    }

    public int GetLeftSpace()
    {
        // Counts units, not kinds: 30 of one good and 20 of another leave 50 of 100.
        return maxMarketCount - ownItems.Values.Sum(item => item.itemNum);
    }

    /// <summary>
    /// Cash, goods at this year's price (the price paid when not on the market) and lands at their price.
    /// </summary>
    public void SetTotleMoney(Dictionary<int, MarketItem> marketItems)
    {
        totleMoney = cashMoney;
        foreach (OwnItem item in ownItems.Values)
        {
            totleMoney += item.itemNum * (marketItems.TryGetValue(item.id, out MarketItem market) ? market.price : item.price);
        }
        foreach (OwnLand land in ownLands.Values)
        {
            totleMoney += land.hold * (decimal)landPrices[land.id];
        }
    }

    public void TestReputation()
    {
        reputation = Math.Max(0, reputation);
    }

    public void Testlevel()
    {
        level = Math.Max(0, level);
    }

    public void TestOfficial()
    {
        Official = Math.Max(0, Official);
    }
}
