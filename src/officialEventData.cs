/// <summary>
/// One row of Resources/Data/officialEventData.json: an event that may come once the player's
/// official rank reaches official; shown with chance percent out of 100, it pays moneyAdd.
/// </summary>
public class officialEventData : TableRow
{
    public int official;
    public int percent;
    public string desc;
    public int moneyAdd;
}
