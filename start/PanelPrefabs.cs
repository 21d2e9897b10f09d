using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// The panel prefabs that UIManager.GetPanel&lt;T&gt; loads from Resources "UI/&lt;T&gt;": each with
/// the objects its fields name, the children it finds by path, and its buttons wired to the
/// handlers they stand for.
/// </summary>
static class PanelPrefabs
{
    public static void Register()
    {
        MainGame();

        // Every panel ends with Done, which fills the remaining fields and registers the prefab,
        // so fields are set before it.
        BuyTipPanel buy = Panel<BuyTipPanel>("CloseBtn=CloseBtnClick");
        buy.buyButton = Btn(buy.gameObject, "BuyItemButton", buy, "Buy");
        Done(buy);

        Done(Panel<SellTipPanel>("SellItemButton=Buy", "CloseBtn=CloseBtnClick"));

        MarketTipPanel marketTip = Panel<MarketTipPanel>("CloseBtn=CloseBtnClick");
        marketTip.miDaoObj = Btn(marketTip.gameObject, "miDaoObj", marketTip, "GoToMiDao").transform;
        Done(marketTip);

        StartTipPanel startTip = Panel<StartTipPanel>("closeBtn=CloseBtnClick");
        startTip.closeBtn = Child(startTip.gameObject, "closeBtn");
        Done(startTip);

        RecordTipPanel recordTip = Panel<RecordTipPanel>("closeBtn=CloseBtnClick");
        recordTip.closeBtn = Child(recordTip.gameObject, "closeBtn");
        Done(recordTip);

        GameContinuePanel gameContinue = Panel<GameContinuePanel>("faultPanel/ResurgenceBtn=ResurgenceBtn",
            "successPanel/ContinueBtn=SuceessContinueBtn", "GameObjCloseBtn=NoBtn");
        gameContinue.faultPanel = Child(gameContinue.gameObject, "faultPanel");
        gameContinue.successPanel = Child(gameContinue.gameObject, "successPanel");
        gameContinue.GameObjCloseBtn = Child(gameContinue.gameObject, "GameObjCloseBtn", false);
        Done(gameContinue);

        Done(Panel<TipPanel>("CloseBtn=CloseBtnClick"));

        AchieveShow achieveShow = Panel<AchieveShow>();
        Add<Button>(achieveShow.gameObject, "Panel/TipImage/NormalBtn");
        Add<Button>(achieveShow.gameObject, "Panel/TipImage/UnnormalBtn");
        Add<Text>(achieveShow.gameObject, "Panel/TipImage/Text");
        Done(achieveShow);

        Done(Panel<AddTalentPointPanel>("AddPointBtn=OnAddTalentPointClick", "CloseBtn=OnExit"));

        AssassinListPanel assassins = Panel<AssassinListPanel>("CloseBtn=OnCloseBtnClick", "tips=OnTipsClick",
            "showUnlock=UnlockTip");
        assassins.viewportObj = Child(assassins.gameObject, "viewportObj");
        assassins.root = Child(assassins.viewportObj, "root").transform;
        assassins.taskItem = Item<AssassinItem>(assassins.root, "AssassinItem").gameObject;
        assassins.tips = Child(assassins.gameObject, "tips", false);
        assassins.info = Add<Text>(assassins.tips, "info");
        // This Find depends on the "showUnlock=UnlockTip" entry above creating a Button there;
        // drop that entry and this line throws.
        assassins.showUnlock = assassins.gameObject.transform.Find("showUnlock").GetComponent<Button>();
        assassins.business = Add<Image>(assassins.showUnlock.gameObject, "business");
        Done(assassins);

        Done(Panel<AssassnEndPanel>("CloseBtn=CloseBtnClick"));
        Done(Panel<BuyLandPanel>("BuyBtn=OnBuyLandBtnClick", "CloseBtn=OnCloSeClick"));
        Done(Panel<CommitPanel>("CommitBtn=OnCommitClick", "CloseBtn=OnCloseClick"));

        EventPanel evt = Panel<EventPanel>("EventRoot/YesButton=YesBtnClick", "EventRoot/noBtn=NoBtnClick",
            "ResultRoot/CloseBtn=CloseBtnClick", "AddMarketButtonObj=AddMarketButtonClck");
        GameObject eventRoot = Child(evt.gameObject, "EventRoot");
        evt.EventRoot = eventRoot;
        evt.EventText = Add<Text>(eventRoot, "EventText");
        evt.YesBtn = Add<Text>(eventRoot, "YesButton/YesBtn");
        evt.YesCost = Add<Text>(eventRoot, "YesButton/YesCost");
        evt.noBtn = Child(eventRoot, "noBtn");
        evt.NoBtn = Add<Text>(evt.noBtn, "NoBtn");
        evt.NoCost = Add<Text>(evt.noBtn, "NoCost");
        evt.ResultRoot = Child(evt.gameObject, "ResultRoot", false);
        evt.ResultText = Add<Text>(evt.ResultRoot, "ResultText");
        evt.AddMarketButtonObj = Child(evt.gameObject, "AddMarketButtonObj");
        Done(evt);

        Done(Panel<GameTipPanel>("CloseBtn=OnExit"));

        LandExchangePanel exchange = Panel<LandExchangePanel>("ExchangeBtn=OnExchangeBtnClick", "CloseBtn=OnExit");
        exchange.exchangeType = Add<Text>(exchange.gameObject, "ExchangeBtn/exchangeType");
        Done(exchange);

        Done(Panel<NewGuideTipsPanel>());
        Done(Panel<RatePanel>("RateBtn=Rate", "CloseBtn=CloseBtnClick"));

        RespawnUIPanel respawn = Panel<RespawnUIPanel>("RespawnBtn=OnRespawnBtnClick", "CancelBtn=OnCancleBtnClick",
            "GameObjCloseBtn=OnCloseBtnClick");
        if (respawn.GetComponent<CanvasGroup>() == null)
        {
            respawn.gameObject.AddComponent<CanvasGroup>();
        }
        respawn.GameObjCloseBtn = Child(respawn.gameObject, "GameObjCloseBtn", false);
        Done(respawn);

        SettingPanel setting = Panel<SettingPanel>("SoundBtn=OnSettingClick", "CloseBtn=OnCloseClick",
            "PrivacyBtn=ysxy", "AgreementBtn=yhxy");
        setting.left = Add<Image>(setting.gameObject, "SoundBtn/left");
        setting.right = Add<Image>(setting.gameObject, "SoundBtn/right");
        // Order left, then right, matching the two SoundBtn images.
        setting.settingTxt = new[] { Add<Text>(setting.left.gameObject, "Text"), Add<Text>(setting.right.gameObject, "Text") };
        Done(setting, "sprites=2");

        TalentSystemPanel talents = Panel<TalentSystemPanel>("adsObj=OnAddTalentPointClick", "CloseBtn=OnExit");
        talents.adsObj = Child(talents.gameObject, "adsObj");
        talents.AdsAddPoint = Add<Text>(talents.adsObj, "AdsAddPoint");
        Image[] lines = new Image[talents.linesId.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            // One hidden line per linesId entry, named "Line" plus the id, e.g. Line followed by
            // the first id.
            lines[i] = Add<Image>(talents.gameObject, "Lines/Line" + talents.linesId[i], false);
        }
        talents.lines = lines;
        for (int i = 0; i < 14; i++)
        {
            // Named as the editor names duplicates: "TalentItem", "TalentItem (1)", ...
            TalentItem item = Item<TalentItem>(Child(talents.gameObject, "Talents").transform, i == 0 ? "TalentItem" : "TalentItem (" + i + ")", "bgSprite=2");
            // Ids run 1001 to 1014 for the 14 items.
            item.talentId = 1001 + i;
            // Unlike other templates these items are the shown entries, so Item's inactive start
            // is undone.
            item.gameObject.SetActive(true);
        }
        Done(talents);

        TalentTipsPanel talentTips = Panel<TalentTipsPanel>("cancleObj=OnExit", "talentOK=OnOKClick");
        talentTips.costItem = Child(talentTips.gameObject, "costItem");
        talentTips.number = Add<Text>(talentTips.costItem, "number");
        talentTips.cancleObj = Child(talentTips.gameObject, "cancleObj");
        talentTips.okObj = Child(talentTips.gameObject, "talentOK");
        Done(talentTips);

        TaskPanel tasks = Panel<TaskPanel>("CloseBtn=OnCloseBtnClick", "tips=OnTipsClick");
        tasks.root = Child(tasks.gameObject, "root").transform;
        tasks.taskItem = Item<TaskItem>(tasks.root, "TaskItem").gameObject;
        tasks.tips = Child(tasks.gameObject, "tips", false);
        tasks.info = Add<Text>(tasks.tips, "info");
        Done(tasks);

        Done(Panel<TestUIPanel>("TestBtn=TestMethod", "CloseBtn=OnExit"));
        Done(Panel<ADPanel>("OkBtn=OkBtnClick", "CloseBtn=CloseBtnClick"));
        Done(Panel<EndingTipPanel>("CloseBtn=CloseBtnClick"));
        Done(Panel<ADEventPanel>("OkBtn=OkBtnClick", "CloseBtn=CloseBtnClick"));
        Done(Panel<BuyMarketPanel>("OkBtn=OkBtnClick", "CloseBtn=CloseBtnClick"));
    }

    static void MainGame()
    {
        MainGamePanel p = Panel<MainGamePanel>("NextYearBtn=NextYear", "AchievementBtn=OnAchievementBtnClick",
            "TalentBtn=OnTalentSystemBtnClick", "AddMarketBtn=OpenAddMarketPanel", "MiDaoBtn=OpenMiDaoPanel",
            "addMoneyAdsObj/AddMoneyBtn=OpenAddMoneyPanel", "addReputationAdsObj=AddReputation", "saveDataAdsObj=SaveData");
        GameObject go = p.gameObject;
        GameObject market = Child(go, "MarketPage");
        GameObject land = Child(go, "LandPage", false);
        // Page 0 is the market, page 1 the land page, hidden at first.
        p.page = new List<GameObject> { market, land };

        // The templates the lists are made from: the guide looks for their clones by name,
        // "Item(Clone)" (a good in the market) and "ItemItem(Clone)" (a good held).
        p.MarketItemRoot = Child(market, "MarketItemRoot").transform;
        p.MarketItemUIPrefab = Item<MarketItemUI>(p.MarketItemRoot, "Item");
        p.ownItemRoot = Child(market, "OwnItemRoot").transform;
        p.ownItemUIPrefab = Item<OwnItemUI>(p.ownItemRoot, "ItemItem");
        p.StoreCount = Add<Text>(market, "StoreCount");

        p.landItemRoot = Child(land, "LandItemRoot").transform;
        LandItem landItem = Item<LandItem>(p.landItemRoot, "LandItem");
        landItem.BuyAndSellObj = Child(landItem.gameObject, "BuyAndSellObj", false);
        Btn(landItem.BuyAndSellObj, "BuyLandBtn", landItem, "BuyLand");
        Btn(landItem.BuyAndSellObj, "SellLandBtn", landItem, "SellLand");
        landItem.CreateLandObj = Btn(landItem.gameObject, "CreateLandObj", landItem, "CreateBtnClick", false).gameObject;
        landItem.LockedLandObj = Child(landItem.gameObject, "LockedLandObj", false);
        landItem.LockedTips = Add<Text>(landItem.LockedLandObj, "LockedTips");
        landItem.ColdLandObj = Child(landItem.gameObject, "ColdLandObj", false);
        landItem.coldTxt = Add<Text>(landItem.ColdLandObj, "coldTxt");
        landItem.icon = Btn(landItem.gameObject, "icon", landItem, "OnIconInfomationClick").gameObject.AddComponent<Image>();
        // Fill runs after the hand-set fields, so those stay as set here.
        Fill(landItem);
        p.LandItemPrefab = landItem;

        p.currentAge = Add<Text>(go, "AgeRootGo/currentAge");
        // The free-money button (hidden after five uses) inside the ad offer (hidden without ads).
        p.adCount = Add<Text>(go, "addMoneyAdsObj/AddMoneyBtn/adCount");
        p.addMoneyAdsObj = Child(go, "addMoneyAdsObj");
        p.skillRedPoint = Child(go, "TalentBtn/skillRedPoint", false);
        p.landRedPoint = Child(go, "landRedPoint", false);
        p.coinCurrencyEffect = Add<CurrencyEffect>(go, "coinCurrencyEffect");
        // This effect is the coin one.
        p.coinCurrencyEffect.currencyType = CurrencyEffect.CurrencyType.coin;
        Fill(p.coinCurrencyEffect);
        Done(p);
    }

    /// <summary>
    /// A panel prefab named after its class, with buttons given as "path=Handler".
    /// </summary>
    static T Panel<T>(params string[] buttons) where T : BasePanel
    {
        // ToString gives the namespace-qualified name, which equals the class name only for these
        // global-namespace panels; Done registers under the same name.
        GameObject go = Prefab(typeof(T).ToString());
        T panel = go.AddComponent<T>();
        foreach (string b in buttons)
        {
            // Each entry needs an '='; without one pair[1] throws IndexOutOfRangeException, and
            // text after a second '=' is dropped.
            string[] pair = b.Split('=');
            Btn(go, pair[0], panel, pair[1]);
        }
        return panel;
    }

    /// <summary>
    /// A list entry template (inactive; the panel copies and shows it) whose own fields are filled
    /// and whose click runs its Click / OnClick / OnBtnClick handler.
    /// </summary>
    static T Item<T>(Transform parent, string name, string lengths = "") where T : Component
    {
        T item = Add<T>(parent.gameObject, name, false);
        // Every matching name gets a listener on the same button, so a type with both Click and
        // OnClick runs both.
        foreach (string handler in new[] { "Click", "OnClick", "OnBtnClick" })
        {
            // GetMethod sees public methods only and throws AmbiguousMatchException when a name is
            // overloaded.
            if (typeof(T).GetMethod(handler) != null)
            {
                Button button = item.GetComponent<Button>() ?? item.gameObject.AddComponent<Button>();
                button.onClick.AddPersistentListener(item, handler);
                // TaskItem and AssassinItem keep their button in a field.
                if (typeof(T).GetField("tipsBtn") != null)
                {
                    typeof(T).GetField("tipsBtn").SetValue(item, button);
                }
            }
        }
        Fill(item, lengths);
        return item;
    }

    static void Done(BasePanel panel, string lengths = "")
    {
        Fill(panel, lengths);
        // Key "UI/" plus the type's full name, the same name Panel gave the prefab.
        Host.RegisterPrefab("UI/" + panel.GetType(), panel.gameObject);
    }
}
