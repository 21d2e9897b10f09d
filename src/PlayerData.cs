using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One life of the market mode: money, goods, lands and stats. GameManager.playerData holds it,
/// and it is saved as JSON in PlayerPrefs "GameData", so every field here is public.
/// </summary>
[System.Serializable]
public class PlayerData
{
    /// <summary>
    /// Lands held, by land id.
    /// </summary>
    public Dictionary<int, OwnLand> ownLands = new Dictionary<int, OwnLand>();
    /// <summary>
    /// Goods held, by item id, each with its count and the average price paid.
    /// </summary>
    public Dictionary<int, OwnItem> ownItems = new Dictionary<int, OwnItem>();
    /// <summary>
    /// Current price of every land, by land id; each starts at the land's priceBaseLine.
    /// </summary>
    public Dictionary<int, double> landPrices = new Dictionary<int, double>();

    /// <summary>
    /// A life starts at 20: events start at 25 and the land reward at 30.
    /// </summary>
    public int currentAge = 20;
    /// <summary>
    /// Passing this age opens the last offer (ADPanel.RewardType.GoToKill70).
    /// </summary>
    public int maxAge = 70;
    /// <summary>
    /// Cash in hand; the story of StartTipPanel gives 10万 to start.
    /// </summary>
    public decimal cashMoney = 100000;
    /// <summary>
    /// Cash plus goods and lands at their prices (SetTotleMoney).
    /// </summary>
    public decimal totleMoney = 100000;
    /// <summary>
    /// Highest total reached in this life and the age it was reached (MainGamePanel.UpdateMoney).
    /// </summary>
    public decimal maxMoney = 100000;
    public int maxMoneyAge = 20;
    public int reputation;
    public int level;
    public int Official;
    /// <summary>
    /// Free money ads watched in this life, out of 5.
    /// </summary>
    public int adCount;
    /// <summary>
    /// Storage: how many goods can be held at once.
    /// </summary>
    public int maxMarketCount = 100;

    public PlayerData()
    {
        foreach (LandTable land in Table<LandTable>.values)
        {
            landPrices[land.ID] = (double)land.priceBaseLine;
        }
    }

    /// <summary>
    /// Pays price × num and adds num of the item at the average price paid, counts the garlic
    /// bought for achievement 1011, then refreshes the goods list of MainGamePanel. Events and
    /// land payouts give goods through this with price 0.
    /// </summary>
    public void Buy(int id, decimal price, int num)
    {
        if (num <= 0)
        {
            return;
        }
        cashMoney -= price * num;

        OwnItem ownItem;
        if (ownItems.TryGetValue(id, out ownItem))
        {
            // Average of what was paid for the old and the new goods, e.g. 10 at 5 and 10 at 15
            // give 20 at 10.
            ownItem.itemPrice = decimal.Round((ownItem.itemPrice * ownItem.itemNum + price * num) / (ownItem.itemNum + num), 2);
            ownItem.itemNum += num;
        }
        else
        {
            ownItems.Add(id, new OwnItem(id, price, num));
        }

        shopItemData data = Table<shopItemData>.Find(id);
        if (data != null && data.name == "大蒜")
        {
            UIManager.ins.daSuanNum += num;
        }

        UIManager.ins.GetPanel<MainGamePanel>().RefreshOwnItem();
    }

    /// <summary>
    /// Sells up to num of the item at this year's market price, removes the holding once it is
    /// empty, then refreshes the goods list of MainGamePanel. OwnItemUI opens the sale only for
    /// goods the market lists this year.
    /// </summary>
    public void Sell(int id, int num)
    {
        OwnItem ownItem;
        if (num <= 0 || !ownItems.TryGetValue(id, out ownItem))
        {
            return;
        }
        if (num > ownItem.itemNum)
        {
            num = ownItem.itemNum;
        }

        cashMoney += MainGamePanel.marketItems[id].price * num;
        ownItem.itemNum -= num;
        if (ownItem.itemNum <= 0)
        {
            ownItems.Remove(id);
        }

        UIManager.ins.GetPanel<MainGamePanel>().RefreshOwnItem();
    }

    /// <summary>
    /// Storage left: maxMarketCount less the goods held (negative when gifts overfilled it).
    /// </summary>
    public int GetLeftSpace()
    {
        int count = 0;
        foreach (KeyValuePair<int, OwnItem> item in ownItems)
        {
            count += item.Value.itemNum;
        }
        return maxMarketCount - count;
    }

    /// <summary>
    /// totleMoney = cash + goods at this year's market price (at their cost when the market does
    /// not list them) + lands at their current price.
    /// </summary>
    public void SetTotleMoney(Dictionary<int, MarketItem> market)
    {
        decimal total = cashMoney;
        foreach (KeyValuePair<int, OwnItem> item in ownItems)
        {
            decimal price = item.Value.itemPrice;
            if (market != null && market.ContainsKey(item.Key))
            {
                price = market[item.Key].price;
            }
            total += price * item.Value.itemNum;
        }
        foreach (KeyValuePair<int, OwnLand> land in ownLands)
        {
            double landPrice;
            if (landPrices.TryGetValue(land.Key, out landPrice))
            {
                total += (decimal)landPrice * land.Value.hold;
            }
            else
            {
                total += land.Value.cost;
            }
        }
        totleMoney = total;
    }

    /// <summary>
    /// Keeps reputation at 0 or above.
    /// </summary>
    public void TestReputation()
    {
        if (reputation < 0)
        {
            reputation = 0;
        }
    }

    /// <summary>
    /// Keeps level at 0 or above.
    /// </summary>
    public void Testlevel()
    {
        if (level < 0)
        {
            level = 0;
        }
    }

    /// <summary>
    /// Keeps the official rank at 0 or above.
    /// </summary>
    public void TestOfficial()
    {
        if (Official < 0)
        {
            Official = 0;
        }
    }

    /// <summary>
    /// Asks for a rating: opens RatePanel unless the player has rated already (PlayerPrefs
    /// "hasRate", which RatePanel.Rate sets).
    /// </summary>
    public void AppreciateGuid()
    {
        if (PlayerPrefs.GetInt("hasRate", 0) == 0)
        {
            UIManager.ins.GetPanel<RatePanel>().OnEnter();
        }
    }
}
