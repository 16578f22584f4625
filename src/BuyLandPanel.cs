/*
 * Shows the purchase details of one land and buys its first share. SetInfomation fills the panel
 * from the land table and the current price. OnBuyLandBtnClick first checks the player's official
 * rank and allows a purchase only while no land is owned. It then either pays, records an OwnLand
 * and refreshes the main panel, or, when cash is short, offers a coin ad while fewer than 5 ads
 * have been used.
 */
using UnityEngine.UI;

public class BuyLandPanel : BasePanel
{
    public Image icon;
    public Text LandName;
    public Text tips1;
    public Text tips2;
    public Text buyNumbers;
    private int ID;
    private bool OnSell;

    #region 打开关闭面板
    public override void OnEnter()
    {
        OnStart(null);
    }

    public override void OnExit()
    {
        OnEnd(null);
    }

    public void OnCloSeClick()
    {
        OnExit();
    }
    #endregion

    /// <summary>
    /// 设置土地信息
    /// </summary>
    /// <param name="args">ID</param>
    public override void SetInfomation(params object[] args)
    {
        OnEnter();
        // args[0] must be a boxed int land ID; it is kept for OnBuyLandBtnClick.
        ID = (int)args[0];
        icon.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("Sprite/CityName/" + ID);
        icon.SetNativeSize();
        LandTable landTab = Table<LandTable>.Find(ID);
        LandName.text = landTab.name;
        tips1.gameObject.SetActive(true);
        tips2.gameObject.SetActive(true);
        buyNumbers.text = string.Format("{0:n0}", landTab.firstBuy);
        tips1.text = "初次购买领地必须花费" + string.Format("{0:n0}", GameManager.playerData.landPrices[ID] * landTab.firstBuy);
        // The yield is the table rate as a percent plus talent 1012's value: a taxRate of 0.05
        // with a talent value of "2" shows "7.0%".
        tips2.text = "预计" + landTab.startTax + "年后开始盈利，盈利率为" + (landTab.taxRate * 100 + float.Parse(TalentSystemData.GetValueByID(1012))).ToString("F1") + "%";
    }

    /// <summary>
    /// 创建领地按钮
    /// </summary>
    public void OnBuyLandBtnClick()
    {
        LandTable landTab = Table<LandTable>.Find(ID);
        if (landTab.offcialUnlock > GameManager.playerData.Official)
        {
            GameTip.ShowTip("官职等级不足");
            gameObject.SetActive(false);
            return;
        }

        if (GameManager.playerData.ownLands.Count == 0)
        {
            decimal firstCost = (decimal)GameManager.playerData.landPrices[ID] * landTab.firstBuy;
            if (GameManager.playerData.cashMoney >= firstCost)
            {
                // The cash deducted is the cost rounded to a whole number by F0 formatting, while
                // the OwnLand keeps the unrounded firstCost as its cost.
                decimal payNumber = decimal.Parse((GameManager.playerData.landPrices[ID] * landTab.firstBuy).ToString("F0"));
                GameManager.playerData.cashMoney -= payNumber;
                UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
                OwnLand ownLand = new OwnLand(ID, firstCost, landTab.firstBuy, GameManager.playerData.currentAge);
                GameManager.playerData.ownLands.Add(ID, ownLand);
                UIManager.ins.GetPanel<MainGamePanel>().InitLandItem();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
                AdManager.Event("territory", string.Empty, string.Empty);
            }
            else if (GameManager.playerData.adCount >= 5)
            {
                GameTip.ShowTip("资金不足");
            }
            else
            {
                AdManager.Event("show_moneyAdd", string.Empty, string.Empty);
                UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.GetCoin);
                UIManager.ins.GetPanel<ADPanel>().OnEnter();
            }
        }
        else
        {
            GameTip.ShowTip("已经有一块领地了");
        }
        // Reached on every path except a failed rank check, which hides the panel itself before
        // returning.
        gameObject.SetActive(false);
    }
}
