/*
 * Tracks life milestones for the ending story. Check compares total assets, level, reputation and
 * official rank against fixed tiers, writing a line with the current age for each newly passed
 * tier. SaveData writes the codes and lines to PlayerPrefs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Life records for the story ending: each stat's code is 1 + the number of its tiers reached.
/// </summary>
public class RecordManager : MonoBehaviour
{
    public static RecordManager Instance;
    public int maxGoldCode = 1;
    public int maxlevelCode = 1;
    public int maxreputationCode = 1;
    public int maxofficialCode = 1;
    public Dictionary<int, string> recordString = new Dictionary<int, string>();
    public List<string> kingEvent = new List<string>();

    static readonly string[] names = { "总资产", "等级", "名声", "官职" };
    static readonly double[][] tiers = { new double[] { 1000000, 10000000, 100000000 }, new double[] { 2, 4 }, new double[] { 500, 1500 }, new double[] { 1, 3 } };
    static readonly string[] keys = { "maxGoldCode", "maxlevelCode", "maxreputationCode", "maxofficialCode", "recordString" };

    private void Awake()
    {
        Instance = this;
    }

    public void Check()
    {
        PlayerData p = GameManager.playerData;
        // totleMoney is only current after SetTotleMoney has run.
        maxGoldCode = Raise(0, maxGoldCode, (double)p.totleMoney);
        maxlevelCode = Raise(1, maxlevelCode, p.level);
        maxreputationCode = Raise(2, maxreputationCode, p.reputation);
        maxofficialCode = Raise(3, maxofficialCode, p.Official);
    }

    // recordString key: kind * 10 + tier code
    int Raise(int kind, int code, double value)
    {
        // A code is the next tier to test, so code 1 tests the first entry. Level 5 with code 1
        // passes 2 and 4, writes keys 11 and 12 and returns 3. The loop stops at the table's end,
        // so a code never exceeds length + 1 and never decreases.
        for (; code <= tiers[kind].Length && value >= tiers[kind][code - 1]; code++)
        {
            recordString[kind * 10 + code] = string.Format("{0}岁时，{1}达到{2:n0}", GameManager.playerData.currentAge, names[kind], tiers[kind][code - 1]);
        }
        return code;
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt(keys[0], maxGoldCode);
        PlayerPrefs.SetInt(keys[1], maxlevelCode);
        PlayerPrefs.SetInt(keys[2], maxreputationCode);
        PlayerPrefs.SetInt(keys[3], maxofficialCode);
        // The int dictionary keys become JSON property names.
        PlayerPrefs.SetString(keys[4], JsonConvert.SerializeObject(recordString));
    }

    /// <summary>
    /// Removes the saved records and clears the current ones, so a new game starts from none.
    /// </summary>
    public static void DeleteData()
    {
        foreach (string key in keys)
        {
            PlayerPrefs.DeleteKey(key);
        }
        Instance.maxGoldCode = Instance.maxlevelCode = Instance.maxreputationCode = Instance.maxofficialCode = 1;
        Instance.recordString.Clear();
    }
}
