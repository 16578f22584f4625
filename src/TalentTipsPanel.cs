/*
 * Shows one talent's details and buys its next level. SetInfomation reads the talent ID from
 * args[0], and Init sets the locked, upgradable or maxed state. OnOKClick spends points, raises
 * the level, saves, and refreshes the talent and main panels; if points are short, it opens the
 * add-points panel instead. Init sets needPoint and locked and OnOKClick reads them, so Init must
 * run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentTipsPanel : BasePanel
{
    public GameObject costItem;
    public GameObject cancleObj;
    public GameObject okObj;

    public Text title, number, tips1;

    private int ID;
    private int needPoint;
    private bool locked;

    public override void SetInfomation(object[] args)
    {
        base.OnStart();

        this.ID = (int)args[0];

        this.Init();
    }

    void Init()
    {
        transform.SetAsLastSibling();

        var talentTable = Table<TalentSystemTable>.Find(ID);
        title.text = talentTable.name;
        // A talent is open if it is leaf 1 or the talent with the previous ID has a level; for
        // example, 1003 needs 1002 at level 1 or higher. ID - 1 must exist in the dictionary.
        if (talentTable.leafID == 1 || (talentTable.leafID != 1 && GameManager.talentData.talent[ID - 1].Level > 0))
        {
            this.locked = false;
            costItem.SetActive(true);

            var currentLevel = GameManager.talentData.talent[ID].Level;

            // The cost of the next level is the depletion entry at the current level, so
            // "100:200:300" at level 1 costs 200.
            this.needPoint = int.Parse(talentTable.depletion.Split(':')[currentLevel]);
            number.text = needPoint.ToString();

            var valueSplit = talentTable.value.Split(':');

            // Levels run from 0 to maxLevel-1; below the top, the value string needs entries up to
            // currentLevel+1.
            if (currentLevel < talentTable.maxLevel - 1)
            {
                // The {0} slot in desc receives a new line plus "old->new" values formatted with
                // thousands separators.
                tips1.text = string.Format(talentTable.desc, "\n" + string.Format("{0:n0}", float.Parse(valueSplit[currentLevel])) + "->" + string.Format("{0:n0}", float.Parse(valueSplit[currentLevel + 1])));
                okObj.SetActive(true);
            }
            else
            {
                costItem.SetActive(false);
                okObj.SetActive(false);
                tips1.text = "已经满级";
            }
        }
        else
        {
            this.locked = true;
            costItem.SetActive(false);

            tips1.text = talentTable.lockDesc;
            okObj.SetActive(true);
        }

        // Cancel is hidden while locked, so OK alone closes the panel.
        cancleObj.SetActive(!locked);
    }

    public override void OnExit()
    {
        base.OnEnd();
    }

    public void OnOKClick()
    {
        if (!locked)
        {
            if (GameManager.talentData.talentPoint >= this.needPoint)
            {
                AdManager.Event("skill", ID.ToString(), string.Empty);
                // Points are deducted before the level rises, and Init re-runs so the next cost is
                // ready before the other panels refresh and the data is saved.
                GameManager.talentData.talentPoint -= needPoint;
                UIManager.ins.GetPanel<MainGamePanel>().SkillRedPointSet();
                GameManager.talentData.talent[ID].Level += 1;
                this.Init();
                UIManager.ins.GetPanel<TalentSystemPanel>().InitTalentSystemPanel();
                MainGamePanel.SaveTalentData();

                UIManager.ins.GetPanel<MainGamePanel>().InitLandItem();

                // The panel is hidden directly rather than through OnExit.
                transform.gameObject.SetActive(false);
            }
            else
            {
                // When points are short, this panel closes and the add-points panel opens.
                this.OnExit();
                UIManager.ins.GetPanel<AddTalentPointPanel>().SetInfomation();
            }
        }
        else
        {
            this.OnExit();
        }
    }
}
