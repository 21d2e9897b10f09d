using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买Panel
/// </summary>
public class BuyTipPanel : BasePanel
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
    /// 花费
    /// </summary>
    public Text costText;
    /// <summary>
    /// 最多可买
    /// </summary>
    public Text maxText;
    /// <summary>
    /// 购买按钮 (the object "BuyItemButton" that the trading guide highlights)
    /// </summary>
    public Button buyButton;
    /// <summary>
    /// 最多可买的数量
    /// </summary>
    int maxCount;
    /// <summary>
    /// 当前数量
    /// </summary>
    int currentCount;
    /// <summary>
    /// 单价
    /// </summary>
    decimal price;
    /// <summary>
    /// id
    /// </summary>
    int id;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void CloseBtnClick()
    {
        OnExit();
    }
    /// <summary>
    /// 更新信息. The most that can be bought is what the cash pays for, capped by the storage left;
    /// the slider starts at that maximum.
    /// </summary>
    /// <param name="image">图片</param>
    /// <param name="name">名称文本</param>
    /// <param name="price">单价</param>
    /// <param name="cash">现金</param>
    /// <param name="id">商品id</param>
    public void SetInfo(Sprite image, string name, decimal price, decimal cash, int id)
    {
        this.price = price;
        this.id = id;
        itemimage.sprite = image;
        itemimage.SetNativeSize();
        nameText.text = name;

        int leftSpace = Mathf.Max(0, GameManager.playerData.GetLeftSpace());
        maxCount = leftSpace;
        if (price > 0)
        {
            // Whole items only: 1,000 cash at 300 each buys 3.
            decimal canPay = cash > 0 ? decimal.Floor(cash / price) : 0;
            if (canPay < maxCount)
            {
                maxCount = (int)canPay;
            }
        }
        currentCount = maxCount;
        maxText.text = "最多可买" + maxCount;
        ShowCount();

        // The old listener is removed before the value is reset, so it cannot run with this
        // item's numbers; the new one then follows the slider.
        slider.onValueChanged.RemoveAllListeners();
        slider.interactable = true;
        slider.value = 1f;
        slider.onValueChanged.AddListener((float value) =>
        {
            // Truncates toward zero, e.g. 7 items at 0.5 gives 3.
            currentCount = (int)(maxCount * value);
            ShowCount();
        });
    }

    void ShowCount()
    {
        currentText.text = currentCount.ToString();
        costText.text = "花费" + string.Format("{0:n0}", currentCount * price);
    }

    /// <summary>
    /// 购买 (the "BuyItemButton" handler): buys the chosen count and closes; a count of 0 only
    /// shows why nothing can be bought.
    /// </summary>
    public void Buy()
    {
        // Ignores taps during the closing animation so one purchase is not made twice.
        if (Closing)
        {
            return;
        }
        if (currentCount <= 0)
        {
            if (GameManager.playerData.GetLeftSpace() <= 0)
            {
                GameTip.ShowTip("仓库已满");
            }
            else if (GameManager.playerData.cashMoney < price)
            {
                GameTip.ShowTip("资金不足");
            }
            else
            {
                GameTip.ShowTip("请选择购买数量");
            }
            return;
        }
        GameManager.playerData.Buy(id, price, currentCount);
        OnExit();
    }
}
