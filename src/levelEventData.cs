/// <summary>
/// One row of Resources/Data/levelEventData.json: an event that may come once the player's
/// level reaches level; shown with chance percent out of 100, it pays moneyAdd.
/// </summary>
public class levelEventData : TableRow
{
    public int level;
    public int percent;
    public string desc;
    public int moneyAdd;
}
