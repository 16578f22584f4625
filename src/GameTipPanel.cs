/*
 * Shows a land's icon, name and description from the land table for the boxed int ID passed as the
 * first argument; the panel is opened before its fields are filled.
 */
using UnityEngine.UI;
public class GameTipPanel : BasePanel
{
    public Image cityIcon;
    public Text cityName;
    public Text cityInfo;
    private int ID;

    public override void SetInfomation(params object[] args)
    {
        OnStart(null);
        ID = (int)args[0];
        ShowInfo();
    }

    public override void OnExit()
    {
        OnEnd(null);
    }

    private void ShowInfo()
    {
        LandTable landTable = Table<LandTable>.Find(ID);
        cityIcon.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("Sprite/CityName/" + ID);
        cityIcon.SetNativeSize();
        cityName.text = landTable.name;
        cityInfo.text = landTable.desc;
    }
}
