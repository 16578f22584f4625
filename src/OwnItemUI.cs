/*
 * Shows an owned good's name, count and average buy price with thousands separators. It keeps the
 * OwnItem object itself, so the sell dialog receives the live holding.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One owned good; a click opens the sell dialog.
/// </summary>
public class OwnItemUI : MonoBehaviour, IPointerClickHandler
{
    public Text nameText;
    public Text countText;
    public Text priceText;
    private OwnItem item;

    public void SetInfo(OwnItem ownItem)
    {
        item = ownItem;
        nameText.text = item.name;
        countText.text = item.itemNum.ToString();
        priceText.text = string.Format("{0:n0}", item.price);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        SellTipPanel panel = UIManager.ins.GetPanel<SellTipPanel>();
        // The dialog reads the count at click time, so changes since SetInfo are included.
        panel.SetInfo(item);
        panel.OnEnter();
    }
}
