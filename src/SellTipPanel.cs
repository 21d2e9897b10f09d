using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 出售Panel
/// </summary>
public class SellTipPanel : BasePanel
{
    /// <summary>
    /// 名称文本
    /// </summary>
    public Text nameText;
    /// <summary>
    /// 图标
    /// </summary>
    public Image itemimage;
    /// <summary>
    /// 滑动条
    /// </summary>
    public Slider slider;
    /// <summary>
    /// 现在的个数文本
    /// </summary>
    public Text currentText;
    /// <summary>
    /// 出售
    /// </summary>
    public Text sellText;
    /// <summary>
    /// 拥有
    /// </summary>
    public Text sellOwnText;
    /// <summary>
    /// 数量
    /// </summary>
    int maxCount;
    /// <summary>
    /// 当前数量
    /// </summary>
    int currentCount;
    /// <summary>
    /// 本钱
    /// </summary>
    decimal price;
    /// <summary>
    /// 售价
    /// </summary>
    decimal sellPrice;
    /// <summary>
    /// id
    /// </summary>
    int id;
    private void Awake()
    {
    }

    private void OnEnable()
    {

    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void CloseBtnClick()
    {
        OnExit();
    }
    public override void OnEnter()
    {
        OnStart();
    }
    public override void OnExit()
    {
        OnEnd(null);
    }
    /// <summary>
    /// 更新信息
    /// </summary>
    /// <param name="image">图片</param>
    /// <param name="name">名称文本</param>
    /// <param name="ownItem">购物信息</param>
    public void SetInfo(Sprite image, string name, OwnItem ownItem)
    {
        price = ownItem.itemPrice;
        sellPrice = MainGamePanel.marketItems[ownItem.itemID].price;
        id = ownItem.itemID;
        itemimage.sprite = image;
        itemimage.SetNativeSize();
        nameText.text = name;
        maxCount = ownItem.itemNum;
        currentCount = maxCount;
        sellText.text = "卖出可获得"+string.Format("{0:n0}", currentCount * sellPrice);
        sellOwnText.text = "卖出可盈利" + string.Format("{0:n0}", currentCount * (sellPrice - price));
        currentText.text = currentCount.ToString();
        slider.interactable = true;
        // A Slider clamps this to its maximum, normally 1. This runs before the listener is added,
        // so the texts keep the full count.
        slider.value = 2f;

        // Clearing old listeners stops earlier items' closures from also updating the texts.
        slider.onValueChanged.RemoveAllListeners();
        slider.onValueChanged.AddListener((float value) =>
        {
            // Truncates toward zero, e.g. 7 items at 0.5 gives 3; values near 0 allow selling 0.
            currentCount = (int)(maxCount * value);
            currentText.text = currentCount.ToString();
            sellText.text = "卖出可获得" + string.Format("{0:n0}", currentCount * sellPrice);
            sellOwnText.text = "卖出可盈利" + string.Format("{0:n0}", currentCount * (sellPrice - price));
        });
    }
    /// <summary>
    /// 卖出
    /// </summary>
    public void Buy()
    {
        // Ignores taps during the closing animation so one sale is not made twice.
        if (Closing)
        {
            return;
        }
        GameManager.playerData.Sell(id, currentCount);
        OnExit();
    }
}
