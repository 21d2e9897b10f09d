/// <summary>
/// One row of Resources/Data/adEventData.json: an offer that EventManager.CheckAdEvent may show
/// in ADEventPanel; accepting it and watching the reward ad pays reward into the cash.
/// </summary>
public class adEventData : TableRow
{
    /// <summary>
    /// Chance out of 100 that the drawn offer is shown.
    /// </summary>
    public int percent;
    /// <summary>
    /// Offer text shown in ADEventPanel.
    /// </summary>
    public string desc;
    /// <summary>
    /// Money added to cashMoney when the reward ad pays out.
    /// </summary>
    public int reward;
}
