/*
 * Shows the talent tree: the point total, every talent cell, the connector lines and an ad button
 * for extra points. SetInfomation opens the panel, refreshes it through InitTalentSystemPanel, and
 * on the first opening starts the skill guide. TalentTipsPanel calls InitTalentSystemPanel again
 * after each upgrade. On exit, a rating panel may be shown at most once per day before the panel
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentSystemPanel : BasePanel
{
    /// <summary>
    /// linesId[i] is the talent whose level lights lines[i]; the arrays are matched by index, so
    /// linesId needs at least lines.Length entries.
    /// </summary>
    public int[] linesId = { 1002, 1003, 1005, 1006, 1007, 1009, 1010, 1012, 1013, 1014 };
    public GameObject adsObj;
    public Text point;
    public Text AdsAddPoint;
    public Image[] lines;
    public GameObject skillLightBtn;

    /// <summary>
    /// Today's watch count, loaded from PlayerPrefs in InitTalentSystemPanel.
    /// </summary>
    private int adsTimes;

    public override void SetInfomation(object[] args)
    {
        base.OnStart();
        InitTalentSystemPanel();
        //技能引导：第一次打开技能面板时
        if (PlayerPrefs.GetInt("SkillGuide", 0) == 0)
        {
            PlayerPrefs.SetInt("SkillGuide", 1);
            NewGuideTipsPanel guide = UIManager.ins.GetPanel<NewGuideTipsPanel>();
            guide.isGuidSkill = true;
            guide.nowIndex = 0;
            guide.OnEnter();
        }
    }

    void Start()
    {
        // The same check as InitTalentSystemPanel: ads on and fewer than five watches today.
        adsObj.SetActive(AdManager.Instance.HasAds && adsTimes < 5);
    }

    public override void OnExit()
    {
        if (PlayerPrefs.GetInt("hasRate", 0) == 0 && TJCfg.adOpen)
        {
            // The stored day of the month limits the prompt to once per day while no rating is
            // recorded; the -1 default makes the first exit qualify.
            if (System.DateTime.Now.Day != PlayerPrefs.GetInt("showRateDay", -1))
            {
                PlayerPrefs.SetInt("showRateDay", System.DateTime.Now.Day);
                UIManager.ins.GetPanel<CommitPanel>().OnEnter();
            }
        }

        base.OnEnd();
    }

    public void InitTalentSystemPanel()
    {
        transform.SetAsLastSibling();

        point.text = "技能点:" + string.Format("{0:n0}", GameManager.talentData.talentPoint);

        // The key contains today's date, so the count starts again at 0 each new day.
        adsTimes = PlayerPrefs.GetInt(System.DateTime.Now.Date.ToString() + "WatchAdsTimes", 0);
        adsObj.SetActive(AdManager.Instance.HasAds && adsTimes < 5);
        // The reward grows by 50 per watch: 0 watches gives 300, 4 watches give 500.
        AdsAddPoint.text = (adsTimes * 50 + 300).ToString();


        // GetComponentsInChildren skips inactive children by default.
        TalentItem[] items = GetComponentsInChildren<TalentItem>();
        foreach (var item in items)
            item.InitTalentItem();

        RefreshLines();
    }

    void RefreshLines()
    {
        for (int i = 0; i < lines.Length; i++)
        {
            // A line is shown once its talent reaches level 1.
            lines[i].gameObject.SetActive(GameManager.talentData.talent[linesId[i]].Level > 0);
        }
    }


    public void OnAddTalentPointClick()
    {
        UIManager.ins.GetPanel<AddTalentPointPanel>().SetInfomation();
    }
}
