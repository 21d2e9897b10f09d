/// <summary>
/// One row of Resources/Data/dailyEventData.json: a yearly event with two choices (Yes / NO).
/// Each choice has a cost (the Y / N columns) and, when YIsYesResult / NIsNoResult is "yes", two
/// outcomes (1 and 2; outcome 1 wins with chance Probability out of 100).
/// </summary>
public class dailyEventData : TableRow
{
    public string event2;
    public int weights;
    /// <summary>
    /// Reputation needed for the event to be drawn.
    /// </summary>
    public int reputationInterval;

    public string Yes;
    public int YMoney;
    public int YReputation;
    public int YLevel;
    public int YOfficial;
    public int YSpecialEvent;
    public int YSpecialID;
    public string YIsYesResult;
    public string Y1Result;
    public int Y1Probability;
    public int Y1Money;
    public int Y1Reputation;
    public int Y1Revel;
    public int Y1Official;
    public string Y1SpecialEvent;
    public string Y1SpecialID;
    public string Y2Result;
    public int Y2Probability;
    public int Y2Money;
    public int Y2Reputation;
    public int Y2Revel;
    public int Y2Official;
    public string Y2SpecialEvent;
    public string Y2SpecialID;

    public string NO;
    public int NMoney;
    public int NReputation;
    public int NLevel;
    public int NOfficial;
    public int NSpecialEvent;
    public int NSpecialID;
    public string NIsNoResult;
    public string N1Result;
    public int N1Probability;
    public int N1Money;
    public int N1Reputation;
    public int N1Revel;
    public int N1Official;
    public string N1SpecialEvent;
    public string N1SpecialID;
    public string N2Result;
    public int N2Probability;
    public int N2Money;
    public int N2Reputation;
    public int N2Revel;
    public int N2Official;
    public string N2SpecialEvent;
    public string N2SpecialID;
}
