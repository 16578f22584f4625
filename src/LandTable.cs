/// <summary>
/// One row of the land table; PlayerData seeds each land's current price from priceBaseLine by ID.
/// </summary>
public class LandTable
{
    public int ID;
    public string name;
    public string desc;
    public int firstBuy;
    public int startTax;
    public float taxRate;
    public float flowMin;
    public float flowMax;
    public float priceBaseLine;
    public float priceMinRate;
    public int offcialUnlock;
    public string specialEvent;
    public string specialID;//"编号:数量"
}
