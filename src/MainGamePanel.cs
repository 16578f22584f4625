/*
 * Runs the main game screen: it loads saved talent and player data, rolls the yearly market, lists
 * lands and owned goods, and advances the year. OnEnter calls PlayerDateInit before MarketShow so
 * that every list and counter is built from the loaded GameManager.playerData. NextYear rerolls
 * the market and moves land prices through UpDataLandPrice, which keeps each owned land's previous
 * price in lastYearPrice; it then pays income from those prices. Money, reputation and stock
 * counts are drawn through DOTween sequences that are killed and rebuilt on each update. Several
 * buttons act only inside reward-ad callbacks from AdManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class MainGamePanel : BasePanel
{
    public MarketItemUI MarketItemUIPrefab;
    public Transform MarketItemRoot;
    public LandItem LandItemPrefab;
    public Transform landItemRoot;
    public OwnItemUI ownItemUIPrefab;
    public Transform ownItemRoot;

    public Text currentAge;
    public Text currentCash;
    public Text currentTotleMoney;
    public Text LevelText;
    public Text ReputationText;
    public Text OfficialText;
    public Text adCount;//免费加钱按钮原版
    private List<string> textInfos = new List<string>();


    public GameObject addReputationAdsObj;
    public GameObject saveDataAdsObj;
    public GameObject addMoneyAdsObj;//免费加钱按钮打包广告

    List<GameObject> marketItemUIs = new List<GameObject>();
    List<GameObject> ownItemUIs = new List<GameObject>();
    List<GameObject> landItemObj = new List<GameObject>();

    /// <summary>
    /// The current year's market offers keyed by shop item ID. The dictionary is static, is
    /// refilled by GetRandomMarketItem, and is passed to SetTotleMoney whenever totals are
    /// recomputed.
    /// </summary>
    public static Dictionary<int, MarketItem> marketItems = new Dictionary<int, MarketItem>();

    public List<GameObject> page;

    public CurrencyEffect coinCurrencyEffect;

    public GameObject AddReputationObj;

    //红点
    public GameObject landRedPoint;
    public GameObject skillRedPoint;
    /// <summary>
    /// 通用产生随机的六个市场物品
    /// </summary>
    public void GetRandomMarketItem()
    {
        // Draws six different rows without replacement: a list of row indices is built, and each
        // pick is removed so it can't come again. Index i maps to shop ID 1001 + i; with 10 rows,
        // picking index 3 gives ID 1004 and leaves 9 indices. The table needs at least six rows,
        // because on an empty list Range(0, 0) returns 0 and the indexing throws.
        var rnIntList = new List<int>();
        marketItems.Clear();
        if (marketItemUIs.Count>0)
        {
            foreach (var item in marketItemUIs)
            {
                Destroy(item);
            }
            marketItemUIs.Clear();
        }
      
        for (int i = 0; i < Table<shopItemData>.values.Count; i++)
        {
            rnIntList.Add(i);
        }
        // Tip lines are rebuilt on each roll, one colored line for each item whose state is xuekui
        // or xuezhaun, and ShowMarketInfo then displays them.
        textInfos = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            int rnIndex = UnityEngine.Random.Range(0, rnIntList.Count);
            MarketItem item = new MarketItem(Table<shopItemData>.Find(1001+rnIntList[rnIndex]));
            marketItems.Add(item._shopItemData.ID, item);         
           if (item.state == MarketItem.State.xuekui)
            {
                textInfos.Add("<color=#F56C6C>" + item._shopItemData.lowtext+ "</color>");
            }
            if (item.state == MarketItem.State.xuezhaun)
            {
                textInfos.Add("<color=#67C23A>" + item._shopItemData.hightext + "</color>");
            }
            var uiItem = Instantiate(MarketItemUIPrefab.gameObject, MarketItemRoot);
            uiItem.GetComponent<MarketItemUI>().SetInfo(item._shopItemData.ID,item._shopItemData.name, item.price, item.state);
            uiItem.SetActive(true);
            marketItemUIs.Add(uiItem);
            rnIntList.RemoveAt(rnIndex);
        }
        // Cash is shown without the count animation here, while totals are recomputed against the
        // new offers.
        UpdateMoney(false);
        ShowMarketInfo();
    }

    //主界面红点实时更新
    public void TestLandRedPoint()
    {
        // The UIManager.ins.isRedShow flag makes this fire at most once while the flag stays set:
        // the first call at age 30 or more shows the land red point and the achievement tip.
        if (!UIManager.ins.isRedShow)
        {
            if (GameManager.playerData.currentAge >= 30)
            {
                landRedPoint.SetActive(true);
                UIManager.ins.isRedShow = true;
                GameManager.Instance.AchievementShow("恭喜解锁领地奖励启动资金10000");
            }
        }
    }

    //技能红点
    public void SkillRedPointSet()
    {
        bool isShow = false;//是否显示

        // Checks skills 1001..1014. A leaf counts only if the skill with the ID just before it has
        // level above 0. Stops at the first skill the player can afford that is below maxLevel-1.
        for (int i = 1; i < 15; i++)
        {
            //根据技能位置计算出ID
            int tableID = 1000 + i;
            TalentSystemTable talentTable = Table<TalentSystemTable>.Find(tableID);//先获取升级表格 表内会有等级消耗所用点数的字段
            if (talentTable.leafID == 1 || talentTable.leafID != 1 && GameManager.talentData.talent[(tableID - 1)].Level > 0)//是根节点或已开启的叶子节点
            {
                int level = GameManager.talentData.talent[tableID].Level;//根据ID获取我的技能等级
                // depletion is a colon-separated list of costs indexed by current level, so
                // "5:10:20" at level 1 gives 10. It is parsed before the max-level test, so the
                // list needs an entry for every level the skill can reach.
                int depletion = int.Parse(talentTable.depletion.Split(':')[level]);//根据等级获取升级花费

                if (depletion <= GameManager.talentData.talentPoint && level < talentTable.maxLevel - 1)//判断花费与点数 以及技能是否达到最高等级
                {
                    skillRedPoint.SetActive(true);
                    // The skill button inside LevelManager mirrors this red point only when a
                    // LevelManager instance exists.
                    if (LevelManager.Instance != null)
                    {
                        LevelManager.Instance.skillBtn.transform.Find("RedPoint").gameObject.SetActive(true);
                    }
                    isShow = true;
                    Debug.Log("技能红点显示1");
                    break;
                }
            }
        }
        if (!isShow)
        {
            skillRedPoint.SetActive(false);
            if (LevelManager.Instance != null)
            {
                LevelManager.Instance.skillBtn.transform.Find("RedPoint").gameObject.SetActive(false);
            }

        }
    }

    private bool ads;
    int popCount = 0;
    /// <summary>
    /// ads starts false and becomes true only when the online parameter OnLineMarketInfo equals
    /// "On" exactly. It is set in the WaitForData callback, so any ShowMarketInfo call made before
    /// that callback runs sees false. The three ad buttons are shown only when AdManager reports
    /// ads.
    /// </summary>
    private void Start()
    {
        
        TJCfg.WaitForData(
            () =>
            {
                OnLineArgs onLineArgs = TJCfg.GetOnlineParam<OnLineArgs>();
                if (!string.IsNullOrEmpty(onLineArgs.OnLineMarketInfo))
                {
                   ads= onLineArgs.OnLineMarketInfo.Equals("On");
                }
            });


        
        addReputationAdsObj.SetActive(AdManager.Instance.HasAds);
        saveDataAdsObj.SetActive(AdManager.Instance.HasAds);
        addMoneyAdsObj.SetActive(AdManager.Instance.HasAds);
    }
   /// <summary>
   /// Keyed by land ID. An owned land with no entry yet reads as 0 through TryGetValue in NextYear,
   /// so it earns no income that year.
   /// </summary>
   private Dictionary<int, double> lastYearPrice = new Dictionary<int, double>();
    public void ShowMarketInfo()
    {
        if (textInfos.Count > 0)
        {
            UIManager.ins.GetPanel<MarketTipPanel>().SetInfo(textInfos);
        }
        else
        {
            UIManager.ins.GetPanel<MarketTipPanel>().text.color = Color.black;
            UIManager.ins.GetPanel<MarketTipPanel>().SetInfo("今年市场平稳");
        }
        UIManager.ins.GetPanel<MarketTipPanel>().OnEnter();

        // With ads on, every second call shows an incentive ad: popCount 1 does nothing, 2 shows
        // one, 3 does nothing, 4 shows one.
        if (ads)
        {
            popCount++;
            if (popCount % 2 == 0)
            {
                AdManager.Instance.ShowIncent();
            }
        }
    }
    /// <summary>
    /// Destroys and rebuilds one item per LandTable row. SetParent with false keeps the prefab's
    /// local layout under landItemRoot instead of preserving its world position.
    /// </summary>
    public void InitLandItem()
    {
        foreach (var item in landItemObj)
        {
           Destroy(item);
        }
        landItemObj.Clear();
        foreach (var landTable in Table<LandTable>.values)
        {
            GameObject go = GameObject.Instantiate(LandItemPrefab.gameObject);
            go.GetComponent<LandItem>().InitLandItem(landTable.ID);
            go.SetActive(true);
            landItemObj.Add(go);
            go.transform.SetParent(landItemRoot,false);
        }
    }
    /// <summary>
    /// Rebuilds the owned-goods list from playerData.ownItems, then animates cash and refreshes the
    /// stock count, which also runs the talent office check.
    /// </summary>
    public void RefreshOwnItem()
    {
        if (ownItemUIs.Count>0)
        {
            foreach (var item in ownItemUIs)
            {
                Destroy(item);
            }
            ownItemUIs.Clear();
        }

        foreach (var item in GameManager.playerData.ownItems)
        {
            var uiItem = Instantiate(ownItemUIPrefab.gameObject, ownItemRoot);
            uiItem.GetComponent<OwnItemUI>().SetInfo(item.Value);
            uiItem.SetActive(true);
            ownItemUIs.Add(uiItem);
        }
        UpdateMoney(true);
        UpdateCangkuCount();
    }
    //关闭按钮点击
    private void CloseBtnClick()
    {
        OnExit();
    }

    public override void OnEnter()
    {
        PlayerDateInit();

        MarketShow();
    }

    /// <summary>
    /// Talent data comes from a text file in persistentDataPath; a missing or empty file produces a
    /// fresh TalentSystemData that is written back at once, so later reads find it. Player data
    /// comes from the GameData PlayerPrefs string, which DeleteData empties.
    /// </summary>
    public void PlayerDateInit()
    {
        if (SoundControl.Instance.SoundOpen)
        {
            SoundControl.Instance.PlaySoundBG("bgm");
        }
        string talentPlayerData = string.Empty;
        if (File.Exists(UnityEngine.Application.persistentDataPath + "\\GameManager.talentData.txt"))
        {
            talentPlayerData = UnityTools.ReadFile(UnityEngine.Application.persistentDataPath + "\\GameManager.talentData.txt");
            Debug.Log("数据路径" + UnityEngine.Application.persistentDataPath);
        }
        if (string.IsNullOrEmpty(talentPlayerData))
        {
            GameManager.talentData = new TalentSystemData();
            UnityTools.SaveFile(JsonConvert.SerializeObject(GameManager.talentData), UnityEngine.Application.persistentDataPath + "\\GameManager.talentData.txt");
        }
        else
        {
            GameManager.talentData = JsonConvert.DeserializeObject<TalentSystemData>(talentPlayerData);
        }
        string gameData = PlayerPrefs.GetString("GameData", string.Empty);
        if (!string.IsNullOrEmpty(gameData))
        {
            GameManager.playerData = JsonConvert.DeserializeObject<PlayerData>(gameData);
            // A save whose ownLands is null is replaced by a fresh PlayerData, but the record
            // values below are still loaded from PlayerPrefs.
            if (GameManager.playerData.ownLands == null)
            {
                GameManager.playerData = new PlayerData();
            }

            //记录
            RecordManager.Instance.maxGoldCode = PlayerPrefs.GetInt("maxGoldCode", 1);
            // Each record code defaults to 1, and recordString to an empty dictionary, when its
            // key is absent. None of these are loaded when no GameData save exists.
            RecordManager.Instance.maxlevelCode= PlayerPrefs.GetInt("maxlevelCode", 1);
            RecordManager.Instance.maxreputationCode= PlayerPrefs.GetInt("maxreputationCode", 1);
            RecordManager.Instance.maxofficialCode= PlayerPrefs.GetInt("maxofficialCode", 1);
            RecordManager.Instance.recordString = JsonConvert.DeserializeObject<Dictionary<int, string>>(PlayerPrefs.GetString("recordString", JsonConvert.SerializeObject(new Dictionary<int, string>())));
        }
        else
        {    
            GameManager.playerData = new PlayerData();
        }      
    }
    /// <summary>
    /// Order matters: the market is rolled first so that totals in UpdateMoney see this year's
    /// offers. Lands, counters, owned goods, page 0 and the skill red point follow.
    /// </summary>
    private void MarketShow()
    {
        GetRandomMarketItem();
        InitLandItem();
        currentAge.text = GameManager.playerData.currentAge + "/" + GameManager.playerData.maxAge;
        OnStart();
        UpdateOther();
        UpdateCangkuCount();
        RefreshOwnItem();
        ChangePage(0);
        //技能红点检测
        SkillRedPointSet();
    }
    //测试
    private void Update()
    {
        // Game time accumulates every frame while this component runs. In debug builds and the
        // editor, Space adds 1,000,000 cash.
        GameManager.Instance.YiGameTimer += Time.deltaTime;

        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space))
        {
            GameManager.playerData.cashMoney += 1000000;
            UpdateMoney();
        }
    }
    //退出游戏
    public override void OnExit()
    {
        OnEnd();
        SoundControl.Instance.StopBG();
    }

    //进入下一年
    public void NextYear()
    {
        // Past maxAge, ADPanel opens with GoToKill70 and the market is not rerolled, but the land
        // income loop below still runs for that year.
        GameManager.playerData.currentAge++;
        UIManager.ins.GetPanel<MainGamePanel>().TestLandRedPoint();
        if (GameManager.playerData.currentAge > GameManager.playerData.maxAge)
        {
            //结束
            UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.GoToKill70);
            UIManager.ins.GetPanel<ADPanel>().OnEnter();
        }
        else
        {
            currentAge.text = GameManager.playerData.currentAge + "/" + GameManager.playerData.maxAge;
            GetRandomMarketItem();
            // This runs before the income loop, so lastYearPrice already holds each owned land's
            // previous price when income is computed.
            UpDataLandPrice();
            InitLandItem();
            EventManager.Instance.checkingEventType = EventManager.EventType.ending;
        }
        if (GameManager.playerData.ownLands.Count != 0)
        {
            foreach (var key in GameManager.playerData.ownLands.Keys)
            {
               var land= Table<LandTable>.Find(key);
                // A land starts paying once currentAge reaches buyAge + startTax; bought at 25
                // with startTax 3, it first pays at age 28.
                if (GameManager.playerData.currentAge >= GameManager.playerData.ownLands[key].buyAge+ land.startTax)
                {
                    string eventstr = string.Empty;

                    if (land.specialEvent != null)
                    {
                        eventstr = eventstr + "\n" + land.specialEvent;
                        if (!string.IsNullOrEmpty(land.specialID))
                        {
                            // specialID uses the same first:second form as event rewards. A first
                            // part of 1000 raises the stock limit, and 999 only logs. Any other
                            // first part goes to Buy, with the second part plus the talent 1013
                            // value as the count, so 3 plus a talent value of 2 gives 5.
                            string[] items = land.specialID.Split(':');
                            //1000 仓库大小
                            if (items[0].Equals("1000"))
                            {
                                GameManager.playerData.maxMarketCount += int.Parse(items[1]);
                                UpdateCangkuCount(true);
                            }
                            else if (items[0].Equals("999"))
                            {
                                Debug.Log("暂无");
                            }
                            else
                            {
                                int value = int.Parse(items[1]);
                                int giftValue = int.Parse(TalentSystemData.GetValueByID(1013));
                                value += giftValue;
                                GameManager.playerData.Buy(int.Parse(items[0]), 0, value);
                            }                        
                        }
                    }
                    //计算领地种田金额
                    lastYearPrice.TryGetValue(key, out double price);
                    // Income is last year's price times the held amount times the tax rate plus
                    // talent 1012 as a percent. Price 1000, hold 2, taxRate 0.1 and a talent value
                    // of 5 give 1000 × 2 × (0.1 + 0.05) = 300.
                    double income = price * GameManager.playerData.ownLands[key].hold * (land.taxRate + float.Parse(TalentSystemData.GetValueByID(1012)) * 0.01f);

                    GameTip.ShowTip(land.name + "领地生产获得" + string.Format("{0:n0}", income)+ eventstr);

                    // Formatting with F0 rounds the double to a whole number before it is parsed
                    // into the decimal cash value, so 299.6 becomes 300.
                    GameManager.playerData.cashMoney +=decimal.Parse( income.ToString("F0"));

                    UpdateMoney();
                }
            }
        }
    }

    private void UpDataLandPrice()
    {

        // Land IDs are taken as 2001 + i for every i below the number of price entries, so
        // landPrices needs keys running from 2001 without gaps, or the indexing throws.
        for (int i = 0; i < GameManager.playerData.landPrices.Keys.Count; i++)
        {
            int landKey = 2001 + i;
            LandTable landTable = Table<LandTable>.Find(landKey);
            // The float overload of Range includes both ends, so the yearly change rate lies
            // between flowMin and flowMax inclusive.
            float increasePrice = UnityEngine.Random.Range(landTable.flowMin, landTable.flowMax);
            foreach (var key in GameManager.playerData.ownLands.Keys)
            {
                if (key == landKey)
                {
                    // lastYearPrice holds each owned land's price, taken before its change; NextYear
                    // uses it for that land's income.
                    lastYearPrice[landKey] = GameManager.playerData.landPrices[landKey];
                }
            }
            // The new price is old × (1 + rate), floored at priceBaseLine × priceMinRate with no
            // upper bound. For example, 1000 with rate −0.2 gives 800, but with a base of 1000 and
            // a min rate of 0.9 it is raised to 900.
            float changePrice = (float)GameManager.playerData.landPrices[landKey] * (1 + increasePrice);

            changePrice = Mathf.Clamp(changePrice, landTable.priceBaseLine * landTable.priceMinRate, float.MaxValue);
            GameManager.playerData.landPrices[landKey] = changePrice;
        }
    }
    /// <summary>
    /// With addMoney, the cash text counts from 80 percent of the balance to the balance over one
    /// second, so 10000 counts from 8000 to 10000. A negative balance of −1000 counts from −800 and
    /// shows red. The previous sequence is killed first so two counts never write the text at once.
    /// Without addMoney, the value is shown at once.
    /// </summary>
    public void UpdateMoney(bool addMoney=true)
    {
        float startValue = (float)GameManager.playerData.cashMoney/10*8;
        float endValue = (float)GameManager.playerData.cashMoney;

        if (addMoney)
        {
            addMoneySequence?.Kill();
            addMoneySequence = DOTween.Sequence();
            addMoneySequence.SetAutoKill(false).
                Append(DOTween.To((value) =>
                {
                double result = Math.Floor(value);
                if (result < 0)
                    {
                        currentCash.color = Color.red;
                    }
                    else
                    {
                        currentCash.color = Color.black;
                    }
                    currentCash.text = string.Format("{0:n0}", result);
                }, startValue, endValue, 1));

            startValue = endValue;
        }
        else
        {
            if (GameManager.playerData.cashMoney < 0)
            {
                currentCash.color = Color.red;
            }
            else
            {
                currentCash.color = Color.black;
            }
            currentCash.text = string.Format("{0:n0}", GameManager.playerData.cashMoney);
        }

        // Totals are recomputed against the current marketItems, and a new high records both the
        // total and the age at which it was reached.
        GameManager.playerData.SetTotleMoney(marketItems);
        if (GameManager.playerData.maxMoney < GameManager.playerData.totleMoney)
        {
            GameManager.playerData.maxMoney = GameManager.playerData.totleMoney;
            GameManager.playerData.maxMoneyAge = GameManager.playerData.currentAge;
        }
        if (GameManager.playerData.totleMoney < 0)
        {
            currentTotleMoney.color = Color.red;
        }
        else
        {
            currentTotleMoney.color = Color.black;
        }
        currentTotleMoney.text = string.Format("{0:n0}", GameManager.playerData.totleMoney);
       RecordManager.Instance.Check();
    }
    Sequence ani = null;
    /// <summary>
    /// Only type 1 animates reputation, from 80 percent of the value (rounded by Convert.ToInt32)
    /// up to the value over one second; every other type sets it directly. The running sequence is
    /// killed on every call, so a direct set also stops a count in progress.
    /// </summary>
    public void UpdateOther(int types = 0)
    {
        ani?.Kill();
        ani = DOTween.Sequence();
        ani.SetAutoKill(false);
        switch (types)
        {
            // 名声
            case 1:
                int startReputation = Convert.ToInt32(GameManager.playerData.reputation*0.8f);
                int endReputation = GameManager.playerData.reputation;
                ani.Append(DOTween.To((value) =>
                {
                    double result = Math.Floor(value);
                    ReputationText.text = result.ToString();
                }, startReputation, endReputation, 1));
                startReputation = endReputation;
                break;
            default:
                ReputationText.text = GameManager.playerData.reputation.ToString();
                break;
        }
        LevelText.text = GameManager.playerData.level.ToString();
        OfficialText.text = GameManager.playerData.Official.ToString();
        // The free-money button shows used/5 and is hidden only when adCount is exactly 5.
        adCount.text = $"免费加钱\n({GameManager.playerData.adCount}/5)";
        adCount.transform.parent.gameObject.SetActive(GameManager.playerData.adCount!=5);

        RecordManager.Instance.Check();
    }

    public Text StoreCount;
    /// <summary>
    /// Stock in use is the sum of itemNum across owned goods. With addMarketNumber, the limit
    /// counts up from 20 below its current value over two seconds. Otherwise the text is set
    /// directly and the talent office check runs, so that check is skipped on the animated path.
    /// </summary>
    public void UpdateCangkuCount( bool addMarketNumber=false)
    {
        int ownCount = 0;
        foreach (var ownItem in GameManager.playerData.ownItems)
        {
            ownCount += ownItem.Value.itemNum;
        }

        if (addMarketNumber)
        {
           int  startNumber = GameManager.playerData.maxMarketCount-20;
           int  endNumber = GameManager.playerData.maxMarketCount;
            mScoreSequence?.Kill();
            mScoreSequence = DOTween.Sequence();
            mScoreSequence
                .SetAutoKill(false)
                .Append(DOTween.To((value) =>
                {
                    double result = Math.Floor(value);
                    StoreCount.text = "("+ownCount+"/" + result + ")";
                }, startNumber, endNumber, 2));

            startNumber = endNumber;
        }
        else
        {
            StoreCount.text = "(" + ownCount + "/" + GameManager.playerData.maxMarketCount + ")";
            AddOfficeByTalentSystem(ownCount);
        }
      
    }

    Sequence mScoreSequence;

    bool isPopUpReputation = false;

    /// <summary>
    /// Grants one official rank at most once per panel object, guarded by isAdd, when stock in use
    /// reaches the talent 1003 value. With a value of 50, the first refresh with 50 or more goods
    /// grants it.
    /// </summary>
    private void AddOfficeByTalentSystem(int count)
    {
        if (!isAdd)
        {
            int moreCount= int.Parse(TalentSystemData.GetValueByID(1003));
            if (count >= moreCount)
            {
                GameManager.playerData.Official++;
                GameManager.playerData.TestOfficial();
                UpdateOther();
                isAdd = true;
            }
        }
    }
    bool isAdd;

    /// <summary>
    /// 打开加货物按钮
    /// </summary>
    public void OpenAddMarketPanel()
    {
        AdManager.Event("show_marketAdd");
        UIManager.ins.GetPanel<BuyMarketPanel>().OnEnter();
    }
    /// <summary>
    /// With ads, the assassination goes through ADPanel. Without ads, it starts directly and the
    /// animation object is shown until AnimatorEnd swaps it back.
    /// </summary>
    public void OpenMiDaoPanel()
    {
        if (AdManager.Instance.HasAds)
        {
            AdManager.Event("show_cheat");
            UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.GoToKill);
            UIManager.ins.GetPanel<ADPanel>().OnEnter();
        }
        else
        {
            GameManager.Instance.StartAssassinate();
            GameManager.Instance.AssassinateRoot.SetActive(false);
            GameManager.Instance.ani.SetActive(true);
            AnimatorEnd();
        }
    }
    private void AnimatorEnd()
    {
        // The tween's 1.417-second duration sets when the animation object is swapped for
        // AssassinateRoot. SetUpdate(true) runs it on unscaled time, so it still completes when
        // Time.timeScale is 0.
        transform.DOLocalMoveY(0, 1.417f).SetUpdate(true).OnComplete(() =>
        {
            GameManager.Instance.ani.SetActive(false);
            GameManager.Instance.AssassinateRoot.SetActive(true);
        });
    }
    public void OpenAddMoneyPanel()
    {
        AdManager.Event("show_moneyAdd");
        UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.GetCoin);
        UIManager.ins.GetPanel<ADPanel>().OnEnter();
    }

    public void OnAchievementBtnClick()
    {
        UIManager.ins.GetPanel<TaskPanel>().OnEnter();
    }

    /// <summary>
    /// 存档按钮
    /// </summary>
    public void SaveData()
    {
        // The save is written only inside the reward callback, under the GameData key that
        // PlayerDateInit reads.
        AdManager.Instance.ShowRewardAD(() =>
        {
            PlayerPrefs.SetString("GameData", JsonConvert.SerializeObject(GameManager.playerData));
            GameTip.ShowTip("存档成功！");
            //记录保存
            RecordManager.Instance.SaveData();
            AdManager.Event("archive");
        });
    }
    /// <summary>
    /// 删除存档
    /// </summary>
    public static void DeleteData()
    {
        // An empty string is what PlayerDateInit treats as no save, so the next start builds a
        // fresh PlayerData.
        PlayerPrefs.SetString("GameData", string.Empty);
        RecordManager.DeleteData();
    }
    /// <summary>
    /// 切换界面
    /// </summary>
    /// <param name="index"></param>
    public void ChangePage(int index)
    {
        // Opening page 1 clears the land red point. Only the page at index stays active, and an
        // index outside the list hides every page.
        if (index==1)
        {
            landRedPoint.SetActive(false);
        }
        for (int i = 0; i < page.Count; i++)
        {
            if (i==index)
            {
                page[i].SetActive(true);
            }
            else
            {
                page[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// 增加名声按钮
    /// </summary>
    public void AddReputation()
    {
        // Reputation rises by 20 only inside the reward callback and is shown with the count
        // animation.
        AdManager.Instance.ShowRewardAD(() =>
        {
            GameManager.playerData.reputation += 20;
            UpdateOther(1);
        });
    }

    public void OnTalentSystemBtnClick()
    {
        UIManager.ins.GetPanel<TalentSystemPanel>().SetInfomation();
    }

    public static void SaveTalentData()
    {
        // Writes to the same path PlayerDateInit reads, so talent changes persist only once this
        // runs.
        UnityTools.SaveFile(JsonConvert.SerializeObject(GameManager.talentData), UnityEngine.Application.persistentDataPath + "\\GameManager.talentData.txt");
    }
    Sequence addMoneySequence;
}

/// <summary>
/// Shape of the online parameters read in Start. Only OnLineMarketInfo is used, and the value "On"
/// enables the ad pops in ShowMarketInfo.
/// </summary>
public class OnLineArgs
{
    public string OnLineMarketInfo;
}
