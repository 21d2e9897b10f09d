/*
 * Rolls a market item's price. It draws a base price from the item's min/max range, then one 0–99
 * draw picks the state. The price is scaled by lowcoefficient for xuekui or highcoefficient for
 * xuezhaun, and the result is truncated to a whole number.
 */
using UnityEngine;

public class MarketItem : MonoBehaviour
{
    public MarketItem.State state;
    public enum State
    {
        normal,
        xuezhaun,
        xuekui
    }

    public shopItemData _shopItemData;
    public decimal price;
    public MarketItem(shopItemData sidata)
    {
        _shopItemData = sidata;

        CheckPrice();
    }

    public void CheckPrice()
    {
        decimal pricetemp = (decimal)UnityEngine.Random.Range(_shopItemData.pricemin, _shopItemData.pricemax);

        int probability = UnityEngine.Random.Range(0, 100);
        // With normalprobability 60 and lowprobability 25, draws 0–59 give normal, 60–84 xuekui
        // and 85–99 xuezhaun.
        if (probability < _shopItemData.normalprobability)
        {
            state = State.normal;
        }
        else if (probability < (_shopItemData.normalprobability + _shopItemData.lowprobability))
        {
            state = State.xuekui;
            pricetemp = (decimal)((float)pricetemp * _shopItemData.lowcoefficient);
        }
        else
        {
            state = State.xuezhaun;
            pricetemp = pricetemp * (decimal)_shopItemData.highcoefficient;
        }
        price = (decimal)(int)pricetemp;
    }

}
