/// <summary>
/// One row of Resources/Data/shopItemData.json: a market good. IDs run from 1001 without gaps
/// (MainGamePanel.GetRandomMarketItem).
/// </summary>
public class shopItemData : TableRow
{
    public string name;
    /// <summary>
    /// Base price range drawn by MarketItem.CheckPrice.
    /// </summary>
    public int pricemin;
    public int pricemax;
    /// <summary>
    /// Chances out of 100 of a normal year and of a shortage (xuekui); the rest is a glut
    /// (xuezhaun).
    /// </summary>
    public int normalprobability;
    public int lowprobability;
    /// <summary>
    /// Price factors in a shortage and in a glut.
    /// </summary>
    public float lowcoefficient;
    public float highcoefficient;
    /// <summary>
    /// Market tip lines for a shortage and for a glut.
    /// </summary>
    public string lowtext;
    public string hightext;
}
