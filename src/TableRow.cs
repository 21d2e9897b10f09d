/// <summary>
/// Base of every data-table row: the ID that Table&lt;T&gt;.Find looks rows up by.
/// </summary>
public class TableRow
{
    public int ID;
}
