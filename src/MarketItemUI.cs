/*
 * Displays one market entry and starts a purchase. SetInfo keeps the ID and price that Click later
 * hands to the buy dialog. It maps the price state to a text colour and arrow: normal is black
 * with no arrow, xuekui is red with the up arrow, xuezhaun is green with the down arrow. Click
 * checks free capacity first; when none is left it opens the ad panel with the UpMarket reward
 * instead of the buy dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketItemUI : MonoBehaviour
{

    public decimal currentPrice;

    public int ID;

    public Text nameText, priceText;

    public Image image, arrowImage;
    public void SetInfo(int _ID, string _name, decimal _currentPrice, MarketItem.State priceState)
    {
        currentPrice = _currentPrice;
        nameText.text = _name;
        ID = _ID;

        switch (priceState)
        {
            case MarketItem.State.normal:
                priceText.color = Color.black;
                arrowImage.transform.gameObject.SetActive(false);
                break;
            case MarketItem.State.xuekui:
                priceText.color = Color.red;
                arrowImage.transform.gameObject.SetActive(true);
                arrowImage.sprite = Resources.Load<Sprite>("Sprite/ArrowUp");
                break;
            case MarketItem.State.xuezhaun:
                priceText.color = Color.green;
                arrowImage.transform.gameObject.SetActive(true);
                arrowImage.sprite = Resources.Load<Sprite>("Sprite/ArrowDown");
                break;


        }

        // n0 shows the price as a whole number with group separators.
        priceText.text = string.Format("{0:n0}", _currentPrice);
        image.sprite = Resources.Load<Sprite>("Sprite/" + _ID);
        image.SetNativeSize();
    }

    public void Click()
    {
        //判断剩余容量

        if (GameManager.playerData.GetLeftSpace() <= 0)
        {
            UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.UpMarket);
            UIManager.ins.GetPanel<ADPanel>().OnEnter();
            return;
        }

        UIManager.ins.GetPanel<BuyTipPanel>().SetInfo(image.sprite, nameText.text, currentPrice, GameManager.playerData.cashMoney, ID);
        UIManager.ins.GetPanel<BuyTipPanel>().OnEnter();
    }
}
