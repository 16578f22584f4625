/*
 * Draws one achievement cell. The PlayerPrefs key "Achievement" plus the ID decides the earned
 * state, which selects the icon variant and background, and a click sends the achievement's
 * description to TaskPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskItem : MonoBehaviour
{
    public Image Icon;
    public Button tipsBtn;
    public Image achievementName;

    int ItemId;
    public Image bg;
    public Sprite bgSprite;

    public void InitTaskItem(int id)
    {
        ItemId = id;

        // Any positive stored value counts as earned.
        var earned = PlayerPrefs.GetInt("Achievement" + id, 0) > 0;

        // Sprite names are the trimmed achievementName plus _A when earned, _D when not earned,
        // and _T for the title image.
        var resImgName = Table<achievementData>.Find(ItemId).achievementName.Trim();
        if (earned)
        {
            this.Icon.sprite = Resources.Load<Sprite>("achievement/" + resImgName + "_A");
            bg.sprite = bgSprite;
        }
        else
        {
            this.Icon.sprite = Resources.Load<Sprite>("achievement/" + resImgName + "_D");
        }

        Icon.SetNativeSize();

        achievementName.sprite = Resources.Load<Sprite>("achievement/" + resImgName + "_T");
        achievementName.SetNativeSize();
    }

    public void OnBtnClick()
    {
        var logicInfo = Table<achievementData>.Find(ItemId).achievementLogic;
        // When isShow is "no", the description is replaced with "???".
        if (Table<achievementData>.Find(ItemId).isShow.Equals("no"))
        {
            logicInfo = "???";
        }
        UIManager.ins.GetPanel<TaskPanel>().ShowInfo(logicInfo);
    }
}
