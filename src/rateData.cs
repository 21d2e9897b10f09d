/// <summary>
/// One row of Resources/Data/rateData.json: the storyteller's verdict for a wealth code and a
/// reputation code (RecordManager.GetRate).
/// </summary>
public class rateData : TableRow
{
    public int money;
    public int reputation;
    public string desc;
}
