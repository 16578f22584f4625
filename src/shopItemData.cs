/// <summary>
/// A market good; MarketItem draws normal prices from minPrice to maxPrice inclusive.
/// </summary>
public class shopItemData
{
    public int ID;
    public string name;
    public string lowtext;//暴跌时的市场消息
    public string hightext;//暴涨时的市场消息
    public int minPrice;
    public int maxPrice;
}
