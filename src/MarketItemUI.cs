/*
 * SetInfo keeps the good's ID and price and loads its icon from Resources/Sprite/Item/<ID>. It
 * shows the price with thousands separators and labels a crash or boom. A click passes the shown
 * icon and name, the stored price and the player's cash to the buy dialog.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One good of this year's market; a click opens the buy dialog.
/// </summary>
public class MarketItemUI : MonoBehaviour, IPointerClickHandler
{
    public Image icon;
    public Text nameText;
    public Text priceText;
    public Text stateText;
    private int id;
    private decimal price;

    public void SetInfo(int id, string name, decimal price, MarketItem.State state)
    {
        this.id = id;
        this.price = price;
        icon.sprite = Resources.Load<Sprite>("Sprite/Item/" + id);
        nameText.text = name;
        priceText.text = string.Format("{0:n0}", price);
        stateText.text = state == MarketItem.State.xuekui ? "暴跌" : state == MarketItem.State.xuezhaun ? "暴涨" : string.Empty;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        BuyTipPanel panel = UIManager.ins.GetPanel<BuyTipPanel>();
        panel.SetInfo(icon.sprite, nameText.text, price, GameManager.playerData.cashMoney, id);
        panel.OnEnter();
    }
}
