/// <summary>
/// One row of Resources/Data/achievementData.json: an achievement. Its sprites are
/// achievement/&lt;achievementName&gt;_A, _D and _T; isShow "no" hides achievementLogic.
/// </summary>
public class achievementData : TableRow
{
    public string achievementName;
    public string achievementLogic;
    public string isShow;
}
