/// <summary>
/// One row of Resources/Data/achievementData.json when loaded through Table.
/// </summary>
public class achievementData
{
    public int ID;
    public string achievementName;
    public string achievementLogic;
    public string isShow;
}
