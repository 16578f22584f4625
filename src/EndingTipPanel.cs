/*
 * Announces which of four endings was reached. SetInfo picks the text, saves the ending and opens
 * the panel, and closing the panel starts the assassination sequence once the closing animation
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class EndingTipPanel : BasePanel
{
    public EndingType endingType;
    public Text descTip;
    public enum EndingType
    {
        reputation,
        level,
        office,
        coin
    }
    private void Awake()
    {
    }
    private void OnEnable()
    {
    }
    public void CloseBtnClick()
    {
        // StartAssassinate runs in OnEnd's callback, after the shrink finishes. A close while the
        // panel is already closing is ignored and does not start it.
        OnEnd(()=> {
            GameManager.Instance.StartAssassinate(false);
        });
    }

    public override void OnEnter()
    {
        OnStart();
    }

    public override void OnExit()
    {
        OnEnd();
    }

    public void SetInfo(EndingType _endingType)
    {
        endingType = _endingType;
        switch (endingType)
        {
            case EndingType.reputation:
                descTip.text = "你的名声无人不知，国王特批你进堡密会";
                break;
            case EndingType.level:
                descTip.text = "神出鬼没的你悄悄的摸进了国王的城堡";
                break;
            case EndingType.office:
                descTip.text = "晨会开完后，你单独留了下来";
                break;
            case EndingType.coin:
                descTip.text = "腰缠万贯的你决定进贡宝物给国王";
                break;
            default:
                break;
        }
        // Saved as the enum's ordinal, from reputation 0 up to coin 3, so reordering EndingType
        // changes what stored values mean.
        PlayerPrefs.SetInt("EndingType", (int)endingType);
        OnEnter();
    }

}
