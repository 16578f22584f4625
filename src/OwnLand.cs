/// <summary>
/// A land holding; SetTotleMoney values it at hold times the land's current price.
/// </summary>
public class OwnLand
{
    public int id;
    public decimal cost;
    public int hold;
    public int buyAge;

    public OwnLand(int id, decimal cost, int hold, int buyAge)
    {
        this.id = id;
        this.cost = cost;
        this.hold = hold;
        this.buyAge = buyAge;
    }
}
