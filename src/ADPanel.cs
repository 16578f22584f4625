/*
 * Offers one of five fixed rewards in exchange for watching a rewarded ad, chosen by RewardType.
 * Callers first call SetInfo with the type, which stores it and sets the description. They then
 * call OnEnter, which either opens the panel or, without ads, handles the offer as declined. OKbtn
 * builds a closure for the stored type and passes it to AdManager.ShowRewardAD, while NoBtn logs
 * the decline. Both kill types start the assassination sequence, and AnimatorEnd swaps
 * GameManager's ani object back to AssassinateRoot once a tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ADPanel : BasePanel
{
    public GameObject noObj;
    public enum RewardType
    {
        UpReputation,
        GetCoin,
        UpMarket,
        GoToKill,
        GoToKill70,
    }

    /// <summary>
    /// Set by SetInfo and read by OnEnter, OKbtn and NoBtn, so SetInfo must run first for the
    /// others to act on the right type.
    /// </summary>
    private RewardType currentRewardType;
    public Text desc;
    public void CloseBtnClick()
    {
        OnExit();
    }
    public override void OnEnter()
    {
        if (!AdManager.Instance.HasAds)
        {
            
            // Without ads the panel is hidden at once and the same per-type handling as NoBtn
            // runs, so GoToKill70 ends the game here too. Only NoBtn's "close_event" log is left
            // out.
            gameObject.SetActive(false);
            switch (currentRewardType)
            {
                case RewardType.UpReputation:
                    AdManager.Event("close_reputation");
                    break;
                case RewardType.GetCoin:
                    AdManager.Event("close_moneyAdd");
                    break;
                case RewardType.UpMarket:
                    break;
                case RewardType.GoToKill:
                    AdManager.Event("close_cheat");
                    break;
                case RewardType.GoToKill70:
                    GameManager.Instance.GameOver();
                    break;
                default:
                    break;
            }
            return;
        }
        // The decline button stays hidden until the open animation completes through the OnStart
        // callback, so it can't be pressed while the panel scales in.
        noObj.SetActive(false);
        AdManager.Event("show_event");
        OnStart(()=> { noObj.SetActive(true); });            
    }

    public override void OnExit()
    {
        OnEnd();
    }

    public void SetInfo(RewardType rewardType)
    {
        currentRewardType = rewardType;
        switch (currentRewardType)
        {
            case RewardType.UpReputation:
                desc.text = "听闻你的名声太差了，侯爵想用一段视频帮助你。\n\n名声 + 15\n（名声5以上才能有奇遇）";
                AdManager.Event("show_reputation");
                break;
            case RewardType.GetCoin:
                // The amount is shown with {0:n0}, digit grouping with no decimals. For example,
                // total assets of 500000 show as 150,000.
                desc.text = "少侠看你骨骼精奇，我这有一段视频，看了就给你钱\n" + string.Format("{0:n0}", GetAddMoney()) + "\n100,000 + （总资产 *0.1）";
                break;
            case RewardType.UpMarket:
                desc.text = "仓库老板出去玩了，管理员为了赚外快，现在看一段视频就可以 \n\n仓库 +20！";
                break;
            case RewardType.GoToKill:
                desc.text = "这里有一条通直接往宫殿的密道，看了视频就可以通行。但是无法触发隐藏结局哦！";
                break;
            case RewardType.GoToKill70:
                desc.text = "国王邀请全国70岁以上的老人去研究长寿之道，看完这段视频就可以参加！\n（“不了不了”会重新开始本局游戏)";
                break;
        }
    }

    /// <summary>
    /// Same formula as in ADEventPanel: 100000 plus a tenth of a positive totleMoney, otherwise
    /// 100000.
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
        // Stays null for a type with no case, and whatever is assigned runs only from within
        // ShowRewardAD.
        System.Action action = null;
        switch (currentRewardType)
        {
            case RewardType.UpReputation:
                action = () =>
                {
                    GameManager.playerData.reputation += 15;
                    UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(1);
                    CloseBtnClick();
                    AdManager.Event("ad_reputation");
                };
                break;
            case RewardType.GetCoin:
                action = () =>
                {
                    // Rounded to whole units through an "F0" string before it is added, e.g.
                    // 223456.7 becomes 223457.
                    GameManager.playerData.cashMoney += decimal.Parse(GetAddMoney().ToString("F0"));
                    // Each paid coin reward raises adCount. The buy panels offer this ad only
                    // while adCount is below 5.
                    GameManager.playerData.adCount++;
                    UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
                    UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(0);
                    CloseBtnClick();
                    AdManager.Event("ad_moneyAdd");
                CurrencyEffect.PlayEffect(CurrencyEffect.CurrencyType.coin, 100, Vector3.zero);
                };
                break;
            case RewardType.UpMarket:
                action = () =>
                {
                    GameManager.playerData.maxMarketCount += 20;
                    UIManager.ins.GetPanel<MainGamePanel>().UpdateCangkuCount(true);
                    CloseBtnClick();
                    AdManager.Event("ad_marketAdd");
                };
                break;
            case RewardType.GoToKill:
                action = () =>
                {
                    // "Achievement" + 1005 builds the key "Achievement1005". It is set to -1 only
                    // while it still holds its default 0, so any other stored value is kept.
                    if (PlayerPrefs.GetInt("Achievement" + 1005, 0) == 0)
                    {
                        PlayerPrefs.SetInt("Achievement" + 1005, -1);
                    }
                    GameManager.Instance.StartAssassinate(false);
                    // AssassinateRoot stays hidden and ani shown until AnimatorEnd's tween
                    // completes and swaps them back.
                    GameManager.Instance.AssassinateRoot.SetActive(false);
                    GameManager.Instance.ani.SetActive(true);
                    CloseBtnClick();
                    AdManager.Event("ad_cheat");
                    AnimatorEnd();
                };
                break;
            case RewardType.GoToKill70:
                action = () =>
                {
                    if (PlayerPrefs.GetInt("Achievement" + 1005, 0) == 0)
                    {
                        PlayerPrefs.SetInt("Achievement" + 1005, -1);
                    }
                    // GoToKill70 pays out exactly as GoToKill once the ad completes. The two types
                    // differ only in text and on decline, where GoToKill70 ends the game.
                    GameManager.Instance.StartAssassinate(false);
                    GameManager.Instance.AssassinateRoot.SetActive(false);
                    GameManager.Instance.ani.SetActive(true);
                    CloseBtnClick();
                    AdManager.Event("ad_cheat");
                    AnimatorEnd();
                };
                break;
        }
        AdManager.Instance.ShowRewardAD(action);
    }
    private void AnimatorEnd()
    {
        // The tween completes after 1.417 s, counted in unscaled time because of SetUpdate(true).
        // That completion is what hides ani and shows AssassinateRoot again.
        transform.DOLocalMoveY(0, 1.417f).SetUpdate(true).OnComplete(() =>
        {
            GameManager.Instance.ani.SetActive(false);
            GameManager.Instance.AssassinateRoot.SetActive(true);
        });
    }
    public void NoBtn()
    {
        switch (currentRewardType)
        {
            case RewardType.UpReputation:
                AdManager.Event("close_reputation");
                break;
            case RewardType.GetCoin:
                AdManager.Event("close_moneyAdd");
                break;
            case RewardType.UpMarket:
                break;
            case RewardType.GoToKill:
                AdManager.Event("close_cheat");
                break;
            case RewardType.GoToKill70:
                // Declining the GoToKill70 offer ends the game, so this choice is not a plain
                // close.
                GameManager.Instance.GameOver();
                break;
            default:
                break;
        }
        CloseBtnClick();
        // Logged for every type, after the type-specific event.
        AdManager.Event("close_event");
    }
}
