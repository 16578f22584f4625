using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// This year's market news; closing it goes on with the yearly event chain.
/// </summary>
public class MarketTipPanel : BasePanel
{
    public Text text;

    public void SetInfo(List<string> infos)
    {
        text.text = string.Join("\n", infos);
    }

    public void SetInfo(string info)
    {
        text.text = info;
    }

    public override void OnEnter()
    {
        OnStart();
    }

    public override void OnExit()
    {
        OnEnd(() => EventManager.Instance.CheckEvent());
    }
}
