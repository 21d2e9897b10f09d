using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Achievements, ad offers, saving, redeem codes, settings, guides, rating, channels, the SDK
/// wrappers and tips, then the rules they rest on.
/// </summary>
public class ServiceTests : GameTest
{
    static string Logged => string.Join("\n", Host.Log);

    static int Count(string line) => Host.Log.Count(l => l.Contains(line));

    static void Channel(string name) => Environment.SetEnvironmentVariable("GAME_CHANNEL", name);

    static GameObject[] ActiveChildren(string path) =>
        Enumerable.Range(0, Find(path).transform.childCount).Select(i => Find(path).transform.GetChild(i).gameObject)
            .Where(go => go.activeSelf).ToArray();

    static string LastRedeemTip() => ActiveChildren("PlayUIGroup").Last(go => go.name == "tipText(Clone)").GetComponent<Text>().text;

    // 15: the unlock pop-up shows the achievement, packs up on a tap and asks for a rating once.
    [Fact]
    public void UnlockPopUpShowsTheAchievementAndPacksUpOnATap()
    {
        Launch("FirstStart=1", "Achievement1009=1");
        Do("call GameManager.AchieveUnlocShow 1009");
        Assert.Equal("第一次刺杀国王成功", TextOf("AchieveUnlocK/PopBg/Text"));
        Do("click AchieveUnlocK");
        Do("wait 0.2");
        Assert.False(Shown("AchieveUnlocK"));
        Assert.Equal(2, PlayerPrefs.GetInt("Achievement1009"));
        Assert.True(Shown("RatePanel(Clone)"));
    }

    // 15: the task list counts earned achievements, shows each condition (??? when hidden) and is rebuilt on reopening.
    [Fact]
    public void TaskListCountsAchievementsAndShowsTheirConditions()
    {
        Launch("FirstStart=1", "Achievement1001=1", "Achievement1005=-1");
        Do("click TaskBtn");
        Assert.Equal("1/13", TextOf("TaskPanel(Clone)/achieveNum"));
        GameObject[] items = ActiveChildren("TaskPanel(Clone)/root");
        Assert.Equal(13, items.Length);
        Assert.Equal("achievement/名扬四海_A", items[0].GetComponent<TaskItem>().Icon.sprite.name);
        Assert.Equal("achievement/另辟蹊径_D", items[4].GetComponent<TaskItem>().Icon.sprite.name);
        Do("click TaskItem(Clone)");
        Assert.Equal("名声达到1500后刺杀国王", TextOf("TaskPanel(Clone)/tips/info"));
        items[4].GetComponent<TaskItem>().OnBtnClick();
        Assert.Equal("???", TextOf("TaskPanel(Clone)/tips/info"));
        Do("click TaskPanel(Clone)/tips");
        Assert.False(Shown("TaskPanel(Clone)/tips"));
        Do("click TaskPanel(Clone)/CloseBtn");
        Do("click TaskBtn");
        Assert.Equal(13, ActiveChildren("TaskPanel(Clone)/root").Length);

        // A cached panel that was destroyed (as by a scene reload) is made again.
        UnityEngine.Object.Destroy(Find("TaskPanel(Clone)"));
        Do("wait 0.1");
        Do("click TaskBtn");
        Assert.Equal("1/13", TextOf("TaskPanel(Clone)/achieveNum"));
    }

    // 15: the assassin list slides in from the title, its locked business icon tells how to unlock it, and it slides out.
    [Fact]
    public void AssassinListOpensFromTheTitleWithItsUnlockTip()
    {
        Launch("FirstStart=1");
        Do("click AssassinBtn");
        Assert.Equal(13, ActiveChildren("AssassinListPanel(Clone)/viewportObj/root").Length);
        Do("click AssassinItem(Clone)");
        Assert.Equal("名声达到1500后刺杀国王", TextOf("AssassinListPanel(Clone)/tips/info"));
        Assert.True(Find("showUnlock/business").GetComponent<Image>().color == Color.black);
        Do("click showUnlock");
        Assert.Equal("在小目标玩法下赚取金币超过一个亿！", TextOf("TipPanel(Clone)/descTip"));
        Do("click AssassinBtn");
        Assert.False(Shown("AssassinListPanel(Clone)"));
        PlayerPrefs.SetInt("BusinessAchieve1011", 1);
        Do("click AssassinBtn");
        Assert.True(Find("showUnlock/business").GetComponent<Image>().color == Color.white);
    }

    // 16: on an ad channel the reputation offer gives 20 and the free money pays 100,000 five times, then hides.
    [Fact]
    public void MarketAdOffersGiveReputationAndFreeMoneyFiveTimes()
    {
        Channel("233");
        EnterMarket("KingGuide=1");
        Do("click addReputationAdsObj");
        Assert.Equal("20", TextOf("ReputationText"));
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal($"免费加钱\n({i}/5)", TextOf("AddMoneyBtn/adCount"));
            Do("click AddMoneyBtn");
            Assert.EndsWith($"({i}/5)", TextOf("ADPanel(Clone)/descText"));
            Do("click ADPanel(Clone)/OkBtn");
        }
        Assert.Equal("600,000", TextOf("currentCash"));
        Assert.False(Shown("AddMoneyBtn"));
        Assert.Equal(5, Count("GSA.Event: show_moneyAdd {}"));
    }

    // 16: the storage offers of the market (BuyMarketPanel) and of the event panel each add 20 slots.
    [Fact]
    public void StorageOffersAddTwentySlotsEach()
    {
        Channel("233");
        EnterMarket("KingGuide=1");
        Do("click AddMarketBtn");
        Assert.Equal("观看广告，仓库容量+20\n(100 → 120)", TextOf("BuyMarketPanel(Clone)/descText"));
        Do("click BuyMarketPanel(Clone)/OkBtn");
        Do("wait 1");
        Assert.False(Shown("BuyMarketPanel(Clone)"));
        Assert.Equal("(0/120)", TextOf("StoreCount"));
        UIManager.ins.GetPanel<EventPanel>().OnEnter();
        Do("wait 0.5");
        Do("click AddMarketButtonObj");
        Do("wait 1");
        Assert.False(Shown("AddMarketButtonObj"));
        Assert.Equal("(0/140)", TextOf("StoreCount"));
        Assert.Equal(1, Count("GSA.Event: show_marketAdd {}"));
        Assert.Equal(2, Count("GSA.Event: ad_marketAdd {}"));
    }

    // 16: the market tip's shortcut (after the trading guide, with ads) starts the assassination through the passage.
    [Fact]
    public void MarketTipShortcutStartsTheAssassinationAfterTheAd()
    {
        Channel("233");
        EnterMarket("KingGuide=1");
        Do("click MarketTipPanel(Clone)/miDaoObj");
        Assert.Equal(-1, PlayerPrefs.GetInt("Achievement1005"));
        Assert.Contains("GSA.Event: ad_cheat {}", Logged);
        Assert.True(Shown("Ani"));
        Do("wait 0.5");
        Assert.False(Shown("Ani"));
        Assert.False(Shown("MainGamePanel(Clone)"));
        Assert.True(Shown("NewScene(Clone)/UI/AttackSlider"));
    }

    // 16: the passage button asks for an ad where there are ads and goes at once where there are none.
    [Theory]
    [InlineData("233")]
    [InlineData("default")]
    public void PassageButtonStartsTheAssassination(string channel)
    {
        Channel(channel);
        EnterMarket("KingGuide=1");
        bool ads = channel == "233";
        Assert.Equal(ads, Shown("MarketTipPanel(Clone)/miDaoObj"));
        Do("click MarketTipPanel(Clone)/CloseBtn");
        Do("click MiDaoBtn");
        if (ads)
        {
            Assert.Equal("观看广告，从密道潜入王宫刺杀国王", TextOf("ADPanel(Clone)/descText"));
            Do("click ADPanel(Clone)/OkBtn");
        }
        Assert.True(Shown("Ani"));
        Do("wait 0.5");
        Assert.False(Shown("Ani"));
        Assert.False(Shown("MainGamePanel(Clone)"));
        Assert.True(Shown("NewScene(Clone)/UI/AttackSlider"));
        Assert.Equal(ads ? 1 : 0, Count("GSA.Event: show_cheat {}"));
    }

    // 16: the banner shows at once and every 60 s; interstitials come on every second market tip when the
    // online switch is on and on every fifth tip closed, only after the guide level.
    [Fact]
    public void BannerLoopsAndInterstitialsFollowTheMarketTips()
    {
        Channel("233");
        TJCfg.onlineParam = "[{\"key\":\"OnLineMarketInfo\",\"value\":\"On\"}]";
        try
        {
            EnterMarket("KingGuide=1");
        }
        finally
        {
            TJCfg.onlineParam = null;
        }
        Assert.Equal(1, Count("ADS.ShowBanner"));
        Do("wait 60");
        Assert.Equal(2, Count("ADS.ShowBanner"));
        for (int i = 1; i <= 5; i++)
        {
            if (i > 1)
            {
                Do("click NextYearBtn");
            }
            Do("click MarketTipPanel(Clone)/CloseBtn");
            Assert.Equal(i / 2 + i / 5, Count("ADS.ShowNormal"));
        }
        PlayerPrefs.SetInt("GuideState", 1);
        Do("call AdManager.ShowIncent");
        Assert.Equal(3, Count("ADS.ShowNormal"));
    }

    // 17: the save offer keeps the life for the next launch; DeleteData starts the next one afresh.
    [Fact]
    public void SaveByAdIsLoadedNextLaunchUntilDeleted()
    {
        Channel("233");
        EnterMarket("KingGuide=1");
        Do("click addReputationAdsObj");
        Do("click saveDataAdsObj");
        Assert.Equal("存档成功！", TextOf("TipPanel(Clone)/descTip"));
        Assert.Contains("GSA.Event: archive {}", Logged);
        EnterMarket();
        Assert.Equal("20", TextOf("ReputationText"));
        MainGamePanel.DeleteData();
        Assert.Equal(1, PlayerPrefs.GetInt("maxreputationCode"));
        EnterMarket();
        Assert.Equal("0", TextOf("ReputationText"));
    }

    // 17: the exit panel cancels, saves for free (kept for the next launch) and quits without saving.
    [Fact]
    public void ExitPanelCancelsSavesForFreeAndQuits()
    {
        EnterMarket("KingGuide=1");
        Do("click MarketTipPanel(Clone)/CloseBtn");
        Do("click NextYearBtn");
        Do("click ExitBtn");
        Do("click GameoverManager/CancelBtn");
        Assert.False(Shown("GameoverManager"));
        Do("click ExitBtn");
        Do("click GameoverManager/FreeSaveBtn");
        Assert.True(Shown("GameoverManager/saveSuccess"));
        Assert.False(Host.QuitRequested);
        Do("click GameoverManager/NoSaveBtn");
        Assert.True(Host.QuitRequested);
        EnterMarket();
        Assert.Equal("21/70", TextOf("currentAge"));
    }

    // 18: a code typed on the title pays once: CCSGW gives the 与世无争 achievement and 200,000 starting money.
    [Fact]
    public void RedeemCodeTypedOnTheTitlePaysItsReward()
    {
        Launch("FirstStart=1", "GuideState=2");
        Do("click duiHuanBtn");
        Do("type redeemInput CCSGW000001");
        Do("click RedeemBtn");
        Assert.Equal(300000m, GameManager.playerData.cashMoney);
        Assert.Equal("使用兑换码领取", TextOf("AchieveUnlocK/PopBg/Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement1008"));
        Assert.Contains("GSA.Event: achievement {1008=}", Logged);
        Assert.Equal("nps", PlayerPrefs.GetString("REDEEM"));
        Do("click redeemBg/CloseBtn");
        Assert.False(Shown("redeemPanel"));
        Do("click PlayBtn");
        Assert.Equal("300,000", TextOf("currentCash"));
    }

    // 19: the setting panel turns sound (and the music) off, kept for the next launch, and on; it opens the policy pages.
    [Fact]
    public void SettingsTurnSoundOffAndOnAndOpenThePolicyPages()
    {
        Launch("FirstStart=1");
        Do("click SettingBtn");
        Assert.Equal("开", TextOf("SoundBtn/left/Text"));
        Do("click SoundBtn");
        Assert.Equal("关", TextOf("SoundBtn/right/Text"));
        Assert.False(LevelSceneManager.Instance.g_BackgroundMusic.isPlaying);
        Launch();
        Assert.False(LevelSceneManager.Instance.g_BackgroundMusic.isPlaying);
        Do("click SettingBtn");
        Assert.Equal("关", TextOf("SoundBtn/right/Text"));
        Do("click SoundBtn");
        Assert.Equal("开", TextOf("SoundBtn/left/Text"));
        Assert.True(LevelSceneManager.Instance.g_BackgroundMusic.isPlaying);
        Assert.Contains("APP.PrivacyPolicy", Do("click SettingPanel(Clone)/PrivacyBtn"));
        Assert.Contains("APP.UserAgreement", Do("click SettingPanel(Clone)/AgreementBtn"));
    }

    // 20: the trading guide leads through its named objects, one tip each, and then marks KingGuide done.
    [Fact]
    public void TradingGuideLeadsThroughBuyingSellingAndTheNextYear()
    {
        EnterMarket();
        // The guide lifts the first good listed, so the starting cash buys every good at its dearest.
        Assert.All(Table<shopItemData>.values, good => Assert.True(good.pricemax * good.lowcoefficient < 100000, good.name));
        Do("click MarketTipPanel(Clone)/CloseBtn");
        (string click, string tip)[] steps =
        {
            ("Item(Clone)", "-点击购买商品-"), ("BuyItemButton", "-购买-"), ("ItemItem(Clone)", "-点击出售商品-"),
            ("SellItemButton", "-出售-"), ("AgeRootGo", "-赚够一个亿，进入皇宫-"), ("NextYearBtn", "-点击进入下一年-"),
        };
        foreach ((string click, string tip) in steps)
        {
            Assert.Equal(tip, TextOf("NewGuideTipsPanel(Clone)/tipsTxt"));
            Assert.NotNull(Find(click).GetComponent<Canvas>());
            if (click == "BuyItemButton")
            {
                Do("slide BuyTipPanel(Clone)/slider 1");
            }
            Do("click " + click);
        }
        Assert.False(Shown("NewGuideTipsPanel(Clone)"));
        Assert.Null(Find("AgeRootGo").GetComponent<Canvas>());
        Assert.Equal(1, PlayerPrefs.GetInt("KingGuide"));
    }

    // 20: AchieveGuid lifts the task button until it is tapped, which opens the task list.
    [Fact]
    public void AchievementGuideLiftsTheTaskButtonUntilTapped()
    {
        Launch("FirstStart=1");
        LevelManager.Instance.achieveGuid.GetComponent<AchieveGuid>().OnEnter(false);
        Assert.Equal("点击成就查看已解锁的成就", TextOf("AchieveGuid/tipsTxt"));
        Assert.NotNull(Find("TaskBtn").GetComponent<Canvas>());
        Do("click TaskBtn");
        Assert.False(Shown("AchieveGuid"));
        Assert.Null(Find("TaskBtn").GetComponent<Canvas>());
        Assert.True(Shown("TaskPanel(Clone)"));
    }

    // 20: the skill guide lifts the skill button, then leads to upgrading talent 1008 with 160 points given.
    [Fact]
    public void SkillGuideLeadsFromTheSkillButtonToAnUpgrade()
    {
        Launch("FirstStart=1", "GuideState=2", "KingGuide=2");
        LevelManager.Instance.achieveGuid.GetComponent<AchieveGuid>().OnEnter(true);
        Assert.Equal("点击技能按钮", TextOf("AchieveGuid/tipsTxt"));
        Do("click SkillBtn");
        Assert.False(Shown("AchieveGuid"));
        Assert.Equal("-点击升级技能-", TextOf("NewGuideTipsPanel(Clone)/tipsTxt"));
        int points = GameManager.talentData.talentPoint;
        Do("click TalentItem (7)");
        Assert.Equal(points + 160, GameManager.talentData.talentPoint);
        Do("click talentOK");
        Assert.False(Shown("NewGuideTipsPanel(Clone)"));
        Assert.Equal(1, GameManager.talentData.talent[1008].Level);
    }

    // 20: on the first level the guide says to hold, then that a full bar knocks the king out; later levels have none.
    [Fact]
    public void LevelGuideFollowsThePointerOnTheFirstLevelOnly()
    {
        Launch("FirstStart=1");
        Do("click PlayBtn");
        Assert.Equal("长按屏幕举起武器", TextOf("Guide/GuideText"));
        Do("call LevelManager.OnEventTriggerPointerDown");
        Assert.Equal("进度条满可敲晕国王", TextOf("Guide/GuideText"));
        Do("call LevelManager.OnEventTriggerPointerUp");
        Assert.Equal("长按屏幕举起武器", TextOf("Guide/GuideText"));
        Do("click guidImage1");
        Assert.False(Shown("Guide/guidImage1"));
        Launch("FirstStart=1", "GuideState=1");
        Do("click PlayBtn");
        Assert.False(Shown("Guide"));
    }

    // 21: closing the talent panel asks for a rating until rated; rating gives 200 talent points and a tip.
    [Fact]
    public void RatingAskedOnTalentPanelCloseUntilRated()
    {
        Launch("FirstStart=1");
        Do("click SkillBtn");
        Do("click TalentSystemPanel(Clone)/CloseBtn");
        Do("click RatePanel(Clone)/CloseBtn");
        Assert.Contains("GSA.Event: closeRate {}", Logged);
        Assert.False(Shown("RatePanel(Clone)"));
        Do("click SkillBtn");
        Do("click TalentSystemPanel(Clone)/CloseBtn");
        int points = GameManager.talentData.talentPoint;
        Do("click RatePanel(Clone)/RateBtn");
        Do("wait 0.5");
        Assert.Contains("RateApp.RateGame", Logged);
        Assert.Contains("GSA.Event: goodRate {}", Logged);
        Assert.Equal(points + 200, GameManager.talentData.talentPoint);
        Assert.Contains($"\"talentPoint\":{points + 200}", File.ReadAllText(DataDir + MainGamePanel.saveFileURL));
        Assert.Equal("恭喜获得200技能点，刺杀成功率提高10%。", TextOf("TipPanel(Clone)/descTip"));
        Do("click TipPanel(Clone)/CloseBtn");
        Do("click SkillBtn");
        Do("click TalentSystemPanel(Clone)/CloseBtn");
        Assert.False(Shown("RatePanel(Clone)"));
    }

    // 21: the third life summary's close opens the comment panel; commenting opens the store and waits a day.
    [Fact]
    public void ThirdLifeSummaryOpensTheCommentPanel()
    {
        EnterMarket("KingGuide=2");
        for (int life = 1; life <= 3; life++)
        {
            Assert.False(Shown("CommitPanel(Clone)"));
            Do("call GameManager.GameOver");
            for (int i = 0; i < 20 && !Shown("RecordTipPanel(Clone)/closeBtn"); i++)
            {
                Do("wait 5");
            }
            Do("click RecordTipPanel(Clone)/closeBtn");
        }
        Assert.True(Shown("CommitPanel(Clone)"));
        Do("click CommitPanel(Clone)/CommitBtn");
        Assert.False(Shown("CommitPanel(Clone)"));
        Assert.Contains("RateApp.RateGame", Logged);
        DateTime now = DateTime.Now;
        Assert.Equal($"{now.Year},{now.Month},{now.Day}", PlayerPrefs.GetString("CommentTime"));
        Do("call AdManager.EnableCommentPanel");
        Assert.False(Shown("CommitPanel(Clone)"));
    }

    // 22: the channel decides the ads (banner and market offers), the 4399 icon and the oppo game-center button.
    [Theory]
    [InlineData("233", true, false, false)]
    [InlineData("4399", false, true, false)]
    [InlineData("oppo", false, false, true)]
    public void ChannelDecidesAdsIconAndGameCenter(string channel, bool ads, bool icon, bool gameCenter)
    {
        Channel(channel);
        Launch("FirstStart=1", "GuideState=2");
        Assert.Equal(ads, Count("ADS.ShowBanner") > 0);
        Assert.Equal(icon, Shown("PlayUIGroup/Icon"));
        Assert.Equal(gameCenter, Shown("PlayUIGroup/SplendidGame"));
        if (gameCenter)
        {
            Assert.Contains("jumpLeisureSubject", Do("click SplendidGame"));
        }
        Do("click PlayBtn");
        Assert.Equal(ads, Shown("addMoneyAdsObj"));
        Assert.Equal(ads, Shown("addReputationAdsObj"));
        Assert.Equal(ads, Shown("saveDataAdsObj"));
        Do("click TalentBtn");
        Do("click TalentSystemPanel(Clone)/CloseBtn");
        Do("click TalentBtn");
        Assert.Equal(ads, Shown("adsObj"));
    }

    // 22: the native ad view shows the listed ads one a click, keeps the last when none is left, and closes.
    [Fact]
    public void NativeAdViewShowsListedAdsUntilNoneIsLeft()
    {
        string list = Path.Combine(DataDir, "native.txt");
        File.WriteAllLines(list, new[] { "Sword|Sharp|i1|m1|l1", "Shield|Strong|i2|m2|l2" });
        Environment.SetEnvironmentVariable("NATIVE_ADS", list);
        Launch("FirstStart=1");
        Assert.Equal("Sharp", TextOf("NativeAd/desc"));
        Assert.Equal("m1", Find("NativeAd/image").GetComponent<Image>().sprite.name);
        string clicked = Do("click NativeAd");
        Assert.Contains("Native ad clicked: Sword", clicked);
        Assert.Contains("Native ad shown: Shield", clicked);
        Assert.Equal("Shield", TextOf("NativeAd/title"));
        Assert.DoesNotContain("Native ad shown", Do("click NativeAd"));
        Assert.Equal("Shield", TextOf("NativeAd/title"));
        Do("click NativeAd/closeBtn");
        Assert.False(Shown("NativeAd"));
        Environment.SetEnvironmentVariable("NATIVE_ADS", Path.Combine(DataDir, "none.txt"));
        Launch("FirstStart=1");
        Assert.Equal("", TextOf("NativeAd/title"));
    }

    // 23: the ads and billing wrappers as callers use them: callbacks under DevKit keys run, purchases fail unpaid.
    [Fact]
    public void AdsAndBillingWrappersRunTheCallersCallbacks()
    {
        Launch("FirstStart=1");
        TJAds.Param reward = new TJAds.Param();
        string events = "";
        reward.cbi.Add(TJ.DevKit.EventType.发放奖励, () => events += "reward ");
        reward.cbi.Add(TJ.DevKit.EventType.关闭, () => events += "close");
        TJAds.ShowReward(reward);
        Assert.Equal("reward close", events);
        TJAds.ShowBanner();
        TJAds.RemoveBanner();
        TJAds.ShowNormal();
        Assert.Contains("ADS.ShowBanner: banner at CENTER, BOTTOM", Logged);
        Assert.Contains("ADS.RemoveBanner", Logged);
        Assert.Contains("ADS.ShowNormal", Logged);
        Assert.Empty(TJAds.tags);
        Assert.True(TJAds.freeAd);
        TJAds.freeAd = false;
        Launch("FirstStart=1");
        Assert.False(TJAds.freeAd);
        TJIap.Param purchase = new TJIap.Param();
        purchase.product.price = 6;
        purchase.cbi.Add(TJ.DevKit.EventType.失败, () => events = "failed");
        TJCfg.testPrice = 1;
        try
        {
            TJIap.Purchase(purchase);
        }
        finally
        {
            TJCfg.testPrice = 0;
        }
        Assert.Equal("failed", events);
        Assert.Equal(1, purchase.product.price);
    }

    // 23: analytics, config and app wrappers as callers use them; Escape quits.
    [Fact]
    public void AnalyticsConfigAndAppWrappersAndEscapeQuits()
    {
        Channel("oppo");
        Launch("FirstStart=1");
        AdManager.Event("achievement", "1009", "5");
        AdManager.Event("archive", "", "dropped");
        TJGsa.Event("plain");
        Assert.Contains("GSA.Event: achievement {1009=5}", Logged);
        Assert.Contains("GSA.Event: archive {}", Logged);
        Assert.Contains("GSA.Event: plain {}", Logged);
        bool synced = false;
        TJCfg.WaitForData(() => synced = true);
        Assert.True(synced && TJCfg.adOpen);
        Assert.Equal("oppo", TJApp.channel);
        TJApp.ShowToast("暂无广告");
        Assert.Contains("ShowToast = 暂无广告", Logged);
        Assert.False(Host.QuitRequested);
        Do("key Escape");
        Assert.True(Host.QuitRequested);
    }

    // 24: tips rise and hide; a tip shown while another rises takes a new object, hidden ones are reused.
    [Fact]
    public void ShowTipsRiseHideAndAreReused()
    {
        Launch("FirstStart=1");
        UIManager.ins.ShowTips("first");
        UIManager.ins.ShowTips("second");
        Assert.Equal(new[] { "first", "second" }, ActiveChildren("Scripts").Select(go => go.GetComponent<Text>().text));
        Do("wait 1.1");
        Assert.Empty(ActiveChildren("Scripts"));
        UIManager.ins.ShowTips("third");
        Assert.Equal(2, Find("Scripts").transform.childCount);
        Assert.Equal("third", ActiveChildren("Scripts").Single().GetComponent<Text>().text);
    }

    // Rules: RedeemCode refuses an empty code, a wrong length, a bad tail, an unknown prefix and a number out of range.
    [Theory]
    [InlineData("", "兑换码不能为空")]
    [InlineData("ACSGW00001", "无效的兑换码")]
    [InlineData("ACSGW00001x", "无效的兑换码")]
    [InlineData("XCSGW000001", "无效的兑换码")]
    [InlineData("BCSGW000000", "无效的兑换码")]
    public void RedeemCodeRefusesMalformedCodes(string code, string tip)
    {
        Launch("FirstStart=1");
        Assert.False(PlayUIGroup.Instance.RedeemCode(code));
        Assert.Equal(tip, LastRedeemTip());
        Assert.Equal(100000m, GameManager.playerData.cashMoney);
        Assert.Equal("npc", PlayerPrefs.GetString("REDEEM", "npc"));
    }

    // Rules: each kind pays once and stays used after a restart, without using up the other kinds.
    [Fact]
    public void RedeemedKindStaysUsedAfterARestart()
    {
        Launch("FirstStart=1");
        int points = GameManager.talentData.talentPoint;
        Assert.True(PlayUIGroup.Instance.RedeemCode("ACSGW000001"));
        Assert.Equal("恭喜获得100技能点", LastRedeemTip());
        Assert.Equal(points + 100, GameManager.talentData.talentPoint);
        Assert.False(PlayUIGroup.Instance.RedeemCode("ACSGW000002"));
        Assert.Equal("该兑换码已失效", LastRedeemTip());
        Launch("FirstStart=1");
        Assert.False(PlayUIGroup.Instance.RedeemCode("ACSGW999999"));
        Assert.Equal("该兑换码已失效", LastRedeemTip());
        Assert.True(PlayUIGroup.Instance.RedeemCode("BCSGW000001"));
        Assert.Equal(150000m, GameManager.playerData.cashMoney);
    }

    // Rules: wealth codes rise past strict thresholds and never fall, records keep the age first reached,
    // and the rating is the row matching the wealth and reputation codes (none: empty).
    [Fact]
    public void RecordCodesRiseWithWealthAndPickTheRating()
    {
        Launch("FirstStart=1");
        RecordManager records = RecordManager.Instance;
        PlayerData data = GameManager.playerData;
        (decimal money, string rate)[] ladder =
        {
            (100000, "一生碌碌无为，默默无闻"), (100001, "小有积蓄，却无人知晓"), (8000001, "腰缠万贯，却是个闷声发财的主"),
            (95000001, "富可敌国，却从不抛头露面"), (1000000001, "天下首富，世人却不知其名"), (0, "天下首富，世人却不知其名"),
        };
        foreach ((decimal money, string rate) in ladder)
        {
            data.totleMoney = money;
            records.Check();
            Assert.Equal(rate, records.GetRate());
            data.currentAge++;
        }
        Assert.Equal("21岁，你的资产超过了十万", records.recordString[1002]);
        Assert.Equal("24岁，你的资产超过了十亿，天下财富尽归你手", records.recordString[1005]);
        data.reputation = 1;
        records.Check();
        Assert.Equal("", records.GetRate());
        Assert.Equal("26岁，街坊邻居开始听说你的名字", records.recordString[3002]);
    }

    // Rules: each DevKit key and its TJ twin share one slot, for any arity; other keys pass through.
    [Fact]
    public void CallbackInfoJoinsDevKitKeysWithTheirTjTwins()
    {
        CallbackInfo cbi = new CallbackInfo();
        TJ.CallbackInfo sdk = cbi;
        foreach (TJ.DevKit.EventType key in Enum.GetValues(typeof(TJ.DevKit.EventType)))
        {
            string ran = null;
            cbi.Set(key, () => ran = key.ToString());
            sdk.Run((TJ.EventType)(int)key);
            Assert.Equal(key.ToString(), ran);
        }
        int sum = 0;
        cbi.Add<int, int>(TJ.DevKit.EventType.成功, (a, b) => sum += a + b);
        cbi.Add<int, int>(TJ.EventType.Success, (a, b) => sum += a * b);
        sdk.Run(TJ.EventType.Success, 2, 3);
        Assert.Equal(11, sum);
        cbi.Add("custom", () => sum = 0);
        sdk.Run("custom");
        Assert.Equal(0, sum);
    }

    // Rules: online params come from the key/value list (defaults when unset or unreadable); a module is
    // on unless set to exactly "off".
    [Fact]
    public void OnlineParamsAndModuleStates()
    {
        Launch("FirstStart=1");
        try
        {
            Assert.Null(TJCfg.GetOnlineParam<OnLineArgs>().OnLineMarketInfo);
            TJCfg.onlineParam = "[{\"key\":\"OnLineMarketInfo\",\"value\":\"On\"},{\"key\":\"other\",\"value\":1}]";
            Assert.Equal("On", TJCfg.GetOnlineParam<OnLineArgs>().OnLineMarketInfo);
            TJCfg.onlineParam = "{not json";
            Assert.Null(TJCfg.GetOnlineParam<OnLineArgs>().OnLineMarketInfo);
            Assert.Contains("[Exception]", Logged);
        }
        finally
        {
            TJCfg.onlineParam = null;
        }
        Assert.True(TJCfg.GetModuleState(TJCfg.ModuleType.hutui));
        TJCfg.SetModuleState("wugan", "off");
        Assert.False(TJCfg.GetModuleState(TJCfg.ModuleType.wugan));
        TJCfg.SetModuleState("wugan", "OFF");
        Assert.True(TJCfg.GetModuleState("wugan"));
        TJCfg.SetModuleState("wugan", "on");
        Assert.True(TJCfg.GetModuleState(TJCfg.ModuleType.wugan));
    }
}
