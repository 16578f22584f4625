/*
 * Takes one step of the yearly event chain per CheckEvent call, driven by the shared
 * checkingEventType. Each step sets the next type before opening its panel, so a call made while
 * that panel is open or closing moves the chain on. With none set, a call does nothing.
 */
using UnityEngine;

/// <summary>
/// The yearly chain: ending → daily → ad → none. Each step picks the next one before it opens its
/// panel; EventPanel's closing calls CheckEvent again.
/// </summary>
public class EventManager : MonoBehaviour
{
    public static EventManager Instance;
    public enum EventType { none, ending, daily, ad }
    public EventType checkingEventType;

    private void Awake()
    {
        Instance = this;
    }

    public void CheckEvent()
    {
        PlayerData data = GameManager.playerData;
        switch (checkingEventType)
        {
            case EventType.ending:
                // 结局：与国王成就相同的门槛，达成后事件链结束
                checkingEventType = EventType.none;
                EndingTipPanel ending = UIManager.ins.GetPanel<EndingTipPanel>();
                // Checked in this order, so the coin ending wins when several thresholds hold; for
                // example, totleMoney at 100000000 and reputation at 2000 gives the coin ending.
                if (data.totleMoney >= 100000000) ending.SetInfo(EndingTipPanel.EndingType.coin);
                else if (data.reputation >= 1500) ending.SetInfo(EndingTipPanel.EndingType.reputation);
                else if (data.level >= 4) ending.SetInfo(EndingTipPanel.EndingType.level);
                else if (data.Official >= 3) ending.SetInfo(EndingTipPanel.EndingType.office);
                else
                {
                    // With no ending reached, the same call falls through straight to the daily
                    // event.
                    checkingEventType = EventType.daily;
                    CheckEvent();
                }
                break;
            case EventType.daily:
                checkingEventType = EventType.ad;
                // Random.Range with int arguments excludes the maximum, so the index runs from 0
                // to Count - 1.
                BaseEvent e = Table<BaseEvent>.values[Random.Range(0, Table<BaseEvent>.values.Count)];
                EventPanel eventPanel = UIManager.ins.GetPanel<EventPanel>();
                if (!string.IsNullOrEmpty(e.NoCost?.Desc)) eventPanel.SetDailyEventInfo(e);
                else eventPanel.SetOtherEventInfo(e);
                eventPanel.OnEnter();
                break;
            case EventType.ad:
                checkingEventType = EventType.none;
                // Reputation below 5 gets the reputation-raising ad; anything else gets a random
                // ad event from its table.
                if (data.reputation < 5)
                {
                    ADPanel adPanel = UIManager.ins.GetPanel<ADPanel>();
                    adPanel.SetInfo(ADPanel.RewardType.UpReputation);
                    adPanel.OnEnter();
                }
                else
                {
                    ADEventPanel adEventPanel = UIManager.ins.GetPanel<ADEventPanel>();
                    adEventPanel.SetInfo(Table<adEventData>.values[Random.Range(0, Table<adEventData>.values.Count)]);
                    adEventPanel.OnEnter();
                }
                break;
        }
    }
}
