/// <summary>
/// One row of Resources/Data/TalentSystemTable.json: a talent. value and depletion hold maxLevel
/// entries separated by ':' (the value at each level, and the points the next level costs).
/// </summary>
public class TalentSystemTable : TableRow
{
    public string name;
    /// <summary>
    /// Place in its chain: 1 is the head; any other talent needs the one before it (ID - 1).
    /// </summary>
    public int leafID;
    public int maxLevel;
    public string value;
    public string depletion;
    /// <summary>
    /// Text with {0} for the change of value; lockDesc is shown while the talent is locked.
    /// </summary>
    public string desc;
    public string lockDesc;
}
