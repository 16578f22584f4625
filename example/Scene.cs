/*
 * Builds the UI scene in code, the way a scene load would leave it, under four parentless roots:
 * GameManager, Canvas, AssassinateRoot and Prefabs. The static canvas and prefabs fields are set
 * first in Build, and the panel, popup and level builders then hang objects under them. Small
 * helpers make each child object, attach a component, add a label or sprite, and bind buttons by
 * method name. Every panel starts inactive. Only the manager and the canvas are switched on, and
 * only at the very end, so each component wakes with its fields already filled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary> Builds the scene as the engine's scene file would: objects, fields, bound buttons, prefabs. </summary>
public static partial class Scene
{
    /// <summary>
    /// Shared by every builder below. Build assigns both before any other call, so calling a
    /// builder before Build would parent its objects to null and leave them as inactive roots.
    /// </summary>
    static GameObject canvas, prefabs;

    // Roots start inactive; Build activates them once every field is set, as a scene load does.
    static GameObject Go(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        // Passing false keeps the new child's local position at zero instead of keeping its world
        // position.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // A child asked to be active is activeSelf at once, but it is only active in the hierarchy
        // when its root is. Its components therefore wake during Build's final SetActive calls.
        go.SetActive(active && parent != null);
        return go;
    }
    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component => Go(parent, name, active).AddComponent<T>();
    static Text Label(GameObject parent, string name, string text = "") { var t = Add<Text>(parent, name); t.text = text; return t; }
    /// <summary>
    /// The sprite is looked up by the object's own name, so renaming an Img object also changes
    /// which art it loads; if the art is missing, Resources.Load gives a null sprite.
    /// </summary>
    static Image Img(GameObject parent, string name, bool active = true) { var i = Add<Image>(parent, name, active); i.sprite = Art(name); return i; }
    static Sprite Art(string name) => Resources.Load<Sprite>("Sprite/" + name);
    /// <summary>
    /// Adds a Button child, binds its click to the named method on target through EngineHost.Bind,
    /// and, when label is given, adds a child Text named "Text" that Host can print.
    /// </summary>
    static Button Btn(GameObject parent, string name, Object target, string method, string label = null, bool active = true)
    {
        var b = Add<Button>(parent, name, active);
        EngineHost.Bind(b.onClick, target, method);
        if (label != null) Label(R(b), "Text", label);
        return b;
    }
    static GameObject R(Component c) => c.gameObject;
    /// <summary>
    /// For a panel, content goes under panelRoot ("Root") and not under the panel object itself, so
    /// hiding Root hides everything inside the panel.
    /// </summary>
    static GameObject R(BasePanel p) => p.panelRoot.gameObject;
    /// <summary>
    /// A hidden marker whose Text child is the dot; it prints only after something activates it.
    /// </summary>
    static GameObject RedPoint(GameObject parent) { var g = Go(parent, "RedPoint", false); Label(g, "Text", "●"); return g; }
    // A panel under the Canvas: inactive, with its CanvasGroup, its panelRoot "Root" and a title.
    static T Panel<T>(string title) where T : BasePanel
    {
        // The object is named after the panel type, for example "MainGamePanel". It is created
        // inactive, so AddComponent does not run the panel's Awake yet, and panelRoot is already
        // set by the time it wakes.
        var go = Go(canvas, typeof(T).Name, false);
        go.AddComponent<CanvasGroup>();
        var p = go.AddComponent<T>();
        p.panelRoot = Go(go, "Root").transform;
        // A null title adds no Title label; several panels rely on this and get their heading from
        // their own labels.
        if (title != null) Label(R(p), "Title", title);
        return p;
    }

    /// <summary>
    /// The order matters: the canvas and prefabs fields must exist before MainPanel, Panels, Popups
    /// and Level run, and GameManager.AssassinateRoot is set before anything is woken.
    /// </summary>
    public static void Build()
    {
        var manager = Go(null, "GameManager");
        canvas = Go(null, "Canvas");
        var level = Go(null, "AssassinateRoot");
        prefabs = Go(null, "Prefabs");

        canvas.AddComponent<UIManager>();
        var gm = manager.AddComponent<GameManager>();
        gm.AssassinateRoot = level;
        var sound = manager.AddComponent<SoundControl>();
        // Music and UI sound are two separate AudioSource children of the manager; only the music
        // loops.
        sound.bgSource = Add<AudioSource>(manager, "Music");
        sound.bgSource.loop = true;
        sound.uiSource = Add<AudioSource>(manager, "UISound");
        manager.AddComponent<AdManager>();
        manager.AddComponent<RecordManager>();
        manager.AddComponent<TimerManager>();
        manager.AddComponent<EventManager>();

        var main = MainPanel();
        Panels(main);
        Popups(gm, main);
        Level(manager, level, sound, main);

        // The manager is switched on before the canvas, so its components (GameManager, AdManager,
        // EventManager and the rest) run Awake and set their Instance fields before any panel
        // wakes. AssassinateRoot and Prefabs stay inactive.
        manager.SetActive(true);
        canvas.SetActive(true);
    }

    static MainGamePanel MainPanel()
    {
        var p = Panel<MainGamePanel>(null);
        var r = R(p);
        var age = Img(r, "AgeRootGo");
        p.currentAge = Label(R(age), "Age");
        p.currentCash = Label(r, "Cash");
        p.currentTotleMoney = Label(r, "Total");
        p.ReputationText = Label(r, "Reputation");
        p.LevelText = Label(r, "Level");
        p.OfficialText = Label(r, "Official");
        p.StoreCount = Label(r, "StoreCount");

        // The page order fixes the index passed to ChangePage: 0 is the market page and 1 is the
        // land page.
        var pages = new[] { Go(r, "MarketPage"), Go(r, "LandPage") };
        p.page = new System.Collections.Generic.List<GameObject>(pages);
        for (int i = 0; i < pages.Length; i++)
        {
            // Each listener captures its own copy of i. Without the copy, both lambdas would share
            // the loop variable and see its final value, 2, after the loop ends.
            int n = i;
            var tab = Add<Button>(r, i == 0 ? "MarketTab" : "LandTab");
            tab.onClick.AddListener(() => p.ChangePage(n));
            Label(R(tab), "Text", i == 0 ? "市场" : "领地");
        }
        // Found by name among r's children; this works because the LandTab button was created just
        // above under the same parent.
        p.landRedPoint = RedPoint(r.transform.Find("LandTab").gameObject);
        p.MarketItemRoot = Go(pages[0], "Market").transform;
        p.ownItemRoot = Go(pages[0], "Own").transform;
        p.landItemRoot = Go(pages[1], "Lands").transform;

        Btn(r, "NextYearBtn", p, "NextYear", "下一年");
        Btn(r, "AddStoreBtn", p, "OpenAddMarketPanel", "扩建仓库");
        Btn(r, "SecretPassageBtn", p, "OpenMiDaoPanel", "密道");
        Btn(r, "AchievementBtn", p, "OnAchievementBtnClick", "成就");
        p.skillRedPoint = RedPoint(R(Btn(r, "TalentBtn", p, "OnTalentSystemBtnClick", "技能")));
        p.addMoneyAdsObj = Go(r, "MoneyAds");
        // FreeMoneyBtn gets no label, so its only Text is adCount, which the panel fills.
        p.adCount = Label(R(Btn(p.addMoneyAdsObj, "FreeMoneyBtn", p, "OpenAddMoneyPanel")), "adCount");
        p.addReputationAdsObj = Go(r, "ReputationAds");
        p.AddReputationObj = R(Btn(p.addReputationAdsObj, "AddReputationBtn", p, "AddReputation", "名声+20"));
        p.saveDataAdsObj = R(Btn(r, "SaveBtn", p, "SaveData", "存档"));
        Label(R(Add<Icon>(r, "Icon")), "Text", "4399");

        // The coin template lives under the inactive Prefabs root, and the coins head for the cash
        // label's transform.
        var coin = p.coinCurrencyEffect = Add<CurrencyEffect>(r, "CoinEffect");
        coin.coinPrefab = R(Label(prefabs, "Coin", "金币"));
        coin.targetPos = p.currentCash.transform;
        coin.EffectRoot = Go(R(coin), "EffectRoot").transform;

        // Row prefabs, named as the new-player guide looks them up.
        var item = Add<MarketItemUI>(prefabs, "Item");
        // Each row prefab stays inactive under Prefabs; the panel keeps only the component
        // reference to clone.
        item.icon = Img(R(item), "Icon");
        item.nameText = Label(R(item), "Name");
        item.priceText = Label(R(item), "Price");
        item.stateText = Label(R(item), "State");
        p.MarketItemUIPrefab = item;

        var own = Add<OwnItemUI>(prefabs, "ItemItem");
        own.nameText = Label(R(own), "Name");
        own.countText = Label(R(own), "Count");
        own.priceText = Label(R(own), "Price");
        p.ownItemUIPrefab = own;

        var land = Add<LandItem>(prefabs, "LandItem");
        var l = R(land);
        land.icon = Img(l, "Icon");
        Btn(R(land.icon), "LandInfoBtn", land, "OnIconInfomationClick", "详情");
        land.landName = Label(l, "Name");
        land.price = Label(l, "Price");
        land.cost = Label(l, "Cost");
        land.hold = Label(l, "Hold");
        land.rate = Label(l, "Rate");
        // The land row's state objects (Trade, the buy button, Locked, Waiting) all start hidden,
        // and the row shows whichever one applies.
        land.BuyAndSellObj = Go(l, "Trade", false);
        Btn(land.BuyAndSellObj, "InvestLandBtn", land, "BuyLand", "投资");
        Btn(land.BuyAndSellObj, "SellLandBtn", land, "SellLand", "卖出");
        // CreateLandObj is the button's own object, created inactive, so the "购买领地" label shows
        // only once the row activates it.
        land.CreateLandObj = R(Btn(l, "BuyLandBtn", land, "CreateBtnClick", "购买领地", false));
        land.LockedLandObj = Go(l, "Locked", false);
        land.LockedTips = Label(land.LockedLandObj, "Text");
        land.ColdLandObj = Go(l, "Waiting", false);
        land.coldTxt = Label(land.ColdLandObj, "Text");
        p.LandItemPrefab = land;
        return p;
    }

    /// <summary>
    /// Builds the secondary panels, all inactive under the canvas. Nearly every button is bound to
    /// a method on its own panel, so opening and closing are left to the panels.
    /// </summary>
    static void Panels(MainGamePanel main)
    {
        var mt = Panel<MarketTipPanel>("今年市场");
        mt.text = Label(R(mt), "Text");
        Btn(R(mt), "MarketTipOK", mt, "OnExit", "确定");

        var buy = Panel<BuyTipPanel>("购买");
        buy.itemimage = Img(R(buy), "Icon");
        buy.nameText = Label(R(buy), "Name");
        buy.maxTipText = Label(R(buy), "MaxTip");
        buy.slider = Add<Slider>(R(buy), "BuySlider");
        buy.currentText = Label(R(buy), "Count");
        Btn(R(buy), "BuyItemButton", buy, "Buy", "购买");
        Btn(R(buy), "BuyCloseBtn", buy, "CloseBtnClick", "关闭");

        var sell = Panel<SellTipPanel>("出售");
        sell.itemimage = Img(R(sell), "Icon");
        sell.nameText = Label(R(sell), "Name");
        sell.maxTipText = Label(R(sell), "MaxTip");
        sell.slider = Add<Slider>(R(sell), "SellSlider");
        sell.currentText = Label(R(sell), "Count");
        Btn(R(sell), "SellItemButton", sell, "Sell", "出售");
        Btn(R(sell), "SellCloseBtn", sell, "OnExit", "关闭");

        var store = Panel<BuyMarketPanel>("扩建仓库");
        store.currentText = Label(R(store), "Count");
        store.costText = Label(R(store), "Cost");
        store.slider = Add<Slider>(R(store), "StoreSlider");
        Btn(R(store), "StoreBuyBtn", store, "Buy", "购买");
        store.adsObj = R(Btn(R(store), "FreeAddBtn", store, "FreeAdd", "看视频仓库+20"));
        Btn(R(store), "StoreCloseBtn", store, "CloseBtnClick", "关闭");

        var bl = Panel<BuyLandPanel>("购买领地");
        bl.icon = Img(R(bl), "Icon");
        bl.LandName = Label(R(bl), "Name");
        bl.buyNumbers = Label(R(bl), "Count");
        bl.tips1 = Label(R(bl), "Tip1");
        bl.tips2 = Label(R(bl), "Tip2");
        Btn(R(bl), "BuyLandOK", bl, "OnBuyLandBtnClick", "购买");
        Btn(R(bl), "BuyLandClose", bl, "OnCloSeClick", "关闭");

        // No title: the exchange panel's heading comes from its Type label, which it sets itself.
        var ex = Panel<LandExchangePanel>(null);
        ex.icon = Img(R(ex), "Icon");
        ex.landName = Label(R(ex), "Name");
        ex.exchangeType = Label(R(ex), "Type");
        ex.slider = Add<Slider>(R(ex), "LandSlider");
        ex.buyNumber = Label(R(ex), "Count");
        ex.tips = Label(R(ex), "Tip");
        Btn(R(ex), "ExchangeBtn", ex, "OnExchangeBtnClick", "确定");
        Btn(R(ex), "ExchangeClose", ex, "OnExit", "关闭");

        var info = Panel<GameTipPanel>(null);
        info.cityIcon = Img(R(info), "Icon");
        info.cityName = Label(R(info), "Name");
        info.cityInfo = Label(R(info), "Info");
        Btn(R(info), "LandInfoClose", info, "OnExit", "关闭");

        var ad = Panel<ADPanel>("看视频");
        ad.desc = Label(R(ad), "Desc");
        Btn(R(ad), "AdOK", ad, "OKbtn", "看视频");
        ad.noObj = R(Btn(R(ad), "AdNo", ad, "NoBtn", "不了不了"));

        var ade = Panel<ADEventPanel>("奇遇");
        ade.desc = Label(R(ade), "Desc");
        ade.award = Label(R(ade), "Award");
        Btn(R(ade), "AdEventOK", ade, "OKbtn", "看视频");
        Btn(R(ade), "AdEventNo", ade, "NoBtn", "不了");

        var ev = Panel<EventPanel>("事件");
        ev.EventRoot = Go(R(ev), "Event");
        ev.EventText = Label(ev.EventRoot, "Text");
        // YesBtn is the Text inside the EventYes button, not the button itself. The button gets no
        // label argument because the panel writes the choice text there.
        ev.YesBtn = Label(R(Btn(ev.EventRoot, "EventYes", ev, "YesBtnClick")), "Text");
        ev.YesCost = Label(ev.EventRoot, "YesCost");
        // noBtn (the button object) and NoBtn (its Text) differ only in case. NoCost sits under
        // the same button, so hiding noBtn also hides the No cost.
        ev.noBtn = R(Btn(ev.EventRoot, "EventNo", ev, "NoBtnClick"));
        ev.NoBtn = Label(ev.noBtn, "Text");
        ev.NoCost = Label(ev.noBtn, "NoCost");
        // The result view starts hidden; its OK button calls CloseBtnClick.
        ev.ResultRoot = Go(R(ev), "Result", false);
        ev.ResultText = Label(ev.ResultRoot, "Text");
        Btn(ev.ResultRoot, "EventOK", ev, "CloseBtnClick", "确定");
        ev.AddMarketButtonObj = R(Btn(R(ev), "EventFreeStore", ev, "AddMarketButtonClck", "看视频仓库+20"));

        var end = Panel<EndingTipPanel>("结局");
        end.descTip = Label(R(end), "Desc");
        Btn(R(end), "EndingOK", end, "CloseBtnClick", "进入皇宫");

        var ts = Panel<TalentSystemPanel>("技能");
        ts.point = Label(R(ts), "Point");
        // The add-point button has no label, so AdsAddPoint is its only Text. skillLightBtn points
        // at the same object.
        ts.adsObj = R(Btn(R(ts), "AddPointBtn", ts, "OnAddTalentPointClick"));
        ts.AdsAddPoint = Label(ts.adsObj, "Text");
        ts.skillLightBtn = ts.adsObj;
        // The array is sized from linesId, which is read before the panel's Awake, so it relies on
        // that field's own initializer. Each line image is named "Line" plus its id, starts
        // hidden, and carries a "—" text.
        ts.lines = new Image[ts.linesId.Length];
        for (int i = 0; i < ts.lines.Length; i++) Label(R(ts.lines[i] = Img(R(ts), "Line" + ts.linesId[i], false)), "Text", "—");
        // Makes 14 talent items with Unity-style duplicate names and ids 1001 to 1014; for
        // example, i = 3 gives "TalentItem (3)" with talentId 1004.
        for (int i = 0; i < 14; i++)
        {
            var t = Add<TalentItem>(R(ts), i == 0 ? "TalentItem" : $"TalentItem ({i})");
            t.talentId = 1001 + i;
            // The Button sits on the item object itself, so clicking the item calls its OnClick.
            EngineHost.Bind(t.gameObject.AddComponent<Button>().onClick, t, "OnClick");
            t.level = Label(R(t), "Level");
            t.icon = Img(R(t), "Icon");
            t.BG = Img(R(t), "BG");
            // Index 0 is the dark background and index 1 the light one.
            t.bgSprite = new[] { Art("TalentBgDark"), Art("TalentBgLight") };
        }
        Btn(R(ts), "TalentClose", ts, "OnExit", "关闭");

        var tt = Panel<TalentTipsPanel>(null);
        tt.title = Label(R(tt), "Name");
        tt.tips1 = Label(R(tt), "Tip");
        tt.costItem = Go(R(tt), "Cost");
        tt.number = Label(tt.costItem, "Text");
        tt.okObj = R(Btn(R(tt), "talentOK", tt, "OnOKClick", "确定"));
        tt.cancleObj = R(Btn(R(tt), "talentCancel", tt, "OnExit", "取消"));

        var ap = Panel<AddTalentPointPanel>("看视频得技能点");
        ap.limitTimes = Label(R(ap), "Times");
        ap.Number = Label(R(ap), "Number");
        Btn(R(ap), "WatchForPoints", ap, "OnAddTalentPointClick", "看视频");
        Btn(R(ap), "AddPointClose", ap, "OnExit", "关闭");

        var task = Panel<TaskPanel>("成就");
        task.achieveNum = Label(R(task), "Count");
        task.root = Go(R(task), "List").transform;
        // The tip button starts hidden and has no label; its Info Text is filled when it shows.
        task.tips = R(Btn(R(task), "TaskTip", task, "OnTipsClick", null, false));
        task.info = Label(task.tips, "Info");
        Btn(R(task), "TaskClose", task, "OnCloseBtnClick", "关闭");
        // The achievement row template goes under Prefabs, and the panel stores its GameObject
        // rather than the component. Its background Image is on the row itself.
        var ti = Add<TaskItem>(prefabs, "TaskItem");
        ti.bg = R(ti).AddComponent<Image>();
        ti.bgSprite = Art("TaskBgLight");
        ti.Icon = Img(R(ti), "Icon");
        ti.achievementName = Img(R(ti), "NameImage");
        ti.tipsBtn = Btn(R(ti), "TaskInfoBtn", ti, "OnBtnClick", "条件");
        task.taskItem = R(ti);

        var set = Panel<SettingPanel>("声音");
        // Index 0 is the "on" sprite and index 1 the "off" sprite.
        set.sprites = new[] { Art("SwitchOn"), Art("SwitchOff") };
        set.left = Img(R(set), "Left");
        set.right = Img(R(set), "Right");
        set.settingTxt = new[] { Label(R(set.left), "Text"), Label(R(set.right), "Text") };
        Btn(R(set), "SoundSwitch", set, "OnSettingClick", "开关");
        Btn(R(set), "SettingClose", set, "OnCloseClick", "关闭");
        // The settings button sits on the main panel but opens the settings panel through that
        // panel's OnEnter.
        Btn(R(main), "SettingBtn", set, "OnEnter", "设置");

        var rate = Panel<CommitPanel>("喜欢就给个好评吧");
        Btn(R(rate), "RateBtn", rate, "OnCommitClick", "去好评");
        Btn(R(rate), "RateClose", rate, "OnCloseClick", "残忍拒绝");

        var re = Panel<RespawnUIPanel>("被抓了！看视频复活？");
        Btn(R(re), "ReviveBtn", re, "OnRespawnBtnClick", "看视频复活");
        Btn(R(re), "GiveUpBtn", re, "OnCancleBtnClick", "放弃");
        Btn(R(re), "ReviveClose", re, "OnCloseBtnClick", "关闭");

        var guide = Panel<NewGuideTipsPanel>(null);
        guide.tipsTxt = Label(R(guide), "Tip");
    }

    /// <summary>
    /// The popups are plain components under the canvas, not BasePanels, and all start hidden.
    /// Their inner buttons are added with Add&lt;Button&gt; and get no binding here.
    /// </summary>
    static void Popups(GameManager gm, MainGamePanel main)
    {
        var show = Add<AchieveShow>(canvas, "AchieveShow", false);
        var tip = Go(R(show), "TipImage");
        Label(R(Add<Button>(tip, "NormalBtn")), "Text", "领取");
        Label(R(Add<Button>(tip, "UnnormalBtn")), "Text", "看视频再领一份");
        Label(tip, "Text");
        gm.achieveShow = show;

        var unlock = Add<AchieveUnlocK>(canvas, "AchieveUnlock", false);
        unlock.gameObject.AddComponent<Button>();
        var pop = Go(R(unlock), "PopBg");
        Img(pop, "ItemImage");
        Img(pop, "ItemNameImage");
        Label(pop, "Text");
        gm.achieveUnlock = unlock;

        var exit = Add<GameoverManager>(canvas, "ExitDialog", false);
        var bg = Go(R(exit), "Bg");
        Label(bg, "Text", "要退出游戏吗？");
        Label(R(Add<Button>(bg, "NoButton")), "Text", "直接退出");
        Label(R(Add<Button>(bg, "FreeButton")), "Text", "看视频存档");
        Label(R(Add<Button>(bg, "CancleBtn")), "Text", "取消");
        var ok = Go(bg, "SaveSuccess", false);
        Label(ok, "Text", "存档成功");
        Label(R(Add<Button>(ok, "sureBtn")), "Text", "退出");
        // The exit button sits on the main panel and opens the exit dialog through ExitEnter.
        Btn(R(main), "ExitBtn", exit, "ExitEnter", "退出");

        gm.ani = Go(canvas, "Passage", false);
        Label(gm.ani, "Text", "穿过密道……");
        // The GameTip object stays active but its Text child is hidden, so Host prints nothing for
        // it until a tip is shown.
        Label(Add<GameTip>(canvas, "GameTip").gameObject, "Text").gameObject.SetActive(false);
    }
}
