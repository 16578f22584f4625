/*
 * Shows one event at a time with its text and what each choice costs. On a click it applies the
 * chosen cost, and when the event defines two outcomes for that choice, it rolls one and applies
 * and displays it. SetDailyEventInfo or SetOtherEventInfo must run before a button click, because
 * they set currentEvent and rebuild the cost delegates that YesBtnClick and NoBtnClick invoke.
 * Every stat change is written into GameManager.playerData and followed by a refresh call on
 * MainGamePanel. Closing hands control back to EventManager so it can check for further events.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class EventPanel : BasePanel
{
    public Text EventText;
    public Text YesCost;
    public Text YesBtn;
    /// <summary>
    /// Built by SetYesCost as a multicast delegate with one handler per nonzero field of the
    /// event's yes cost; it stays null when no field is nonzero.
    /// </summary>
    private Action YesCostAction;
    public Text NoCost;
    public Text NoBtn;
    /// <summary>
    /// Counterpart of YesCostAction for the no choice, filled only by SetNoCost, so it stays null
    /// for events opened through SetOtherEventInfo.
    /// </summary>
    private Action NoCostAction;
    public Text ResultText;

    public GameObject noBtn;
    public GameObject EventRoot;
    public GameObject ResultRoot;

    private BaseEvent currentEvent;

    int count;

    public GameObject AddMarketButtonObj;//添加库存按钮

    public void CloseBtnClick()
    {
        OnExit();
    }

    public override void OnEnter()
    {
        OnStart();
    }
    /// <summary>
    /// Passes EventManager.CheckEvent to OnEnd as a callback, so closing this panel by any route
    /// lets the manager look for the next event.
    /// </summary>
    public override void OnExit()
    {
        OnEnd(() =>
        {
            EventManager.Instance.CheckEvent();
        });
    }
    public void SetInfo()
    {

    }

    /// <summary>
    /// Daily events offer both choices. Both delegates are cleared before rebuilding because the
    /// Set*Cost methods append with +=; without the reset, a second event would also apply the
    /// first event's costs.
    /// </summary>
    public void SetDailyEventInfo(BaseEvent baseEvent)
    {
        currentEvent = baseEvent;
        noBtn.SetActive(true);
        EventRoot.SetActive(true);
        ResultRoot.SetActive(false);
        EventText.text = currentEvent.eventString;
       
        YesCostAction = null;
        NoCostAction = null;
        SetYesCost();
        SetNoCost();
    }

    private void Start()
    {
        AddMarketButtonObj.SetActive(AdManager.Instance.HasAds);
    }


    /// <summary>
    /// Other events offer only the yes choice: the no button is hidden and SetNoCost is not run, so
    /// NoCostAction stays null.
    /// </summary>
    public void SetOtherEventInfo(BaseEvent baseEvent)
    {
        currentEvent = baseEvent;
        noBtn.SetActive(false);
        EventRoot.SetActive(true);
        ResultRoot.SetActive(false);
        EventText.text = currentEvent.eventString;
       
        YesCostAction = null;
        NoCostAction = null;
        SetYesCost();
    }

    /// <summary>
    /// The cost is applied first, then the outcome roll. An outcome is rolled only when both
    /// Y1Action and Y2Action exist; otherwise the panel closes after the cost alone.
    /// </summary>
    public void YesBtnClick()
    {
        if (YesCostAction!=null)
        {
            YesCostAction();
        }
        if (currentEvent.Y1Action != null && currentEvent.Y2Action != null)
        {
            EventRoot.SetActive(false);
            ResultRoot.SetActive(true);
            // Range with int arguments yields 0 to 99, so Probability is a percent chance for Y1.
            // With Probability 30, rolls 0–29 pick Y1 (30 of 100) and rolls 30–99 pick Y2. A value
            // of 0 never picks Y1, and 100 or more always does.
            if (UnityEngine.Random.Range(0, 100) < currentEvent.Y1Action.Probability)
            {
                SetResult(currentEvent.Y1Action);
            }
            else
            {
                SetResult(currentEvent.Y2Action);
            }
        }
        else
        {
            CloseBtnClick();
        }
    }

    /// <summary>
    /// Same flow as YesBtnClick, using the no cost and the N1/N2 outcomes.
    /// </summary>
    public void NoBtnClick()
    {
        if (NoCostAction !=null)
        {
            NoCostAction();
        }
 
        if (currentEvent.N1Action != null && currentEvent.N2Action != null)
        {
            EventRoot.SetActive(false);
            ResultRoot.SetActive(true);
            if (UnityEngine.Random.Range(0, 100) < currentEvent.N1Action.Probability)
            {
                SetResult(currentEvent.N1Action);
            }
            else
            {
                SetResult(currentEvent.N2Action);
            }
        }
        else
        {
            CloseBtnClick();
        }
    }

    /// <summary>
    /// Each nonzero field of the outcome is added to player data as is, so a loss has to be stored
    /// as a negative value. Each field also adds a line to the result text, after the outcome's own
    /// text and a blank line. Money is formatted with group separators and no decimals.
    /// </summary>
    public void SetResult(BaseEvent.Action resultAction)
    {
       
        string str = resultAction.Result+"\n";
        if (resultAction.Money != 0)
        {
            str = str + "\n"+"金钱"+" "+string.Format("{0:n0}", resultAction.Money);
            GameManager.playerData.cashMoney += resultAction.Money;
            UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney();
        }
        if (resultAction.Reputation != 0)
        {
            str = str + "\n" + "名声" + " " + resultAction.Reputation;
           GameManager.playerData.reputation += resultAction.Reputation;
            GameManager.playerData.TestReputation();
            UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(1);
        }
        if (resultAction.Level != 0)
        {
            str = str + "\n" + "等级" + " " + resultAction.Level;
            GameManager.playerData.level += resultAction.Level;
            GameManager.playerData.Testlevel();
            UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(0);
        }
        if (resultAction.Official != 0)
        {
            str = str + "\n" + "官职" + " " + resultAction.Official;
           GameManager.playerData.Official += resultAction.Official;
            GameManager.playerData.TestOfficial();
            UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(0);
        }
        if (!string.IsNullOrEmpty(resultAction.SpecialEvent))
        {
            str = str + "\n" + resultAction.SpecialEvent;
            // SpecialID is read only when SpecialEvent is non-empty and must have the form
            // first:second with integer parts. A first part of 1000 raises the stock limit by the
            // second part, so 1000:20 adds 20. Any other first part goes to Buy as the first
            // argument, with 0 as the second and the second part as the third. A missing colon or
            // a non-integer part makes the indexing or int.Parse throw.
            string[] items = resultAction.SpecialID.Split(':');
            //1000 仓库大小
            if (items[0].Equals("1000"))
            {
                GameManager.playerData.maxMarketCount += int.Parse(items[1]);
                UIManager.ins.GetPanel<MainGamePanel>().UpdateCangkuCount(true);
            }
            else
            {
                GameManager.playerData.Buy(int.Parse(items[0]), 0, int.Parse(items[1]));
            }
        }
        ResultText.text = str;
    }
    /// <summary>
    /// Builds the label text under the yes button and the matching delegate in one pass. The
    /// handlers read currentEvent when invoked, not when added, so they apply the cost of whichever
    /// event is current at the click.
    /// </summary>
    public void SetYesCost()
    {
        YesBtn.text = currentEvent.YesCost.Desc;
        string str = string.Empty;
        if (currentEvent.YesCost.Money != 0)
        {
            str = str + "\n"+"金钱"+" "+ string.Format("{0:n0}",currentEvent.YesCost.Money);
            YesCostAction += () =>
            {
                GameManager.playerData.cashMoney += currentEvent.YesCost.Money;
                UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney();
            };
        }
        if (currentEvent.YesCost.Reputation != 0)
        {
            str = str + "\n" + "名声" + " " + currentEvent.YesCost.Reputation;
            YesCostAction += () =>
           {
               GameManager.playerData.reputation += currentEvent.YesCost.Reputation;
               GameManager.playerData.TestReputation();
               UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(1);
           };
        }
        if (currentEvent.YesCost.Level != 0)
        {
            str = str + "\n" + "等级" + " " + currentEvent.YesCost.Level;
            YesCostAction += () =>
            {
                GameManager.playerData.level += currentEvent.YesCost.Level;
                GameManager.playerData.Testlevel();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(0);
            };
        }
        if (currentEvent.YesCost.Official != 0)
        {
            str = str + "\n" + "官职" + " " + currentEvent.YesCost.Official;
            YesCostAction += () =>
            {
                GameManager.playerData.Official += currentEvent.YesCost.Official;
                GameManager.playerData.TestOfficial();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(0);
            };
        }
        YesCost.text = str;
    }

    /// <summary>
    /// Mirror of SetYesCost for the no choice, filling the NoCost text and NoCostAction.
    /// </summary>
    public void SetNoCost()
    {
        NoBtn.text = currentEvent.NoCost.Desc;
        string str = string.Empty;
        if (currentEvent.NoCost.Money != 0)
        {
            str = str + "\n" +"金钱"+" "+ string.Format("{0:n0}", currentEvent.NoCost.Money);
            NoCostAction += () =>
            {
                GameManager.playerData.cashMoney += currentEvent.NoCost.Money;
                UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney();
            };
        }
        if (currentEvent.NoCost.Reputation != 0)
        {
            str = str + "\n" + "名声" + " " + currentEvent.NoCost.Reputation;

            NoCostAction += () =>
            {
                GameManager.playerData.reputation += currentEvent.NoCost.Reputation;
                GameManager.playerData.TestReputation();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(1);
            };
        }
        if (currentEvent.NoCost.Level != 0)
        {
            str = str + "\n" + "等级" + " " + currentEvent.NoCost.Level;
            NoCostAction += () =>
            {
                GameManager.playerData.level += currentEvent.NoCost.Level;
                GameManager.playerData.Testlevel();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(0);
            };
        }
        if (currentEvent.NoCost.Official != 0)
        {
            str = str + "\n" + "官职" + " " + currentEvent.NoCost.Official;

            NoCostAction += () =>
            {
                GameManager.playerData.Official += currentEvent.NoCost.Official;
                GameManager.playerData.TestOfficial();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(0);
            };
        }
        NoCost.text = str;
    }

    /// <summary>
    /// The stock bonus is granted only inside the reward callback of ShowRewardAD.
    /// UpdateCangkuCount(true) animates the limit up from 20 below its new value. Start is the only
    /// place in this class that shows the button, and it runs once per object, so after use this
    /// class does not show it again.
    /// </summary>
    public void AddMarketButtonClck()
    {
        AdManager.Instance.ShowRewardAD(() =>
        {
            GameManager.playerData.maxMarketCount += 20;
            UIManager.ins.GetPanel<MainGamePanel>().UpdateCangkuCount(true);
            AdManager.Event("ad_marketAdd");
            AddMarketButtonObj.SetActive(false);
        });
    }
}
