/// <summary>
/// Plain record of one owned item: its ID, the price stored with it and how many are held.
/// </summary>
public class OwnItem
{
    public int itemID;
    public decimal itemPrice;
    public int itemNum;

    public OwnItem(int id, decimal price, int num)
    {
        this.itemID = id;
        this.itemPrice = price;
        this.itemNum = num;
    }
}
