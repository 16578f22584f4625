/*
 * Lets the player buy extra storage slots for cash, up to the next multiple of 100, with the
 * amount picked on a slider. SetInfo works out the most the player can both buy and afford, and
 * its slider listener keeps currentChoice and the cost label in step. Buy then charges the
 * discounted cost or, with nothing chosen, may open ADPanel's coin offer. FreeAdd grants 20 slots
 * through a rewarded ad instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyMarketPanel : BasePanel
{
    public Text costText;
    public Slider slider;
    public  Text currentText;
    public GameObject adsObj;
    /// <summary>
    /// Slot count chosen on the slider. Buy reads it, so it must stay in step with the label.
    /// </summary>
    private int currentChoice;
    private decimal price = 0;
    public void CloseBtnClick()
    {
        OnExit();
    }

    public override void OnEnter()
    {
        adsObj.SetActive(AdManager.Instance.HasAds);
        SetInfo();
        OnStart();
    }

    public override void OnExit()
    {
        OnEnd();
    }
    public void SetInfo()
    {
        // Purchases are capped at the next multiple of 100. For example, 250 slots allow 50 more,
        // and exactly 300 allows a full 100.
        int maxCanCreateCount = 100 - GameManager.playerData.maxMarketCount % 100;
        // The price per slot comes from the current total's band, so a whole batch is priced at
        // the band it starts in: from 250, all 50 cost 20000 each.
        price = GetCurrentPrice(GameManager.playerData.maxMarketCount);
        slider.onValueChanged.RemoveAllListeners();
        // If the full batch is unaffordable, the cap drops to what cash covers, truncated: 500000
        // cash at 20000 each allows 25.
        if (maxCanCreateCount * price > GameManager.playerData.cashMoney)
        {
            maxCanCreateCount = (int)(GameManager.playerData.cashMoney / price);
            slider.value = 1;
        }
        currentChoice = maxCanCreateCount;
        currentText.text = currentChoice.ToString();
        
        // Talent 1002 is read as a percent discount, so a stored "10" gives a factor of 0.9.
        float reduce = 1 - float.Parse(TalentSystemData.GetValueByID(1002)) * 0.01f;

        costText.text = "需要消耗现金" + string.Format("{0:n0}", (float)(currentChoice * price) * reduce);
        slider.onValueChanged.AddListener((float value) =>
        {
            // The slider value scales the cap and is truncated, e.g. a cap of 25 at 0.5 gives 12.
            currentChoice = (int)(maxCanCreateCount * value);
            currentText.text = currentChoice.ToString();
            costText.text = "需要消耗现金" + string.Format("{0:n0}", (float)(currentChoice * price) * reduce);
        });
    }
    public void Buy()
    {
        if (Closing)
            return;
        if (currentChoice > 0)
        {
            AdManager.Event("marketAdd");
            GameManager.playerData.maxMarketCount += currentChoice;
            float reduce = 1 - float.Parse(TalentSystemData.GetValueByID(1002)) * 0.01f;
            // Uses the same discount factor as the label. The charge is computed in float and
            // converted back to decimal, so it carries float precision.
            GameManager.playerData.cashMoney -= (decimal)((float)price * reduce * currentChoice);
            UIManager.ins.GetPanel<MainGamePanel>().UpdateCangkuCount(true);
            UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
        }
        else
        {
            // With nothing chosen, after 5 paid coin ads only a shortage tip is shown. Otherwise
            // the coin ad offer opens if ads exist.
            if (GameManager.playerData.adCount >= 5)
            {
                GameTip.ShowTip("资金不足");
            }
            else
            {
                if (AdManager.Instance.HasAds)
                {
                    AdManager.Event("show_moneyAdd");
                    UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.GetCoin);
                    UIManager.ins.GetPanel<ADPanel>().OnEnter();
                }
            }
        }
        // The panel closes after every Buy, whether or not anything was bought.
        OnExit();
    }
    public void FreeAdd()
    {
        AdManager.Instance.ShowRewardAD(() => {
            GameManager.playerData.maxMarketCount += 20;
            UIManager.ins.GetPanel<MainGamePanel>().UpdateCangkuCount(true);
            CloseBtnClick();
            AdManager.Event("ad_marketAdd");
        });
    }

    /// <summary>
    /// Price per slot in bands of 100: free below 100, then 10000, doubling each band up to 2560000
    /// from 900 on.
    /// </summary>
    public decimal GetCurrentPrice(int currentCount)
    {
        if (currentCount < 100)
        {
            return 0;
        }
        else if(currentCount < 200)
        {
            return 10000;
        }
        else if (currentCount < 300)
        {
            return 20000;
        }
        else if (currentCount < 400)
        {
            return 40000;
        }
        else if (currentCount < 500)
        {
            return 80000;
        }
        else if (currentCount < 600)
        {
            return 160000;
        }
        else if (currentCount < 700)
        {
            return 320000;
        }
        else if (currentCount < 800)
        {
            return 640000;
        }
        else if (currentCount < 900)
        {
            return 1280000;
        }
        else
        {
            return 2560000;
        }
    }
}
