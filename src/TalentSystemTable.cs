/// <summary>
/// One talent row; depletion and value hold one colon-separated entry per level.
/// </summary>
public class TalentSystemTable
{
    public int ID;
    public string name;
    public int leafID;//1 = 分支第一个
    public string depletion;//各等级升级消耗，冒号分隔
    public string value;//各等级数值，冒号分隔
    public int maxLevel;
    public string desc;
    public string lockDesc;
}
