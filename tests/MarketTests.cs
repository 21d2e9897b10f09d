/*
 * Exercises the market mode through its UI with xUnit tests built on the GameTest helpers. Each
 * test launches the game or enters the market, then sets fields on the shared player, talent and
 * event state. It then clicks, slides or calls objects by path and checks the texts shown and the
 * values stored. State is written straight into the static GameManager.playerData and talentData,
 * so whatever a test sets before a click is what the game reads during that click. Random outcomes
 * are pinned by reseeding Unity's generator just before the action that rolls. The last section
 * checks the rules underneath: event stepping, price states, talent values, land exchange sums and
 * event table rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// The market mode: goods, years, events, endings, lands and talents, and the rules they rest on.
/// </summary>
public class MarketTests : GameTest
{
    /// <summary>
    /// Re-reads GameManager.playerData on every access, so it keeps working after the game loads a
    /// save and replaces the object.
    /// </summary>
    static PlayerData P => GameManager.playerData;

    /// <summary>
    /// The "n0" format groups thousands and drops decimals, e.g. 5000 becomes "5,000". The expected
    /// strings throughout assume a culture whose group separator is a comma.
    /// </summary>
    static string N0(decimal value) => string.Format("{0:n0}", value);

    /// <summary>
    /// The parameterless GetComponentsInChildren skips inactive objects, so only goods rows that
    /// are currently shown are returned.
    /// </summary>
    static MarketItemUI[] Goods() => Find("MarketItemRoot").GetComponentsInChildren<MarketItemUI>();

    static LandItem[] Lands() => Find("LandItemRoot").GetComponentsInChildren<LandItem>();

    /// <summary>
    /// Resets Unity's global random generator. A seed holds only if no other draw happens between
    /// this call and the roll being pinned.
    /// </summary>
    static void Seed(int seed) => UnityEngine.Random.InitState(seed);

    // ---- 8 Entering the market ----

    /// <summary>Play loads the save and shows six goods with their states, the market tip, the lands and the goods held.</summary>
    [Fact]
    public void EnterMarket_LoadsTheSaveAndShowsGoodsTipLandsAndHoldings()
    {
        Launch("FirstStart=1", "GuideState=2", "KingGuide=2");
        // Only age, cash and reputation are set, so every other field keeps its PlayerData
        // default. The "70" in the age text and the capacity of 100 come from those defaults.
        PlayerData saved = new PlayerData { currentAge = 24, cashMoney = 5000, reputation = 7 };
        // OwnItem(id, price, count): this holding is 12 units bought at 8, as the checks on the
        // holdings row below confirm.
        saved.ownItems.Add(1001, new OwnItem(1001, 8, 12));
        PlayerPrefs.SetString("GameData", JsonConvert.SerializeObject(saved));
        // The save is written to PlayerPrefs under "GameData" before Play, so the load on Play
        // picks it up.
        Do("click PlayBtn");

        Assert.Equal("24/70", TextOf("currentAge"));
        Assert.Equal("5,000", TextOf("currentCash"));
        Assert.Equal("7", TextOf("ReputationText"));
        Assert.Equal("(12/100)", TextOf("StoreCount"));
        Assert.Equal(new[] { "大蒜", "12" }, new[] { TextOf("ItemItem(Clone)/nameText"), TextOf("ItemItem(Clone)/num") });
        Assert.Equal(8m, decimal.Parse(TextOf("ItemItem(Clone)/priceText")));

        MarketItemUI[] goods = Goods();
        // Six rows with six distinct IDs, so no good is listed twice.
        Assert.Equal(6, goods.Select(g => g.ID).Distinct().Count());
        string tip = "";
        foreach (MarketItemUI good in goods)
        {
            // Each row is checked against the MainGamePanel.marketItems entry under its own ID, so
            // the row and the model must agree on price and state.
            MarketItem item = MainGamePanel.marketItems[good.ID];
            Assert.Equal(Table<shopItemData>.Find(good.ID).name, good.nameText.text);
            Assert.Equal(N0(item.price), good.priceText.text);
            Assert.Equal(item.state != MarketItem.State.normal, good.arrowImage.gameObject.activeSelf);
            // State-to-colour rule: xuekui shows red, xuezhaun shows green, and normal shows
            // black.
            Color color = item.state == MarketItem.State.xuekui ? Color.red : item.state == MarketItem.State.xuezhaun ? Color.green : Color.black;
            Assert.True(color == good.priceText.color);
            // The expected tip is built in row order. Each non-normal good adds its low or high
            // text in a colour tag followed by two newlines; a normal good adds nothing.
            tip += item.state == MarketItem.State.xuekui ? "<color=#F56C6C>" + item._shopItemData.lowtext + "</color>\n\n"
                : item.state == MarketItem.State.xuezhaun ? "<color=#67C23A>" + item._shopItemData.hightext + "</color>\n\n" : "";
        }
        // The steady-market text appears only when no good was out of the normal state.
        Assert.Equal(tip == "" ? "今年市场平稳" : tip, TextOf("MarketTipPanel(Clone)/text"));

        Do("call MainGamePanel.ChangePage 1");
        LandItem[] lands = Lands();
        // Page 1 is the lands page, with four lands in table order.
        Assert.Equal(new[] { "城郊农庄", "鱼米之乡", "边关军镇", "京城府邸" }, lands.Select(l => l.landName.text));
        Assert.True(lands[0].CreateLandObj.activeSelf);
        // The three lands after the first are locked behind office levels 1, 2 and 3.
        Assert.Equal(new[] { "官职为1时\n解锁", "官职为2时\n解锁", "官职为3时\n解锁" }, lands.Skip(1).Select(l => l.LockedTips.text));
        // The price has two decimals and the rate is a percent with one decimal.
        Assert.Equal(new[] { "1,000.00", "5.0%" }, new[] { lands[0].price.text, lands[0].rate.text });
    }

    // ---- 9 Buying goods ----

    /// <summary>BuyTipPanel caps the count by cash and storage, the slider picks it, and full storage opens the storage offer.</summary>
    [Fact]
    public void BuyGoods_TheSliderPicksTheCountAndFullStorageOpensTheStorageOffer()
    {
        EnterMarket("KingGuide=2");
        Do("click MarketTipPanel(Clone)/CloseBtn");
        MarketItemUI good = Goods()[0];
        // currentPrice is the price the UI will charge, so the cash below is derived from it.
        decimal price = good.currentPrice;
        // Cash of 30.5 prices makes cash the cap (30), since the 100-unit storage is not reached.
        // The half price left over checks that the cap rounds down.
        P.cashMoney = price * 30 + price / 2;

        Do("click Item(Clone)");
        Assert.Equal(good.nameText.text, TextOf("BuyTipPanel(Clone)/nameText"));
        Assert.Equal("最多可买30", TextOf("BuyTipPanel(Clone)/maxText"));
        // The slider is a fraction of the cap: 0.5 × 30 = 15.
        Do("slide BuyTipPanel(Clone)/slider 0.5");
        Assert.Equal("15", TextOf("BuyTipPanel(Clone)/currentText"));
        Assert.Equal("花费" + N0(15 * price), TextOf("BuyTipPanel(Clone)/costText"));
        Do("click BuyItemButton");

        Assert.False(Shown("BuyTipPanel(Clone)"));
        Assert.Equal(15, P.ownItems[good.ID].itemNum);
        // 30.5 prices minus 15 prices spent leaves 15.5 prices.
        Assert.Equal(price * 15 + price / 2, P.cashMoney);
        Assert.Equal("(15/100)", TextOf("StoreCount"));
        Assert.Equal("15", TextOf("ItemItem(Clone)/num"));

        // Capacity now equals the 15 units held. The next buy click must open the storage ad offer
        // instead of the buy panel.
        P.maxMarketCount = 15;
        Do("click Item(Clone)");
        Assert.False(Shown("BuyTipPanel(Clone)"));
        Assert.Equal("仓库已满！\n观看广告，仓库容量+20", TextOf("ADPanel(Clone)/descText"));
    }

    // ---- 10 Selling goods ----

    /// <summary>SellTipPanel sells the slider's share at this year's price; a good the market does not list gets a tip.</summary>
    [Fact]
    public void SellGoods_AtThisYearsPriceAndAGoodNotInTheMarketGetsATip()
    {
        EnterMarket("KingGuide=2");
        Do("click MarketTipPanel(Clone)/CloseBtn");
        // Picks any good listed this year, plus a table good that is not listed. Both are bought
        // through P.Buy(id, price, count) at a price of 1.
        int listed = MainGamePanel.marketItems.Keys.First();
        shopItemData unlisted = Table<shopItemData>.values.First(r => !MainGamePanel.marketItems.ContainsKey(r.ID));
        P.Buy(listed, 1, 10);
        P.Buy(unlisted.ID, 1, 4);
        decimal price = MainGamePanel.marketItems[listed].price;
        decimal cash = P.cashMoney;

        Do("click ItemItem(Clone)");
        Assert.Equal(Table<shopItemData>.Find(listed).name, TextOf("SellTipPanel(Clone)/nameText"));
        // The sell value covers all 10 held at this year's price. Profit is 10 × (price − 1),
        // because the buy price was 1.
        Assert.Equal("卖出可获得" + N0(10 * price), TextOf("SellTipPanel(Clone)/sellText"));
        Assert.Equal("卖出可盈利" + N0(10 * (price - 1)), TextOf("SellTipPanel(Clone)/sellOwnText"));
        // 0.5 of the 10 held gives 5 units.
        Do("slide SellTipPanel(Clone)/slider 0.5");
        Assert.Equal("5", TextOf("SellTipPanel(Clone)/currentText"));
        Do("click SellItemButton");
        Assert.False(Shown("SellTipPanel(Clone)"));
        Assert.Equal(5, P.ownItems[listed].itemNum);
        // Cash grows by exactly 5 × price, with no fee.
        Assert.Equal(cash + 5 * price, P.cashMoney);

        // The held row of the unlisted good is found by its name; selling it is refused with a tip
        // and the count stays 4.
        Do("click " + unlisted.name);
        Assert.False(Shown("SellTipPanel(Clone)"));
        Assert.Equal("市场没有这种需求", TextOf("TipPanel(Clone)/descTip"));
        Assert.Equal(4, P.ownItems[unlisted.ID].itemNum);
    }

    // ---- 11 Next year ----

    /// <summary>NextYear ages the player, makes a new market and land prices, pays the land with its special; past maxAge it offers the last kill.</summary>
    [Fact]
    public void NextYear_NewMarketLandPricesAndIncomeThenPastMaxAgeTheLastOffer()
    {
        EnterMarket("KingGuide=2");
        Do("click MarketTipPanel(Clone)/CloseBtn");
        // maxAge 21 lets one year pass from the entry age of 20 before the end of life is reached.
        P.maxAge = 21;
        // OwnLand(id, cost, hold, buyAge): land 2003 bought at 18 is past its waiting years and
        // pays this turn.
        P.ownLands[2003] = new OwnLand(2003, 200000, 10, 18);
        List<MarketItem> oldMarket = MainGamePanel.marketItems.Values.ToList();
        decimal cash = P.cashMoney;

        Do("click NextYearBtn");
        Assert.Equal("21/21", TextOf("currentAge"));
        Assert.Equal(6, Goods().Length);
        // None of last year's MarketItem entries compares equal to the new ones, so the market is
        // rebuilt rather than kept.
        Assert.Empty(MainGamePanel.marketItems.Values.Intersect(oldMarket));
        Assert.True(Shown("MarketTipPanel(Clone)"));
        foreach (LandTable land in Table<LandTable>.values)
        {
            // Each land's new price is compared with its baseline as a ratio minus one. It must
            // fall within flowMin..flowMax, with 1e-6 slack for floating-point error, and must not
            // be zero.
            double change = P.landPrices[land.ID] / land.priceBaseLine - 1;
            Assert.InRange(change, land.flowMin - 1e-6, land.flowMax + 1e-6);
            Assert.NotEqual(0, change);
        }
        // The land's income and its special come in one tip. The special raises capacity from 100
        // to 120.
        Assert.Equal("边关军镇领地生产获得16,000\n朝廷赐下小红旗，仓库容量+20", TextOf("TipPanel(Clone)/descTip"));
        Assert.Equal(cash + 16000, P.cashMoney);
        Assert.Equal(120, P.maxMarketCount);

        // At age 21 with maxAge 21, the year does not advance; the last-chance ad offer opens
        // instead.
        Do("click NextYearBtn");
        Assert.Equal("21/21", TextOf("currentAge"));
        Assert.Equal("你已经21岁了，人生即将走到尽头。\n观看广告，从密道潜入王宫刺杀国王？\n放弃则结束这一生。", TextOf("ADPanel(Clone)/descText"));
        // Declining the offer ends the life and opens the record panel.
        Do("click ADPanel(Clone)/CloseBtn");
        Assert.True(Shown("RecordTipPanel(Clone)"));
    }

    // ---- 12 Events ----

    /// <summary>A daily event after the market tip: yes pays its cost and rolls its outcome; a year later no rolls its own.</summary>
    [Fact]
    public void DailyEvent_YesAndNoPayTheirCostsAndApplyTheirOutcomes()
    {
        EnterMarket("KingGuide=2");
        // Events wait for age 25 (see the CheckEvent rule test), so the age is raised first.
        P.currentAge = 25;
        // Seed 14 makes the daily roll made when the tip is closed pick the beggar event.
        Seed(14);
        Do("click MarketTipPanel(Clone)/CloseBtn");
        // NoCost may read as null for an empty cost, so ?? maps it to "" before the comparison.
        Assert.Equal(new[] { "路边有个乞丐向你讨钱", "施舍", "\n金钱 -100", "不理", "" },
            new[] { TextOf("EventText"), TextOf("YesBtn"), TextOf("YesCost"), TextOf("NoBtn"), TextOf("NoCost") ?? "" });

        // Seed 1 pins the outcome roll so that the 30% outcome with the red flag is taken.
        Seed(1);
        Do("click YesButton");
        Assert.Equal("乞丐原来是隐世高人，送你一面小红旗\n\n名声 10\n仓库容量+10", TextOf("ResultText"));
        // 100,000 starting cash − 100 = 99,900. Reputation 0 + 10 = 10, and capacity 100 + 10 =
        // 110.
        Assert.Equal((99900m, 10, 110), (P.cashMoney, P.reputation, P.maxMarketCount));
        Assert.Equal("10", TextOf("ReputationText"));
        Do("click ResultRoot/CloseBtn");
        Assert.False(Shown("EventPanel(Clone)"));

        Do("click NextYearBtn");
        // The same two seeds bring back the beggar a year later. This time no is chosen and its
        // reputation −5 applies, with no cost.
        Seed(14);
        Do("click MarketTipPanel(Clone)/CloseBtn");
        Seed(1);
        Do("click noBtn");
        Assert.Equal("乞丐骂骂咧咧地走了，街坊都看见了\n\n名声 -5", TextOf("ResultText"));
        // Cash is unchanged by no, and reputation drops from 10 to 5.
        Assert.Equal((99900m, 5), (P.cashMoney, P.reputation));
    }

    /// <summary>Official, level and reputation events open once their stat is reached, show only 已阅 and pay their money.</summary>
    [Theory]
    [InlineData(0, 0, 1, "你为官清廉，朝廷发下俸禄", 10000)]
    [InlineData(0, 1, 0, "你打跑了一伙山贼，缴获了他们的钱财", 5000)]
    [InlineData(100, 0, 0, "你小有名气，有人登门送来贺礼", 5000)]
    public void MilestoneEvent_OpensWhenItsStatIsReachedAndPaysOnRead(int reputation, int level, int official, string text, int money)
    {
        EnterMarket("KingGuide=2");
        P.currentAge = 25;
        // Each row meets exactly one stat and leaves the others at 0, so only that milestone event
        // can open.
        P.reputation = reputation;
        P.level = level;
        P.Official = official;
        Seed(1);
        Do("click MarketTipPanel(Clone)/CloseBtn");
        Assert.Equal(new[] { text, "已阅", "\n金钱 " + N0(money) }, new[] { TextOf("EventText"), TextOf("YesBtn"), TextOf("YesCost") });
        // A milestone event has only the read button, and the no button is hidden.
        Assert.False(Shown("EventRoot/noBtn"));
        decimal cash = P.cashMoney;
        Do("click YesButton");
        Assert.Equal(cash + money, P.cashMoney);
    }

    /// <summary>After the other events, the first goal reached (reputation, level, office, money) opens its ending; closing it ends the life.</summary>
    [Theory]
    [InlineData(1500, 4, 3, 100000000, EndingTipPanel.EndingType.reputation, "你的名声传遍天下")]
    [InlineData(0, 4, 3, 100000000, EndingTipPanel.EndingType.level, "你的武艺已经登峰造极")]
    [InlineData(0, 0, 3, 100000000, EndingTipPanel.EndingType.office, "你位极人臣")]
    [InlineData(0, 0, 0, 100000000, EndingTipPanel.EndingType.coin, "你赚到了一个亿")]
    public void Ending_TheFirstGoalReachedOpensItsEndingAndClosingEndsTheLife(int reputation, int level, int official, int money, EndingTipPanel.EndingType type, string text)
    {
        EnterMarket("KingGuide=2");
        P.currentAge = 25;
        (P.reputation, P.level, P.Official, P.cashMoney, P.totleMoney) = (reputation, level, official, money, money);
        // The event cursor is reset to none before CheckEvent, so the check runs from the start of
        // its order.
        EventManager.Instance.checkingEventType = EventManager.EventType.none;
        Do("call EventManager.CheckEvent");
        Assert.StartsWith(text, TextOf("EndingTipPanel(Clone)/descText"));
        // The ending is stored as the enum value plus one.
        Assert.Equal((int)type + 1, PlayerPrefs.GetInt("EndingType"));
        // BusinessAchieve1011 is set only by the money ending.
        Assert.Equal(type == EndingTipPanel.EndingType.coin ? 1 : 0, PlayerPrefs.GetInt("BusinessAchieve1011"));
        Do("click EndingTipPanel(Clone)/CloseBtn");
        Assert.False(Shown("EndingTipPanel(Clone)"));
        Assert.True(Shown("RecordTipPanel(Clone)"));
    }

    /// <summary>With no ending reached, an ad event comes by its chance; its reward ad pays the reward.</summary>
    [Fact]
    public void AdEvent_PaysItsRewardAfterTheAd()
    {
        EnterMarket("KingGuide=2");
        P.currentAge = 25;
        EventManager.Instance.checkingEventType = EventManager.EventType.none;
        // Ad events come by chance and the generator is not seeded here. CheckEvent is repeated up
        // to 100 times until the panel shows.
        for (int i = 0; i < 100 && !Shown("ADEventPanel(Clone)"); i++)
        {
            Do("call EventManager.CheckEvent");
        }
        // The shown description must match exactly one adEventData row. Single throws if it
        // matches none or several.
        adEventData offer = Table<adEventData>.values.Single(r => r.desc == TextOf("ADEventPanel(Clone)/descText"));
        Assert.Equal("观看广告获得" + N0(offer.reward), TextOf("ADEventPanel(Clone)/rewardText"));
        decimal cash = P.cashMoney;
        // The click's log must show the reward ad being requested. The reward is then checked as
        // paid, with a tip.
        Assert.Contains("ADS.ShowReward", Do("click ADEventPanel(Clone)/OkBtn"));
        Assert.Equal(cash + offer.reward, P.cashMoney);
        Assert.Equal("获得" + N0(offer.reward), TextOf("TipPanel(Clone)/descTip"));
        Assert.False(Shown("ADEventPanel(Clone)"));
    }

    // ---- 13 Lands ----

    /// <summary>The land's info, the first purchase, the waiting years, one land only, and buy/sell once it pays.</summary>
    [Fact]
    public void Lands_FirstPurchaseWaitsItsYearsAndOnlyOneLandIsHeld()
    {
        EnterMarket("KingGuide=2");
        Do("click MarketTipPanel(Clone)/CloseBtn");
        Do("call MainGamePanel.ChangePage 1");
        // The land icon opens an info panel with the land's name and description.
        Do("click LandItem(Clone)/icon");
        Assert.Equal(new[] { "城郊农庄", "城外的一片田地，价钱便宜，收成稳当。" }, new[] { TextOf("cityName"), TextOf("cityInfo") });
        Do("click GameTipPanel(Clone)/CloseBtn");

        Do("click CreateLandObj");
        // The first purchase costs a fixed 10,000 for 10 squares and starts paying after 1 year at
        // 5%.
        Assert.Equal(new[] { "城郊农庄", "初次购买领地必须花费10,000", "预计1年后开始盈利，盈利率为5.0%", "10" },
            new[] { TextOf("BuyLandPanel(Clone)/LandName"), TextOf("tips1"), TextOf("tips2"), TextOf("buyNumbers") });
        Assert.Contains("GSA.Event: territory", Do("click BuyLandPanel(Clone)/BuyBtn"));
        // 100,000 − 10,000 = 90,000.
        Assert.Equal(90000m, P.cashMoney);
        OwnLand land = P.ownLands[2001];
        // buyAge 20 records the age at purchase, which drives the waiting year.
        Assert.Equal((10000m, 10, 20), (land.cost, land.hold, land.buyAge));
        LandItem row = Lands()[0];
        // The cost shown is per square: 10,000 / 10 = 1,000.00.
        Assert.Equal(new[] { "领地赴任时间\n1年", "10", "1,000.00" }, new[] { row.coldTxt.text, row.hold.text, row.cost.text });
        // Investing and selling stay hidden until the waiting year has passed.
        Assert.False(row.BuyAndSellObj.activeSelf);

        // Office 1 unlocks the second land after the rows are rebuilt. A second purchase is
        // refused, because only one land can be held.
        P.Official = 1;
        Do("call MainGamePanel.InitLandItem");
        Do("click CreateLandObj");
        Do("click BuyLandPanel(Clone)/BuyBtn");
        Assert.Equal("已经有一块领地了", TextOf("TipPanel(Clone)/descTip"));
        // The third land needs office 2, so it stays locked.
        Assert.True(Lands()[2].LockedLandObj.activeSelf);
        Assert.Single(P.ownLands);

        Do("click NextYearBtn");
        Assert.True(Lands()[0].BuyAndSellObj.activeSelf);
    }

    /// <summary>Investing buys what the cash pays for at the slider's share; selling all pays the price and frees the land.</summary>
    [Fact]
    public void Lands_InvestThenSellAll()
    {
        EnterMarket("KingGuide=2");
        // Bought at 19 with age 20, the land is past its waiting year, so invest and sell are
        // open.
        P.ownLands[2001] = new OwnLand(2001, 10000, 10, 19);
        Do("call MainGamePanel.ChangePage 1");
        Do("call MainGamePanel.InitLandItem");

        Do("click BuyLandBtn");
        // The price is 1,000 per square, so 100,000 cash buys at most 100 squares.
        Assert.Equal(new[] { "投资", "100", "最多可以买100平方" }, new[] { TextOf("exchangeType"), TextOf("buyNumber"), TextOf("LandExchangePanel(Clone)/tips") });
        Do("slide LandExchangePanel(Clone)/slider 0.25");
        // 0.25 × 100 = 25 squares at 1,000 each = 25,000.
        Assert.Equal("购买25平方,需要花费25,000", TextOf("LandExchangePanel(Clone)/tips"));
        Do("click ExchangeBtn");
        // hold 10 + 25 = 35; cost 10,000 + 25,000 = 35,000; cash 100,000 − 25,000 = 75,000.
        Assert.Equal((35, 35000m, 75000m), (P.ownLands[2001].hold, P.ownLands[2001].cost, P.cashMoney));
        Assert.Equal("35", Lands()[0].hold.text);

        Do("click SellLandBtn");
        // Selling all 35 at 1,000 returns 35,000. Profit is 35,000 − 35,000 cost = 0.
        Assert.Equal(new[] { "卖出", "35", "卖出可盈利0\n卖出可获得35,000" }, new[] { TextOf("exchangeType"), TextOf("buyNumber"), TextOf("LandExchangePanel(Clone)/tips") });
        Do("click ExchangeBtn");
        Assert.Equal(110000m, P.cashMoney);
        Assert.Empty(P.ownLands);
        // Selling the whole holding removes the land, and the first-purchase button shows again.
        Assert.True(Lands()[0].CreateLandObj.activeSelf);
    }

    /// <summary>Turning 30 shows the land reward once (AchieveShow); taking it with the ad pays 10000 twice.</summary>
    [Fact]
    public void LandReward_At30ShowsOnceAndPays()
    {
        EnterMarket("KingGuide=2");
        Do("click MarketTipPanel(Clone)/CloseBtn");
        // From 29 the next year reaches 30, which is the age that unlocks the land reward.
        P.currentAge = 29;
        decimal cash = P.cashMoney;
        Do("click NextYearBtn");
        Assert.Equal("恭喜解锁领地奖励启动资金10000", TextOf("AchieveShow(Clone)/Panel/TipImage/Text"));
        Assert.True(Shown("landRedPoint"));
        // Taking the reward with the ad pays 10,000 twice, for 20,000.
        Assert.Contains("ADS.ShowReward", Do("click UnnormalBtn"));
        Assert.Equal(cash + 20000, P.cashMoney);
        Assert.False(Shown("AchieveShow(Clone)"));
        // Shown again, one tap pays once.
        Do("call GameManager.AchievementShow 恭喜解锁领地奖励启动资金10000");
        Do("click NormalBtn");
        Assert.Equal(cash + 30000, P.cashMoney);

        Do("call MainGamePanel.ChangePage 1");
        // Visiting the lands page clears the red dot, and the reward does not show again the
        // following year.
        Assert.False(Shown("landRedPoint"));
        Do("click NextYearBtn");
        Assert.False(Shown("AchieveShow(Clone)"));
    }

    // ---- 14 Talents ----

    /// <summary>The talent panel: a locked talent, learning one, too few points opening the add-points panel, and a full one.</summary>
    [Fact]
    public void Talents_LockedLearnTooFewPointsAndFull()
    {
        EnterMarket("KingGuide=2");
        Do("click TalentBtn");
        // A new talent state starts with 100 points.
        Assert.Equal("技能点:100", TextOf("TalentSystemPanel(Clone)/point"));

        Do("click TalentItem (1)");
        // The second talent needs the first one. Its panel has no cancel button, and OK only
        // closes it.
        Assert.Equal(new[] { "囤积居奇", "需要先学习精打细算" }, new[] { TextOf("TalentTipsPanel(Clone)/title"), TextOf("tips1") });
        Assert.False(Shown("cancleObj"));
        Do("click talentOK");
        Assert.False(Shown("TalentTipsPanel(Clone)"));

        Do("click TalentItem");
        // Learning 精打细算 costs 100 and takes it from level 0 to level 1.
        Assert.Equal(new[] { "精打细算", "100", "买卖更加精明\n0->1" }, new[] { TextOf("TalentTipsPanel(Clone)/title"), TextOf("costItem/number"), TextOf("tips1") });
        Assert.Contains("GSA.Event: skill {1001=}", Do("click talentOK"));
        Assert.Equal((1, 0), (GameManager.talentData.talent[1001].Level, GameManager.talentData.talentPoint));
        Assert.Equal(new[] { "技能点:0", "1" }, new[] { TextOf("TalentSystemPanel(Clone)/point"), TextOf("TalentItem/level") });
        // Learning saves straight away: the save file under DataDir already holds the spent
        // points.
        Assert.Contains("\"talentPoint\":0", File.ReadAllText(DataDir + MainGamePanel.saveFileURL));

        Do("click TalentItem (1)");
        Assert.Equal("200", TextOf("costItem/number"));
        // At 0 points, the 200-point talent is not learned; the add-points panel opens instead.
        Do("click talentOK");
        Assert.Equal(0, GameManager.talentData.talent[1002].Level);
        Assert.Equal(new[] { "次数(0/5)", "300" }, new[] { TextOf("AddTalentPointPanel(Clone)/limitTimes"), TextOf("AddTalentPointPanel(Clone)/Number") });
        Do("click AddTalentPointPanel(Clone)/CloseBtn");

        // Level 3 counts as full for this talent, so the cost and the OK button are hidden.
        GameManager.talentData.talent[1001].Level = 3;
        Do("click TalentItem");
        Assert.Equal("已经满级", TextOf("tips1"));
        Assert.False(Shown("talentOK"));
        Assert.False(Shown("costItem"));
    }

    /// <summary>On a channel with ads the add-points ad pays 300, then 50 more a watch, up to five a day.</summary>
    [Fact]
    public void Talents_AddPointsAdPaysUntilTheDailyLimit()
    {
        // The channel variable is set before entering, so the ad path for adding points is in use.
        Environment.SetEnvironmentVariable("GAME_CHANNEL", "233");
        EnterMarket("KingGuide=2");
        // Watches are counted per day under a key made from today's date.
        string key = DateTime.Now.Date.ToString() + "WatchAdsTimes";
        Do("click TalentBtn");
        Assert.Equal("300", TextOf("adsObj/AdsAddPoint"));
        Do("click adsObj");
        Assert.Equal("次数(0/5)", TextOf("AddTalentPointPanel(Clone)/limitTimes"));
        Assert.Contains("GSA.Event: ad_skillAdd {20=}", Do("click AddPointBtn"));
        // 100 starting points + 300 = 400, saved at once.
        Assert.Equal(400, GameManager.talentData.talentPoint);
        Assert.Contains("\"talentPoint\":400", File.ReadAllText(DataDir + MainGamePanel.saveFileURL));
        Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.False(Shown("AddTalentPointPanel(Clone)"));
        // The next watch offers 350, which is 50 more than the last.
        Assert.Equal(new[] { "技能点:400", "350" }, new[] { TextOf("TalentSystemPanel(Clone)/point"), TextOf("adsObj/AdsAddPoint") });

        // A count of 5 is the daily cap. The click then requests no ad, shows a tip and leaves the
        // points unchanged.
        PlayerPrefs.SetInt(key, 5);
        Do("click adsObj");
        Assert.Equal("次数(5/5)", TextOf("AddTalentPointPanel(Clone)/limitTimes"));
        Assert.DoesNotContain("ADS.ShowReward", Do("click AddPointBtn"));
        Assert.Equal("明天再来吧", TextOf("TipPanel(Clone)/descTip"));
        Assert.Equal(400, GameManager.talentData.talentPoint);
    }

    /// <summary>富甲一方 gives one office when the goods held reach its value; 天资聪颖 adds its percent to the life's points.</summary>
    [Fact]
    public void Talents_OfficeByGoodsHeldAndExtraLifePoints()
    {
        EnterMarket("KingGuide=2");
        GameManager.talentData.talent[1003].Level = 1;
        GameManager.talentData.talent[1008].Level = 2;
        // Capacity 400 leaves room for the 310 units bought below.
        P.maxMarketCount = 400;
        // P.Buy(id, price, count) at price 0. At 299 held, no office is given; the 300th unit
        // gives office 1. So at level 1 the holding threshold is 300.
        P.Buy(1001, 0, 299);
        Assert.Equal(0, P.Official);
        P.Buy(1001, 0, 1);
        Assert.Equal(1, P.Official);
        Assert.Equal("1", TextOf("OfficialText"));
        // Ten more units do not give a second office.
        P.Buy(1001, 0, 10);
        Assert.Equal(1, P.Official);

        P.totleMoney = 2000000;
        Do("call GameManager.GameOver");
        // The life's points with 天资聪颖's percent come to 36, added to the 100 already held for 136.
        Assert.Equal((36, 136), (GameManager.talentData.addTalentPoint, GameManager.talentData.talentPoint));
    }

    /// <summary>经营有方 raises the land's rate and income, 丰收之年 its gift, 待价而沽 the sale price (not the investment's).</summary>
    [Fact]
    public void Talents_LandTaxGiftsAndSalePrice()
    {
        EnterMarket("KingGuide=2");
        GameManager.talentData.talent[1012].Level = 2;
        GameManager.talentData.talent[1013].Level = 1;
        GameManager.talentData.talent[1014].Level = 2;
        P.Official = 1;
        P.ownLands[2002] = new OwnLand(2002, 50000, 10, 18);
        Do("call MainGamePanel.ChangePage 1");
        Do("call MainGamePanel.InitLandItem");
        // With 经营有方 at level 2, the second land's rate reads 8.0%.
        Assert.Equal("8.0%", Lands()[1].rate.text);

        decimal cash = P.cashMoney;
        Do("click NextYearBtn");
        Assert.Equal("鱼米之乡领地生产获得4,000\n佃户送来了大米", TextOf("TipPanel(Clone)/descTip"));
        // 8.0% of the 50,000 cost is 4,000. 丰收之年 adds a gift of 3 rice (item 1003).
        Assert.Equal(cash + 4000, P.cashMoney);
        Assert.Equal(3, P.ownItems[1003].itemNum);

        P.landPrices[2002] = 6000;
        P.cashMoney = 60000;
        Do("click BuyLandBtn");
        Do("slide LandExchangePanel(Clone)/slider 0.5");
        // 60,000 cash at 6,000 a square buys at most 10. Half of that is 5 squares at 30,000, so
        // the investment price is not raised.
        Assert.Equal("购买5平方,需要花费30,000", TextOf("LandExchangePanel(Clone)/tips"));
        Do("click LandExchangePanel(Clone)/CloseBtn");
        cash = P.cashMoney;
        Do("click SellLandBtn");
        // The sale price is raised by 10%: 10 squares × 6,600 = 66,000. Profit is 66,000 − 50,000
        // cost = 16,000.
        Assert.Equal("卖出可盈利16,000\n卖出可获得66,000", TextOf("LandExchangePanel(Clone)/tips"));
        Do("click ExchangeBtn");
        Assert.Equal(cash + 66000, P.cashMoney);
    }

    // ---- rules ----

    /// <summary>CheckEvent waits for KingGuide and age 25, then steps official, level, reputation, daily; a failed roll falls through to the next.</summary>
    [Fact]
    public void CheckEvent_StepsDownTheTypesAndAFailedRollFallsThrough()
    {
        EnterMarket("KingGuide=2");
        (P.Official, P.level, P.reputation) = (1, 1, 100);
        Do("call EventManager.CheckEvent");
        P.currentAge = 25;
        // With KingGuide at 0, no panel opens, and the cursor is left on ending.
        PlayerPrefs.SetInt("KingGuide", 0);
        Do("call EventManager.CheckEvent");
        Assert.False(Shown("EventPanel(Clone)"));
        Assert.Equal(EventManager.EventType.ending, EventManager.Instance.checkingEventType);

        PlayerPrefs.SetInt("KingGuide", 2);
        // Under seed 7 the official roll fails and falls through to the level event.
        Seed(7);
        Do("call EventManager.CheckEvent");
        Assert.Equal("你打跑了一伙山贼，缴获了他们的钱财", TextOf("EventText"));
        Do("click YesButton");
        // After the level event is read, the same panel shows a daily event, with its no button,
        // and the cursor returns to none.
        Assert.Contains(EventManager.Instance.totleDailyEvents.Values, e => e.eventString == TextOf("EventText"));
        Assert.True(Shown("EventRoot/noBtn"));
        Assert.Equal(EventManager.EventType.none, EventManager.Instance.checkingEventType);
    }

    /// <summary>CheckPrice: normal keeps the drawn price, xuekui multiplies it by lowcoefficient, xuezhaun by highcoefficient, in 70/15/15 shares.</summary>
    [Fact]
    public void CheckPrice_StatesTakeTheirShareAndCoefficient()
    {
        Launch();
        shopItemData rice = Table<shopItemData>.Find(1003);
        MarketItem item = new MarketItem(rice);
        Dictionary<MarketItem.State, int> counts = new Dictionary<MarketItem.State, int>();
        // 4,000 draws under a fixed seed keep the state counts repeatable.
        Seed(3);
        for (int i = 0; i < 4000; i++)
        {
            item.CheckPrice();
            counts[item.state] = counts.GetValueOrDefault(item.state) + 1;
            double factor = item.state == MarketItem.State.xuekui ? rice.lowcoefficient : item.state == MarketItem.State.xuezhaun ? rice.highcoefficient : 1;
            // Each price lies between the floor of pricemin × factor and pricemax × factor, and is
            // a whole number.
            Assert.InRange((double)item.price, Math.Floor(rice.pricemin * factor), rice.pricemax * factor);
            Assert.Equal(decimal.Truncate(item.price), item.price);
        }
        // The expected counts are 2,800, 600 and 600 for a 70/15/15 split. The ranges leave room
        // for random spread.
        Assert.InRange(counts[MarketItem.State.normal], 2600, 3000);
        Assert.InRange(counts[MarketItem.State.xuekui], 450, 750);
        Assert.InRange(counts[MarketItem.State.xuezhaun], 450, 750);
    }

    /// <summary>GetValueByID picks the value of the talent's level, and level 0's before talent data exists.</summary>
    [Fact]
    public void GetValueByID_TheValueAtTheTalentsLevel()
    {
        Launch();
        // At level 0, and also once talentData is null, 1003 returns its level-0 value, "99999".
        Assert.Equal("99999", TalentSystemData.GetValueByID(1003));
        GameManager.talentData.talent[1003].Level = 2;
        GameManager.talentData.talent[1014].Level = 4;
        // The level indexes the talent's values: 1003 at level 2 gives "200", and 1014 at level 4
        // gives "20".
        Assert.Equal(new[] { "200", "20" }, new[] { TalentSystemData.GetValueByID(1003), TalentSystemData.GetValueByID(1014) });
        GameManager.talentData = null;
        Assert.Equal("99999", TalentSystemData.GetValueByID(1003));
    }

    /// <summary>LandExchangePanel: whole squares the cash pays for; a partial sale's loss preview and its share of the cost.</summary>
    [Fact]
    public void LandExchange_InvestLimitAndAPartialSalesSums()
    {
        EnterMarket("KingGuide=2");
        P.ownLands[2001] = new OwnLand(2001, 90000, 60, 10);
        // 10,999 at 1,000 a square buys 10 whole squares; the leftover 999 is not enough for an
        // 11th.
        P.cashMoney = 10999;
        Do("call MainGamePanel.ChangePage 1");
        Do("call MainGamePanel.InitLandItem");
        Do("click BuyLandBtn");
        Assert.Equal("最多可以买10平方", TextOf("LandExchangePanel(Clone)/tips"));
        Do("click LandExchangePanel(Clone)/CloseBtn");

        Do("click SellLandBtn");
        // Selling all 60 at 1,000 gives 60,000, minus the 90,000 cost, for −30,000. A loss is
        // shown without a group separator.
        Assert.Equal("卖出可盈利-30000\n卖出可获得60,000", TextOf("LandExchangePanel(Clone)/tips"));
        Do("slide LandExchangePanel(Clone)/slider 0.5");
        // Half is 30 squares: 30,000 received, minus half of the cost (45,000), for −15,000.
        Assert.Equal("卖出可盈利-15000\n卖出可获得30,000", TextOf("LandExchangePanel(Clone)/tips"));
        Do("click ExchangeBtn");
        // 10,999 + 30,000 = 40,999. Hold 60 − 30 = 30, and the cost is cut in proportion: 90,000 ×
        // 30/60 = 45,000.
        Assert.Equal((40999m, 30, 45000m), (P.cashMoney, P.ownLands[2001].hold, P.ownLands[2001].cost));
    }

    /// <summary>A daily row becomes costs and outcomes; outcomes exist only where the row's column says "yes".</summary>
    [Fact]
    public void BaseEvent_FromADailyRow()
    {
        Launch();
        Dictionary<int, BaseEvent> daily = EventManager.Instance.totleDailyEvents;
        BaseEvent beggar = daily[1];
        Assert.Equal(("路边有个乞丐向你讨钱", 10, 0), (beggar.eventString, beggar.eventWeight, beggar.reputationInterval));
        Assert.Equal(("施舍", -100, "不理"), (beggar.YesCost.Desc, beggar.YesCost.Money, beggar.NoCost.Desc));
        // Y1 holds 30% of the yes rolls and Y2 holds 70%, so they sum to 100. SpecialID carries
        // the capacity special as "1000:10".
        Assert.Equal((30, 10, "仓库容量+10", "1000:10"), (beggar.Y1Action.Probability, beggar.Y1Action.Reputation, beggar.Y1Action.SpecialEvent, beggar.Y1Action.SpecialID));
        Assert.Equal(("乞丐千恩万谢地走了", 70, 5), (beggar.Y2Action.Result, beggar.Y2Action.Probability, beggar.Y2Action.Reputation));
        Assert.Equal((50, -5, 50), (beggar.N1Action.Probability, beggar.N1Action.Reputation, beggar.N2Action.Probability));
        Assert.Equal((12000, 1, 1), (daily[2].Y1Action.Money, daily[4].Y1Action.Official, daily[5].Y1Action.Level));
        // Row 2 has no N1 outcome, so it stays null rather than an empty action.
        Assert.Null(daily[2].N1Action);
        BaseEvent road = daily[6];
        Assert.Equal((50, -20000, 30, -10), (road.reputationInterval, road.YesCost.Money, road.YesCost.Reputation, road.NoCost.Reputation));
        // Row 6 has no Y1 or N2 outcome. It has a reputation interval of 50 and costs on both
        // sides.
        Assert.Null(road.Y1Action);
        Assert.Null(road.N2Action);
    }
}
