/// <summary>
/// One row of Resources/Data/recordData.json: a life record, ID = category × 1000 + code
/// (RecordManager.CheckReord); desc has {0} for the age.
/// </summary>
public class recordData : TableRow
{
    public string desc;
}
