/*
 * Holds the player's talent points and a level for each talent ID. The constructor adds a level-0
 * entry for every talent table row and grants 100 starting points. GetValueByID picks the current
 * level's value from a colon-separated table string.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TalentSystemData
{
    public int addTalentPoint;
    public int talentPoint;
    [SerializeField]
    public Dictionary<int, Talent> talent = new Dictionary<int, Talent>();

    public TalentSystemData()
    {
        foreach (var item in Table<TalentSystemTable>.values)
        {
            talent.Add(item.ID, new Talent());
        }
        talentPoint = 100;
    }

    public static string GetValueByID(int talentID)
    {
        if (GameManager.talentData != null)
        {
            var level = GameManager.talentData.talent[talentID].Level;
            var talentTable = Table<TalentSystemTable>.Find(talentID);
            // The level indexes the split parts directly, so value "10:20:30" at level 1 returns
            // "20".
            return talentTable.value.Split(':')[level];
        }
        else
        {
            // With no loaded data, the level-0 value is returned.
            var talentTable = Table<TalentSystemTable>.Find(talentID);
            return talentTable.value.Split(':')[0];
        }
    }
}

[System.Serializable]
public class Talent
{
    public int Level;
}
