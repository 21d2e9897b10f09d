/// <summary>
/// Owned land record; LandItem shows cost divided by hold, and waits until buyAge plus startTax.
/// </summary>
public class OwnLand
{
    public int landId;
    public decimal cost;
    public int hold;
    public int buyAge;

    public OwnLand(int id, decimal price, int have, int currentAge)
    {
        this.landId = id;
        this.cost = price;
        this.hold = have;
        this.buyAge = currentAge;
    }
}
