/*
 * Purchase dialog for one item. SetInfo stores the price and id, applies any talent discount, and
 * sizes a slider so the player picks up to the most they can both afford and store. Buy passes the
 * chosen count to playerData.Buy. With nothing chosen, it points the player to ADPanel's coin
 * offer while fewer than 5 paid coin ads have been watched. The panel closes after each Buy.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyTipPanel : BasePanel
{
    public Text nameText;
    public Image itemimage;
    public Text maxTipText;
    public Slider slider;
    public Text currentText;
    private int maxCount;
    private int currentCount;
    private decimal price;
    private int id;
    private void Awake()
    {
    }
    private void OnEnable()
    {
    }
    public void CloseBtnClick()
    {
        OnExit();
    }

    public override void OnEnter()
    {
        OnStart();
    }

    public override void OnExit()
    {
        OnEnd();
    }

    public void SetInfo(Sprite image, string name, decimal _price,decimal ownCash,int _id)
    {
        price = _price;
        id = _id;
        // Runs before maxCount is computed, so the affordable count uses the discounted price.
        ChangePrice();
        itemimage.sprite = image;
        itemimage.SetNativeSize();
        nameText.text = name;

        int temp = GameManager.playerData.GetLeftSpace();
        if (temp < 0)
            temp = 0;
        // The count is the smaller of free space (negative treated as 0) and the whole units cash
        // covers. For example, 30 free slots, 1000 cash and a price of 70 give min(30, 14) = 14.
        maxCount = Mathf.Min(temp , (int)(ownCash / price));
        if (maxCount < 0)
            maxCount = 0;
        currentCount = maxCount;
        currentText.text = currentCount.ToString();

        // With no free space the slider is locked at 0, and the tip shows the capacity instead of
        // a buy limit.
        if(temp <= 0)
        {
             maxTipText.text = "背包最多可容纳" + GameManager.playerData.maxMarketCount + "个货物";
            slider.value = 0;
            slider.interactable = false;
            currentCount = 0;
            currentText.text = currentCount.ToString();
        }
        else
        {
            maxTipText.text = "最多可购买" + maxCount + "个" + name;
            if (maxCount == 0)
            {
                slider.interactable = false;
                slider.value = 0;
            }
            else
            {
                slider.interactable = true;
                // Slider clamps a value into its range, so the slider starts at its maximum.
                slider.value =2;
            }
        }
        // Listeners are replaced after the values above are set. The lambda reads the maxCount
        // field, so it uses this call's limit.
        slider.onValueChanged.RemoveAllListeners();
        slider.onValueChanged.AddListener((float values) => {
            currentCount = (int)(maxCount * values);
            currentText.text = currentCount.ToString();
        });
    }
    public void Buy()
    {
        if (Closing)
            return;
        if (currentCount > 0)
        {
            GameManager.playerData.Buy(id, price, currentCount);
            // Purchases of id 1008 are also added to UIManager's daSuanNum.
            if (id == 1008)
                UIManager.ins.daSuanNum += currentCount;
        }
        else
        {
            if (GameManager.playerData.adCount >= 5)
            {
                GameTip.ShowTip("资金不足");
            }
            else
            {
                AdManager.Event("show_moneyAdd");
                UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.GetCoin);
                UIManager.ins.GetPanel<ADPanel>().OnEnter();
            }
        }
        OnExit();

    }
    void ChangePrice()
    {
        // Talent values are percentages: id 1004 uses talent 1005 and id 1002 uses talent 1006,
        // e.g. "20" makes the price 80% of what was passed in. Other ids keep their price.
        if (id == 1004)
        {
            float reduce = float.Parse(TalentSystemData.GetValueByID(1005)) * 0.01f;
            price = (decimal)((float)price * (1 - reduce));
        }
        else if (id == 1002)
        {
            float reduce = float.Parse(TalentSystemData.GetValueByID(1006)) * 0.01f;
            price = (decimal)((float)price * (1 - reduce));
        }
    }
}
