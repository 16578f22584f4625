using UnityEngine;

public class MarketItem
{
    public enum State
    {
        normal,
        xuekui,//暴跌
        xuezhaun,//暴涨
    }

    public shopItemData _shopItemData;
    public decimal price;
    public State state;

    /// <summary>
    /// 10% a crash (0.3..0.5 of the lowest price), 10% a boom (2..4 times the highest), else inside the range.
    /// </summary>
    public MarketItem(shopItemData data)
    {
        _shopItemData = data;
        int roll = Random.Range(0, 100);
        state = roll < 10 ? State.xuekui : roll < 20 ? State.xuezhaun : State.normal;
        if (state == State.xuekui)
            price = (int)(data.minPrice * Random.Range(0.3f, 0.5f));
        else if (state == State.xuezhaun)
            price = (int)(data.maxPrice * Random.Range(2f, 4f));
        else
            price = Random.Range(data.minPrice, data.maxPrice + 1);
    }
}
