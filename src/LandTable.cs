/// <summary>
/// One row of Resources/Data/LandTable.json: a land. IDs run from 2001 without gaps
/// (MainGamePanel.UpDataLandPrice).
/// </summary>
public class LandTable : TableRow
{
    public string name;
    public string desc;
    /// <summary>
    /// Official rank needed to buy it.
    /// </summary>
    public int offcialUnlock;
    /// <summary>
    /// Extra line shown with each payout, or null; specialID "1000:n" adds n storage, "itemId:n"
    /// gives n of that good.
    /// </summary>
    public string specialEvent;
    public string specialID;
    /// <summary>
    /// Years after buying before it pays, and the yearly payout as a fraction of the price.
    /// </summary>
    public int startTax;
    public float taxRate;
    /// <summary>
    /// Yearly price change range, as fractions (-0.1 is 10% down).
    /// </summary>
    public double flowMin;
    public double flowMax;
    /// <summary>
    /// Starting price; the price never falls below priceBaseLine × priceMinRate.
    /// </summary>
    public float priceBaseLine;
    public double priceMinRate;
    /// <summary>
    /// Area of the first purchase.
    /// </summary>
    public int firstBuy;
}
