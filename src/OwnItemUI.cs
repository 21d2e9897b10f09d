/*
 * Shows one owned item as a row. SetInfo fills the name from the item's shopItemData row, the
 * price and count from the OwnItem, and the sprite from Resources "Sprite/<itemID>". Click opens
 * the sell dialog only when the market currently lists that item ID, and otherwise shows a tip.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class OwnItemUI : MonoBehaviour
{
    private OwnItem _ownItem;
    public decimal currentPrice;
    public int ID;

    public Text nameText;
    public Text priceText;

    public Image image;

    public Text num;

    public void SetInfo(OwnItem ownItem)
    {
        _ownItem = ownItem;
        currentPrice = ownItem.itemPrice;
        ID = ownItem.itemID;

        shopItemData data = Table<shopItemData>.Find(ID);
        nameText.text = data.name;
        priceText.text = currentPrice.ToString();
        num.text = ownItem.itemNum.ToString();
        // If no sprite exists at that path, the image gets a null sprite.
        image.sprite = Resources.Load<Sprite>("Sprite/" + ownItem.itemID);
        image.SetNativeSize();
    }

    public void Click()
    {
        if (MainGamePanel.marketItems.ContainsKey(_ownItem.itemID))
        {
            // The sprite and name already on the row are passed on, so the dialog matches what the
            // player clicked.
            UIManager.ins.GetPanel<SellTipPanel>().SetInfo(image.sprite, nameText.text, _ownItem);
            UIManager.ins.GetPanel<SellTipPanel>().OnEnter();
        }
        else
        {
            GameTip.ShowTip("市场没有这种需求");
        }
    }

}
