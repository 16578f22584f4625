/*
 * Buys more of, or sells, an owned land by an amount chosen on a slider. SetInfomation takes a
 * boxed int ID and a bool sell flag. It sets CanExchangeNumber to the amount held when selling, or
 * to the whole units the cash can buy when buying, and starts ExchangeNumber at that maximum. The
 * slider scales ExchangeNumber between 0 and the maximum and updates the preview.
 * OnExchangeBtnClick applies the trade to cash, hold and cost, then refreshes the main panel's
 * lands and money.
 */
using UnityEngine.UI;
using UnityEngine;
public class LandExchangePanel : BasePanel
{
    public Slider slider;
    public Image icon;
    public Text landName;
    public Text buyNumber;
    public Text exchangeType;
    public Text tips;
    private int ID;
    private bool OnSell;
    private int ExchangeNumber;
    private int CanExchangeNumber;
    public override void OnExit()
    {

        OnEnd(null);
    }
    private void Start()
    {
        slider.onValueChanged.AddListener((value) =>
        {
            OnSliderValueChanged(value);
        });
    }

    public override void SetInfomation(params object[] args)
    {
        // Setting the slider before ID and the counts are replaced may run OnSliderValueChanged
        // with the previous values; the assignments below then overwrite ExchangeNumber and the
        // texts.
        slider.value = 1;
        OnStart(null);
        ID = (int)args[0];
        icon.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("Sprite/CityName/" + ID);
        icon.SetNativeSize();
        OnSell = (bool)args[1];
        landName.text = Table<LandTable>.Find(ID).name;
        if (OnSell)
        {
            exchangeType.text = "卖出";
            CanExchangeNumber = GameManager.playerData.ownLands[ID].hold;
            float rate = float.Parse(TalentSystemData.GetValueByID(1014)) * 0.01f;
            decimal tempSellValue = (decimal)(GameManager.playerData.landPrices[ID] * (1+rate) * CanExchangeNumber);
            decimal tempProfit = tempSellValue - GameManager.playerData.ownLands[ID].cost;

            if (tempProfit > 0)
            {
                tips.text = "卖出可盈利" + string.Format("{0:n0}", tempProfit) + "\n卖出可获得" + string.Format("{0:n0}", tempSellValue);
            }
            else
            {
                // A profit that is not positive is printed with F0, which keeps its minus sign but
                // drops the grouping separators.
                tips.text = "卖出可盈利" + tempProfit.ToString("F0") + "\n卖出可获得" + string.Format("{0:n0}", tempSellValue);

            }
            buyNumber.text = CanExchangeNumber.ToString();
        }
        else
        {
            exchangeType.text = "投资";
            // Counts whole units only: 1000 cash at a price of 30 gives floor(33.3) = 33.
            CanExchangeNumber = (int)Mathf.Floor((float)((double)GameManager.playerData.cashMoney / GameManager.playerData.landPrices[ID]));
            tips.text = "最多可以买" + string.Format("{0:n0}", CanExchangeNumber) + "平方";
            buyNumber.text = CanExchangeNumber.ToString();
        }
        ExchangeNumber = CanExchangeNumber;
    }

    public void OnExchangeBtnClick()
    {
        if (OnSell)
        {
            // Proceeds are price * amount with talent 1014's percent added, rounded to a whole number with F0.
            decimal customValue = (decimal)(GameManager.playerData.landPrices[ID] * ExchangeNumber * (1 + float.Parse(TalentSystemData.GetValueByID(1014)) * 0.01f));
            GameManager.playerData.cashMoney += decimal.Parse(customValue.ToString("F0"));
            GameManager.playerData.ownLands[ID].hold -= ExchangeNumber;
            if (GameManager.playerData.ownLands[ID].hold <= 0)
            {
                // Selling the last unit empties ownLands entirely, not just this ID's entry.
                GameManager.playerData.ownLands.Clear();
            }
            else
            {
                // Cost falls in proportion to the share sold, with CanExchangeNumber being the
                // hold at opening: cost 3000, hold 100 and a sale of 40 remove 3000 / 100 * 40 =
                // 1200, leaving 1800.
                decimal customCost = decimal.Parse((GameManager.playerData.ownLands[ID].cost / CanExchangeNumber * ExchangeNumber).ToString("F0"));
                GameManager.playerData.ownLands[ID].cost -= customCost;
            }

        }
        else
        {
            // Buying expects ownLands to already contain ID; LandItem offers the buy option only
            // for owned land.
            decimal tempNumber = ExchangeNumber * (decimal)GameManager.playerData.landPrices[ID];
            GameManager.playerData.cashMoney -= tempNumber;
            GameManager.playerData.ownLands[ID].hold += ExchangeNumber;
            GameManager.playerData.ownLands[ID].cost += tempNumber;
        }

        UIManager.ins.GetPanel<MainGamePanel>().InitLandItem();
        UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
        OnExit();
    }

    private void OnSliderValueChanged(float value)
    {
        // Truncates toward zero: a maximum of 33 at slider value 0.5 gives 16.
        ExchangeNumber = (int)(CanExchangeNumber * value);
        buyNumber.text = ExchangeNumber.ToString();
        float rate = OnSell ? float.Parse(TalentSystemData.GetValueByID(1014)) * 0.01f : 0;
        decimal tempNumber = (decimal)(GameManager.playerData.landPrices[ID] * ExchangeNumber * (1+rate));
        // Profit compares the proceeds with the average cost per unit times the amount; when no
        // units can be traded, it is just the proceeds.
        decimal tempProfit = CanExchangeNumber > 0 ? tempNumber - (GameManager.playerData.ownLands[ID].cost / CanExchangeNumber) * ExchangeNumber : tempNumber;
        if (OnSell)
        {
            if (tempProfit > 0)
            {
                tips.text = "卖出可盈利" + string.Format("{0:n0}", tempProfit) + "\n卖出可获得" + string.Format("{0:n0}", tempNumber);
            }
            else
            {
                tips.text = "卖出可盈利" + tempProfit.ToString("F0") + "\n卖出可获得" + string.Format("{0:n0}", tempNumber);

            }
        }
        else
        {
            tips.text = "购买" + ExchangeNumber + "平方,需要花费" + string.Format("{0:n0}", tempNumber);
        }

    }

}
