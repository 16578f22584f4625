/*
 * Shows a reward-for-ad offer built from an adEventData record and pays the reward only after a
 * rewarded ad finishes. SetInfo must run before OKbtn. It fills the text fields and chains one
 * delegate per non-zero reward into adAction, ending with a delegate that closes the panel. OKbtn
 * hands that chain to AdManager.ShowRewardAD, and NoBtn closes the panel and logs decline events.
 * Opening and closing go through BasePanel's OnStart and OnEnd animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class ADEventPanel : BasePanel
{
    public Text desc;
    public Text award;
    /// <summary>
    /// Multicast delegate built by SetInfo. Its parts run in the order they were added, so every
    /// stat change happens before the closing delegate that is added last.
    /// </summary>
    public System.Action adAction;
    private adEventData adEventData;
    public void CloseBtnClick()
    {
        OnExit();
    }
    public override void OnEnter()
    {
        // With no ads available the open animation is not played and no show event is logged.
        if (!AdManager.Instance.HasAds)
        {
            return;
        }
        AdManager.Event("show_event");
        OnStart();
    }

    public override void OnExit()
    {
        OnEnd();
    }
    public void SetInfo(adEventData adEventData)
    {
        this.adEventData = adEventData;
        desc.text = adEventData.desc;
        string temp = string.Empty;
        // Cleared first so a second SetInfo call replaces the earlier rewards instead of stacking
        // them onto the same delegate.
        adAction = null;
        // Each non-zero field adds one line to the award text and one delegate that applies it. A
        // zero field is left out of both.
        if (adEventData.money != 0)
        {
            temp += "\n金钱 " + adEventData.money;
            adAction += delegate
            {
                GameManager.playerData.cashMoney += adEventData.money;
                UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
                AdManager.Event("ad_moneyAdd");
            };
        }
        if (adEventData.reputation != 0)
        {
            temp += "\n名声 " + adEventData.reputation;
            adAction += delegate
            {
                GameManager.playerData.reputation += adEventData.reputation;
                GameManager.playerData.TestReputation();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(1);
            };
        }
        if (adEventData.level != 0)
        {
            temp += "\n等级 " + adEventData.level;
            adAction += delegate
            {
                GameManager.playerData.level += adEventData.level;
                GameManager.playerData.Testlevel();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(0);
            };
        }
        if (adEventData.official != 0)
        {
            temp += "\n官职 " + adEventData.official;
            adAction += delegate
            {
                GameManager.playerData.Official += adEventData.official;
                GameManager.playerData.TestOfficial();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(0);
            };
        }
        if (!string.IsNullOrEmpty(adEventData.special))
        {
            temp += "\n" + adEventData.special;
            // specialID is read as "prefix:value", e.g. "1000:20" splits into {"1000","20"}. The
            // second element is parsed only inside the delegate, when the reward is paid.
            string[] tempStrings = adEventData.specialID.Split(':');
            if (tempStrings[0].Equals("999"))
            {
                // Prefix 999 replaces the whole award text, dropping any lines added above, with
                // the money amount rounded to a whole number.
                temp = "金钱 + " + decimal.Parse(GetAddMoney().ToString("F0"));
            }
            adAction += delegate
            {
                if (tempStrings[0].Equals("1000"))
                {
                    GameManager.playerData.maxMarketCount += int.Parse(tempStrings[1]);
                    UIManager.ins.GetPanel<MainGamePanel>().UpdateCangkuCount(true);
                }
                else if (tempStrings[0].Equals("999"))
                {
                    GameManager.playerData.cashMoney += decimal.Parse(GetAddMoney().ToString("F0"));
                    UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
                }
                else
                {
                    // Any other prefix is parsed as an id and given through Buy with a price of 0,
                    // with the count taken from the second part.
                    GameManager.playerData.Buy(int.Parse(tempStrings[0]), 0, int.Parse(tempStrings[1]));
                }
            CurrencyEffect.PlayEffect(CurrencyEffect.CurrencyType.coin, 100, Vector3.zero);
            };
        }
        adAction += delegate
        {
            CloseBtnClick();
            AdManager.Event("ad_event");
        };
        award.text = temp;
    }

    /// <summary>
    /// Returns 100000 plus a tenth of totleMoney when that is positive. For example, 1234567 gives
    /// 223456.7, which callers round to 223457 through "F0".
    /// </summary>
    public decimal GetAddMoney()
    {
        if (GameManager.playerData.totleMoney > 0)
            return 100000 + GameManager.playerData.totleMoney / 10;
        else
            return 100000;
    }

    public void OKbtn()
    {
        // The panel is closed only by the last delegate in the chain, so nothing here closes it
        // directly.
        AdManager.Instance.ShowRewardAD(adAction);
    }
    public void NoBtn()
    {
        CloseBtnClick();
        // Decline events are logged per reward kind, and level, official and special rewards log
        // none.
        if (adEventData.money!=0)
        {
            AdManager.Event("close_moneyAdd");
        }
        if (adEventData.reputation!=0)
        {
            AdManager.Event("close_reputation");
        }
    }
}
