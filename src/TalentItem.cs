/*
 * Draws one talent cell from its level in the saved talent data, and opens the tips panel for that
 * talent when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentItem : MonoBehaviour
{
    public int talentId;
    public Text level;
    public Image icon;
    public Image BG;
    public Sprite[] bgSprite;

    public void InitTalentItem()
    {
        // talentId must be a key in the talent dictionary, or the indexer throws.
        int currentLv = GameManager.talentData.talent[talentId].Level;
        var talentTable = Table<TalentSystemTable>.Find(talentId);

        // Level 0 counts as unlearned and uses the Dark icon folder with bgSprite[0]; any higher
        // level uses the Color folder with bgSprite[1].
        if (currentLv > 0)
        {
            icon.sprite = Resources.Load<Sprite>("Sprite/TalentSystem/Color/" + talentTable.name);
            BG.sprite = bgSprite[1];
        }
        else
        {
            icon.sprite = Resources.Load<Sprite>("Sprite/TalentSystem/Dark/" + talentTable.name);
            BG.sprite = bgSprite[0];
        }

        icon.SetNativeSize();

        level.text = currentLv.ToString();
    }

    public void OnClick()
    {
        UIManager.ins.GetPanel<TalentTipsPanel>().SetInfomation(talentId);
    }
}
