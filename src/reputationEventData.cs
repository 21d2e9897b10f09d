/// <summary>
/// One row of Resources/Data/reputationEventData.json: an event that may come once the player's
/// reputation reaches reputation; shown with chance percent out of 100, it pays moneyAdd.
/// </summary>
public class reputationEventData : TableRow
{
    public int reputation;
    public int percent;
    public string desc;
    public int moneyAdd;
}
