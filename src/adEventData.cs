/// <summary> 奇遇表的一行；specialID 为 "id:数量"，999 为按总资产给钱，1000 为仓库 </summary>
public class adEventData
{
    public int ID;
    public string desc;
    public int money;
    public int reputation;
    public int level;
    public int official;
    public string special;
    public string specialID;
}
