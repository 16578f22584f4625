/*
 * Plays the coin-collect animation. PlayEffect forwards coin requests to the MainGamePanel's
 * CurrencyEffect instance, and _PlayEffect spawns copies of coinPrefab under EffectRoot. Each copy
 * bursts to a random point near the start, then flies to targetPos and is destroyed. The tweens
 * run on unscaled time, so they still play while Time.timeScale is 0. NumToString formats amounts
 * with k, m, b and t suffixes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class CurrencyEffect : MonoBehaviour
{
    public Text coinText;
    public GameObject coinPrefab;
    public CurrencyType currencyType;
    public Transform targetPos;
    public Transform EffectRoot;
    public enum CurrencyType
    {
        coin,
        diamond
    }
    /// <summary>
    /// Only CurrencyType.coin is handled, so a diamond request does nothing here.
    /// </summary>
    public static void PlayEffect(CurrencyType _currencyType, int _coinCount, Vector3 startPos,float delayTime =0)
    {
        if (_currencyType== CurrencyType.coin)
        {
            UIManager.ins.GetPanel<MainGamePanel>().coinCurrencyEffect._PlayEffect(_currencyType, _coinCount, startPos,delayTime);
        }
    }
    private void SyncCoin()
    {
    }
    public void _PlayEffect(CurrencyType _currencyType, int _coinCount, Vector3 startPos, float delayTime)
    {
            startPos = new Vector3(540, 200, 0);
        currencyType = _currencyType;
        int count = 0;

        if (_currencyType == CurrencyType.coin)
        {
            // One coin is spawned per three requested, truncated and capped at 10: 20 gives 6, and
            // 100 gives 33 and then 10.
            count = (int)(_coinCount / 3f);
        }
        else
        {
            count = _coinCount;
        }
        if (count > 10)
        {
            count = 10;
        }
        int tempCount = 0;
        for (int i = 0; i < count; i++)
        {
            GameObject tempObj = Instantiate(coinPrefab);
            tempObj.gameObject.SetActive(true);
            tempObj.transform.SetParent(EffectRoot,false);
            tempObj.transform.position = startPos;
            // insideUnitCircle scaled by 200 sends each coin to a random point within 200 units of
            // the start.
            Vector2 pos = Random.insideUnitCircle * 200;
            Vector3 scatterPos = new Vector3(startPos.x + pos.x, startPos.y + pos.y, startPos.z);
            tempObj.transform.GetComponent<RectTransform>().DOMove(scatterPos, 0.3f).SetUpdate(true).SetEase(Ease.OutCubic).OnComplete(() =>
             {
                 
                 // The second leg takes a random 0.5 to 1 s and accelerates into the target with
                 // InCubic.
                 tempObj.GetComponent<RectTransform>().DOMove(targetPos.position, Random.Range(0.5f, 1f)).SetEase(Ease.InCubic).SetUpdate(true).OnComplete(() =>
                 {
                     Destroy(tempObj);
                     // tempCount is shared by all the closures in this call, so it is the coin
                     // that arrives last, not the last one spawned, that brings it to count.
                     tempCount++;
                     if (tempCount== count)
                     {
                         SyncCoin();
                     }
                 });
             });
           
        }
    }
    /// <summary>
    /// Divides by the largest fitting power of 1000 and shows two decimals with a suffix, e.g.
    /// 1234567 becomes "1.23m". From 10^15 up it returns 999 with two decimals and "t".
    /// </summary>
    private string NumToString(decimal num)
    {
        string temp = string.Empty;
        if (num < 1000)
        {
            temp = num.ToString("f0");
        }
        else if (num < 1000000)
        {
            temp = (num / 1000).ToString("f2") + "k";
        }
        else if (num < 1000000000)
        {
            temp = (num / 1000000).ToString("f2") + "m";
        }
        else if (num < 1000000000000)
        {
            temp = (num / 1000000000).ToString("f2") + "b";
        }
        else if (num < 1000000000000000)
        {
            temp = (num / 1000000000000).ToString("f2") + "t";
        }
        else
        {
            temp = (999).ToString("f2") + "t";
        }
        return temp;
    }
    /// <summary>
    /// Same bands and formatting for double values.
    /// </summary>
    private string NumToString(double num)
    {
        string temp = string.Empty;
        if (num < 1000)
        {
            temp = num.ToString("f0");
        }
        else if (num < 1000000)
        {
            temp = (num / 1000).ToString("f2") + "k";
        }
        else if (num < 1000000000)
        {
            temp = (num / 1000000).ToString("f2") + "m";
        }
        else if (num < 1000000000000)
        {
            temp = (num / 1000000000).ToString("f2") + "b";
        }
        else if (num < 1000000000000000)
        {
            temp = (num / 1000000000000).ToString("f2") + "t";
        }
        else
        {
            temp = (999).ToString("f2") + "t";
        }
        return temp;
    }
}
