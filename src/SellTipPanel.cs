/*
 * SetInfo fills the dialog for an owned good, naming this year's price when the good is on the
 * market. It wires the slider so its 0..1 value picks a share of the owned count, starting at all.
 * Sell pays market price times the chosen count, lowers or removes the holding and refreshes the
 * main panel; with no market entry it only shows a tip. Either way the dialog closes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sell dialog for one owned good, the mirror of BuyTipPanel; only goods on this year's market sell, at its price.
/// </summary>
public class SellTipPanel : BasePanel
{
    public Text nameText;
    public Image itemimage;
    public Text maxTipText;
    public Slider slider;
    public Text currentText;
    private int maxCount;
    private int currentCount;
    private int id;

    public override void OnEnter()
    {
        OnStart();
    }

    public override void OnExit()
    {
        OnEnd();
    }

    public void SetInfo(OwnItem item)
    {
        id = item.id;
        itemimage.sprite = Resources.Load<Sprite>("Sprite/Item/" + id);
        itemimage.SetNativeSize();
        nameText.text = item.name;
        maxTipText.text = MainGamePanel.marketItems.TryGetValue(id, out MarketItem market)
            ? "今年售价" + string.Format("{0:n0}", market.price) + "，最多可出售" + item.itemNum + "个"
            : "今年市场上没有" + item.name;
        // Listeners are removed before the value is set to 1, so the previous good's callback
        // can't fire; the count is then set directly.
        slider.onValueChanged.RemoveAllListeners();
        slider.value = 1;
        maxCount = currentCount = item.itemNum;
        currentText.text = currentCount.ToString();
        slider.onValueChanged.AddListener((float value) =>
        {
            // Truncates: with 7 owned, a value of 0.5 gives 3.
            currentCount = (int)(maxCount * value);
            currentText.text = currentCount.ToString();
        });
    }

    public void Sell()
    {
        if (Closing)
            return;
        if (!MainGamePanel.marketItems.TryGetValue(id, out MarketItem market))
        {
            GameTip.ShowTip("今年没有人收购这个货物");
        }
        else if (currentCount > 0)
        {
            OwnItem item = GameManager.playerData.ownItems[id];
            GameManager.playerData.cashMoney += market.price * currentCount;
            item.itemNum -= currentCount;
            if (item.itemNum <= 0)
            {
                GameManager.playerData.ownItems.Remove(id);
            }
            UIManager.ins.GetPanel<MainGamePanel>().RefreshOwnItem();
        }
        OnExit();
    }
}
