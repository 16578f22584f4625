/// <summary>
/// A held good; PlayerData.Buy keeps price as the weighted average paid.
/// </summary>
public class OwnItem
{
    public int id;
    public string name;
    public int itemNum;
    public decimal price;//平均买入价
}
