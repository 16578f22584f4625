/*
 * Fills one land row and chooses which of four child views it shows. An owned land shows the
 * buy/sell view once currentAge reaches its buy age plus the table's startTax, and before that a
 * cooldown view with the years left. An unowned land shows the create view if the player's
 * official rank reaches offcialUnlock, and otherwise a locked view naming that rank. The buttons
 * pass the stored id to BuyLandPanel, LandExchangePanel (false to buy, true to sell) or
 * GameTipPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LandItem : MonoBehaviour
{
    public Image icon;
    public Text price;
    public Text cost;
    public Text hold;
    public Text rate;
    public Text landName;
    public Text LockedTips;
    public Text coldTxt;
    private int id;
    public GameObject BuyAndSellObj;
    public GameObject CreateLandObj;
    public GameObject LockedLandObj;
    public GameObject ColdLandObj;

    #region 初始化
    public void InitLandItem(int ID)
    {
        // These stay 0 for an unowned land, so its row shows 0.00 cost and 0 held.
        decimal tempCost = 0;
        int tempHold = 0;
        id = ID;
        LandTable landTab = Table<LandTable>.Find(ID);
        if (GameManager.playerData.ownLands.ContainsKey(ID))
        {
            tempCost = GameManager.playerData.ownLands[ID].cost;
            tempHold = GameManager.playerData.ownLands[ID].hold;
            int age = GameManager.playerData.ownLands[ID].buyAge;
            int waitAge = landTab.startTax;
            CreateLandObj.SetActive(false);
            LockedLandObj.SetActive(false);
            // For land bought at age 20 with startTax 3, the cooldown reads 3 years at age 20 and
            // trading opens at 23.
            if (GameManager.playerData.currentAge >= age + waitAge)
            {
                BuyAndSellObj.SetActive(true);
                ColdLandObj.SetActive(false);

            }
            else
            {
                ColdLandObj.SetActive(true);
                BuyAndSellObj.SetActive(false);
                coldTxt.text = "领地赴任时间\n" + (age + waitAge - GameManager.playerData.currentAge) + "年";
            }

        }
        else if (GameManager.playerData.Official >= Table<LandTable>.Find(id).offcialUnlock)
        {
            CreateLandObj.SetActive(true);
            BuyAndSellObj.SetActive(false);
            LockedLandObj.SetActive(false);
            ColdLandObj.SetActive(false);
        }
        else
        {
            LockedTips.text = string.Format("官职为{0}时\n解锁", Table<LandTable>.Find(id).offcialUnlock);
            LockedLandObj.SetActive(true);
            CreateLandObj.SetActive(false);
            BuyAndSellObj.SetActive(false);
            ColdLandObj.SetActive(false);

        }

        icon.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("Sprite/CityName/" + ID);
        icon.SetNativeSize();
        landName.text = landTab.name;
        // Uses the same yield formula as BuyLandPanel: the table rate as a percent plus talent
        // 1012's value.
        rate.text = (landTab.taxRate * 100 + float.Parse(TalentSystemData.GetValueByID(1012))).ToString("F1") + "%";
        price.text = string.Format("{0:n2}", GameManager.playerData.landPrices[ID]);
        if (GameManager.playerData.ownLands.ContainsKey(ID))
        {
            if (GameManager.playerData.ownLands[ID].hold > 0)
            {
                // Shows cost per unit held: a cost of 1800 over 60 units displays 30.00.
                cost.text = string.Format("{0:n2}", tempCost / GameManager.playerData.ownLands[ID].hold);
            }
            else
            {
                // With nothing held, the total cost is shown instead, so no division by zero takes
                // place.
                cost.text = string.Format("{0:n2}", tempCost);
            }
        }
        else
        {
            cost.text = string.Format("{0:n2}", tempCost);
        }


        hold.text = string.Format("{0:n0}", tempHold);
    }
    #endregion

    #region 按钮
    public void CreateBtnClick()
    {       
        UIManager.ins.GetPanel<BuyLandPanel>().SetInfomation(id);

    }

    public void BuyLand()
    {
        UIManager.ins.GetPanel<LandExchangePanel>().SetInfomation(id, false);
    }

    public void SellLand()
    {
        UIManager.ins.GetPanel<LandExchangePanel>().SetInfomation(id, true);
    }

    public void OnIconInfomationClick()
    {
        UIManager.ins.GetPanel<GameTipPanel>().SetInfomation(id);
    }
    #endregion
}
