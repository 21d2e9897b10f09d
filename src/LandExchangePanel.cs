/*
 * Lets the player sell part of an owned land, or invest cash in more of its area, choosing the
 * amount with a slider. SetInfomation takes the land id and a sell flag. It sets CanExchangeNumber
 * to the held area when selling, or to the area the cash can buy, and previews the result. The
 * slider scales ExchangeNumber from that maximum and refreshes the preview. OnExchangeBtnClick
 * applies the trade to cash, held area and recorded cost, then refreshes the main panel.
 */
using UnityEngine;
using UnityEngine.UI;


//领地交易和卖出面板
public class LandExchangePanel : BasePanel
{
    public Slider slider;                                                                      //领地交易滑动条
    public Image icon;                                                                         //领地交易图片
    public Text landName;                                                                      //领地交易名称
    public Text buyNumber;                                                                     //领地交易数量
    public Text exchangeType;                                                                  //领地交易和卖出按钮文字
    public Text tips;                                                                          //领地交易和卖出提示
    private int ID;
    private bool OnSell;
    private int ExchangeNumber;
    private int CanExchangeNumber;                                                             //当前可交易面积
    public override void OnExit()
    {
        OnEnd(); //退出 运行出出场动画
    }
    void Start()
    {
        // The listener is attached once in Start, so later SetInfomation calls reuse it.
        slider.onValueChanged.AddListener(delegate (float value)
        {
            OnSliderValueChanged(value);
        });
    }
    public override void SetInfomation(params object[] args)
    {
        slider.value = 1;
        OnStart(null); //调用入场动画
        ID = (int)args[0];
        icon.sprite = Resources.Load<Sprite>("Sprite/CityName/" + ID);
        icon.SetNativeSize();
        OnSell = (bool)args[1];
        landName.text = Table<LandTable>.Find(ID).name;
        if (OnSell)
        {
            exchangeType.text = "卖出";
            CanExchangeNumber = GameManager.playerData.ownLands[ID].hold;
            // Talent 1014's value is a percentage, so a value of 5 makes the sell bonus 0.05.
            float sellBonusRate = float.Parse(TalentSystemData.GetValueByID(1014)) * 0.01f;
            // Preview for the whole holding: price 100, hold 10 and a 5% bonus give 100 × 1.05 ×
            // 10 = 1050.
            decimal sellMoney = (decimal)(GameManager.playerData.landPrices[ID] * (1 + sellBonusRate) * CanExchangeNumber); //卖出获利率
            decimal profit = sellMoney - GameManager.playerData.ownLands[ID].cost;
            if (profit > 0)
            {
                tips.text = "卖出可盈利" + $"{profit:n0}" + "\n卖出可获得" + $"{sellMoney:n0}";
            }
            else
            {

                // Zero or negative profit is printed with F0, so it has no group separators.
                tips.text = "卖出可盈利" + (profit).ToString("F0") + "\n卖出可获得" + $"{sellMoney:n0}";
            }

            buyNumber.text = CanExchangeNumber.ToString();
        }
        else
        {
            exchangeType.text = "投资";
            // This is the floor of cash over unit price, so 1050 cash at price 100 allows 10.
            CanExchangeNumber = (int)Mathf.Floor((float)((double)GameManager.playerData.cashMoney / GameManager.playerData.landPrices[ID]));
            tips.text = "最多可以买" + $"{CanExchangeNumber:n0}" + "平方";
            buyNumber.text = CanExchangeNumber.ToString();
        }
        ExchangeNumber = CanExchangeNumber;
    }
    public void OnExchangeBtnClick()//领地交易按钮
    {
        if (OnSell)
        {
            // The sale pays ExchangeNumber × price × (1 + talent 1014's bonus), as the preview shows,
            // rounded to a whole number.
            decimal sellMoney = (decimal)(GameManager.playerData.landPrices[ID] * ExchangeNumber * (1 + float.Parse(TalentSystemData.GetValueByID(1014)) * 0.01f)); //卖出获利
            GameManager.playerData.cashMoney += decimal.Parse(sellMoney.ToString("F0"));
            GameManager.playerData.ownLands[ID].hold -= ExchangeNumber;
            if (GameManager.playerData.ownLands[ID].hold <= 0)
            {
                // Selling everything clears the whole ownLands collection, not only this entry.
                GameManager.playerData.ownLands.Clear();
            }
            else
            {
                // The cost removed is in proportion to the area sold, using CanExchangeNumber from
                // when the panel opened: a cost of 1000 with 10 held and 4 sold removes 400.
                decimal cost = decimal.Parse((GameManager.playerData.ownLands[ID].cost / CanExchangeNumber * ExchangeNumber).ToString("F0"));
                GameManager.playerData.ownLands[ID].cost -= cost;
            }
        }
        else
        {
            decimal useMoney = (decimal)ExchangeNumber * (decimal)GameManager.playerData.landPrices[ID];
            GameManager.playerData.cashMoney -= useMoney;
            // Investing expects an ownLands entry for ID to exist already, such as the one
            // BuyLandPanel creates.
            GameManager.playerData.ownLands[ID].hold += ExchangeNumber;
            GameManager.playerData.ownLands[ID].cost += useMoney;
        }
        UIManager.ins.GetPanel<MainGamePanel>().InitLandItem();
        UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
        OnExit();
    }
    void OnSliderValueChanged(float value)
    {
        // The count is truncated, so 10 × 0.35 gives 3.
        ExchangeNumber = (int)(CanExchangeNumber * value);
        buyNumber.text = ExchangeNumber.ToString();
        float sellBonusRate = float.Parse(TalentSystemData.GetValueByID(1014)) * 0.01f;
        decimal sellMoney = (decimal)(GameManager.playerData.landPrices[ID] * ExchangeNumber * (1 + sellBonusRate));
        // Profit subtracts the matching share of the recorded cost. When CanExchangeNumber is 0,
        // the whole sellMoney counts as profit, which avoids dividing by zero.
        decimal profit = CanExchangeNumber > 0 ? sellMoney - GameManager.playerData.ownLands[ID].cost / CanExchangeNumber * ExchangeNumber : sellMoney;
        if (OnSell)
        {
            if (profit > 0)
            {
                tips.text = "卖出可盈利" + $"{profit:n0}" + "\n卖出可获得" + $"{sellMoney:n0}";
            }
            else
            {

                tips.text = "卖出可盈利" + (profit).ToString("F0") + "\n卖出可获得" + $"{sellMoney:n0}";

            }
        }
        else
        {
            // The buy preview shows only the price, ExchangeNumber × unit price.
            tips.text = "购买" + ExchangeNumber + "平方,需要花费" + $"{(decimal)ExchangeNumber * (decimal)GameManager.playerData.landPrices[ID]:n0}";
        }
    }
}
