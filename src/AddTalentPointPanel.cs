/*
 * Offers talent points for watching a rewarded ad, at most 5 times a day. The count is stored in
 * PlayerPrefs under a key built from today's date, so each new date starts again from 0.
 */
using UnityEngine.UI;
using System;

public class AddTalentPointPanel : BasePanel
{
    public Text limitTimes;
    public Text Number;
    private int watchAdsTimes;
    private int AddPointNumber;

    public override void SetInfomation(object[] args)
    {        
        OnStart(null);
        transform.SetAsLastSibling();
        watchAdsTimes = UnityEngine.PlayerPrefs.GetInt(DateTime.Now.Date.ToString() + "WatchAdsTimes", 0);
        limitTimes.text = string.Format("次数({0}/5)",watchAdsTimes);
        // Each earlier view raises the reward by 50: with 2 views today, 300 + 2 * 50 = 400
        // points.
        AddPointNumber = 300 + watchAdsTimes * 50;
        Number.text = AddPointNumber.ToString();
    }

    public override void OnExit()
    {
        OnEnd(null);
    }

    public void OnAddTalentPointClick()
    {
        if (watchAdsTimes >= 5)
        {
            gameObject.SetActive(false);
            GameTip.ShowTip("明天再来吧");
        }
        else
        {
            AdManager.Instance.ShowRewardAD(() =>
            {
                // AddPointNumber is not recomputed here, so this grant uses the amount that was
                // shown when the panel opened.
                watchAdsTimes++;
                UnityEngine.PlayerPrefs.SetInt(DateTime.Now.Date.ToString() + "WatchAdsTimes", watchAdsTimes);
                GameManager.talentData.talentPoint += AddPointNumber;
                UIManager.ins.GetPanel<MainGamePanel>().SkillRedPointSet();
                UIManager.ins.GetPanel<TalentSystemPanel>().InitTalentSystemPanel();
                AdManager.Event("ad_skillAdd", GameManager.playerData.currentAge.ToString(), string.Empty);
                OnExit();
            });
        }
    }
}
