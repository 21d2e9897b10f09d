/*
 * Holds one game event built from one of four table row types. A daily event carries yes and no
 * choices with their values. When the row's flag is "yes" it also carries two outcome actions per
 * choice. Reputation, level and official events carry a threshold, a trigger percent and one
 * acknowledge choice that adds money. EventManager builds these objects at start and picks among
 * them by the player's stats.
 */
using UnityEngine;

public class BaseEvent
{
    public int ID;
    /// <summary>
    /// Used only by daily events: EventManager includes a daily event when this is at or below the
    /// player's reputation.
    /// </summary>
    public int reputationInterval;
    public string eventString;
    public int eventWeight;

    /// <summary>
    /// For the threshold events, limit is compared with reputation, level or official rank,
    /// depending on the constructor. percent is the chance out of 100 that the event shows once it
    /// is picked.
    /// </summary>
    public int limit;
    public int percent;

    /// <summary>
    /// Values copied from the table for one choice; SpecialEvent and SpecialID are integers here
    /// but strings in Action.
    /// </summary>
    public class Cost
    {
        public string Desc;
        public int Money;
        public int Reputation;
        public int Level;
        public int Official;
        public int SpecialEvent;
        public int SpecialID;
    }

    /// <summary>
    /// One possible result of a choice, with its probability taken as given from the table.
    /// </summary>
    public class Action
    {
        public string Result;
        public int Probability;
        public int Money;
        public int Reputation;
        public int Level;
        public int Official;
        public string SpecialEvent;
        public string SpecialID;
    }

    /// <summary>
    /// Only YesCost is set by every constructor; NoCost and the four actions stay null for
    /// threshold events, so readers must check for null.
    /// </summary>
    public Cost YesCost;
    public Cost NoCost;
    public Action Y1Action;
    public Action Y2Action;
    public Action N1Action;
    public Action N2Action;

    public BaseEvent(dailyEventData dailyEventData)
    {
        ID = dailyEventData.ID;
        eventString = dailyEventData.event2;
        eventWeight = dailyEventData.weights;
        reputationInterval = dailyEventData.reputationInterval;

        YesCost = new Cost();
        YesCost.Desc = dailyEventData.Yes;
        YesCost.Money = dailyEventData.YMoney;
        YesCost.Reputation = dailyEventData.YReputation;
        YesCost.Level = dailyEventData.YLevel;
        YesCost.Official = dailyEventData.YOfficial;
        YesCost.SpecialEvent = dailyEventData.YSpecialEvent;
        YesCost.SpecialID = dailyEventData.YSpecialID;

        NoCost = new Cost();
        NoCost.Desc = dailyEventData.NO;
        NoCost.Money = dailyEventData.NMoney;
        NoCost.Reputation = dailyEventData.NReputation;
        NoCost.Level = dailyEventData.NLevel;
        NoCost.Official = dailyEventData.NOfficial;
        NoCost.SpecialEvent = dailyEventData.NSpecialEvent;
        NoCost.SpecialID = dailyEventData.NSpecialID;
        // The match is exact and case-sensitive, so any other text leaves Y1Action and Y2Action
        // null. A null flag field would throw here.
        if (dailyEventData.YIsYesResult.Equals("yes"))
        {
            Y1Action = new Action();
            Y1Action.Result = dailyEventData.Y1Result;
            Y1Action.Probability = dailyEventData.Y1Probability;
            Y1Action.Money = dailyEventData.Y1Money;
            Y1Action.Reputation = dailyEventData.Y1Reputation;
            // The level change comes from the row's Y1Revel field; the other actions read their
            // matching Revel fields.
            Y1Action.Level = dailyEventData.Y1Revel;
            Y1Action.Official = dailyEventData.Y1Official;
            Y1Action.SpecialEvent = dailyEventData.Y1SpecialEvent;
            Y1Action.SpecialID = dailyEventData.Y1SpecialID;

            Y2Action = new Action();
            Y2Action.Result = dailyEventData.Y2Result;
            Y2Action.Probability = dailyEventData.Y2Probability;
            Y2Action.Money = dailyEventData.Y2Money;
            Y2Action.Reputation = dailyEventData.Y2Reputation;
            Y2Action.Level = dailyEventData.Y2Revel;
            Y2Action.Official = dailyEventData.Y2Official;
            Y2Action.SpecialEvent = dailyEventData.Y2SpecialEvent;
            Y2Action.SpecialID = dailyEventData.Y2SpecialID;
        }
        if (dailyEventData.NIsNoResult.Equals("yes"))
        {
            N1Action = new Action();
            N1Action.Result = dailyEventData.N1Result;
            N1Action.Probability = dailyEventData.N1Probability;
            N1Action.Money = dailyEventData.N1Money;
            N1Action.Reputation = dailyEventData.N1Reputation;
            N1Action.Level = dailyEventData.N1Revel;
            N1Action.Official = dailyEventData.N1Official;
            N1Action.SpecialEvent = dailyEventData.N1SpecialEvent;
            N1Action.SpecialID = dailyEventData.N1SpecialID;

            N2Action = new Action();
            N2Action.Result = dailyEventData.N2Result;
            N2Action.Probability = dailyEventData.N2Probability;
            N2Action.Money = dailyEventData.N2Money;
            N2Action.Reputation = dailyEventData.N2Reputation;
            N2Action.Level = dailyEventData.N2Revel;
            N2Action.Official = dailyEventData.N2Official;
            N2Action.SpecialEvent = dailyEventData.N2SpecialEvent;
            N2Action.SpecialID = dailyEventData.N2SpecialID;
        }
    }

    /// <summary>
    /// Builds a reputation-gated event: limit is the reputation needed, and the only choice is the
    /// fixed acknowledge text with a money reward. eventWeight and reputationInterval keep their
    /// default of 0.
    /// </summary>
    public BaseEvent(reputationEventData reputationEventData)
    {
        percent = reputationEventData.percent;
        limit = reputationEventData.reputation;
        ID = reputationEventData.ID;
        eventString = reputationEventData.desc;

        YesCost = new Cost();
        YesCost.Desc = "已阅";
        YesCost.Money = reputationEventData.moneyAdd;
    }

    /// <summary>
    /// Same shape as the reputation constructor, but limit is the required level.
    /// </summary>
    public BaseEvent(levelEventData levelEventData)
    {
        percent = levelEventData.percent;
        limit = levelEventData.level;
        ID = levelEventData.ID;
        eventString = levelEventData.desc;

        YesCost = new Cost();
        YesCost.Desc = "已阅";
        YesCost.Money = levelEventData.moneyAdd;
    }

    /// <summary>
    /// Same shape again, with limit set to the required official rank.
    /// </summary>
    public BaseEvent(officialEventData officialEventData)
    {
        percent = officialEventData.percent;
        limit = officialEventData.official;
        ID = officialEventData.ID;
        eventString = officialEventData.desc;

        YesCost = new Cost();
        YesCost.Desc = "已阅";
        YesCost.Money = officialEventData.moneyAdd;
    }
}
