/*
 * Shows the first land purchase offer for one land id and carries it out. SetInfomation takes the
 * id as args[0] and fills in the icon, name, area, price and expected profit rate from the
 * LandTable row and the player's current land price. OnBuyLandBtnClick checks the official rank
 * and allows a purchase only while the player owns no land. When cash is short it shows a tip or
 * opens the coin ad panel instead.
 */
using UnityEngine;
using UnityEngine.UI;

//主界面首次购入领地面板
public class BuyLandPanel : BasePanel
{
    public Image icon;                                                                          //领地Icon
    public Text LandName;                                                                       //领地名称
    public Text tips1;                                                                          //领地初次购买价格提示
    public Text tips2;                                                                          //领地盈利率提示
    public Text buyNumbers;                                                                     //首次购入面积
    private int ID;
    private bool OnSell;
    public override void OnEnter()
    {
        OnStart(null); //调用入场动画
    }
    public override void OnExit()
    {
        OnEnd(); //退出 运行出出场动画
    }
    public void OnCloSeClick()
    {
        OnExit();
    }
    public override void SetInfomation(params object[] args)
    {
        OnEnter();
        ID = (int)args[0];
        icon.sprite = Resources.Load<Sprite>("Sprite/CityName/" + ID);
        icon.SetNativeSize();
        LandName.text = Table<LandTable>.Find(ID).name;
        tips1.gameObject.SetActive(true);
        tips2.gameObject.SetActive(true);
        buyNumbers.text = $"{Table<LandTable>.Find(ID).firstBuy:n0}";
        // The total is the current unit price times the first-buy area, so 120 × 50 shows 6,000.
        tips1.text = "初次购买领地必须花费" + $"{GameManager.playerData.landPrices[ID] * Table<LandTable>.Find(ID).firstBuy:n0}";
        // The rate is the table rate as a percentage plus talent 1012's value, so 0.05 and 2 give
        // 7.0%.
        tips2.text = $"预计{Table<LandTable>.Find(ID).startTax}年后开始盈利，盈利率为{Table<LandTable>.Find(ID).taxRate * 100 + float.Parse(TalentSystemData.GetValueByID(1012)):F1}%";
    }
    public void OnBuyLandBtnClick()
    {
        if (Table<LandTable>.Find(ID).offcialUnlock > GameManager.playerData.Official)
        {
            GameTip.ShowTip("官职等级不足");
            gameObject.SetActive(false);
            return;
        }

        if (GameManager.playerData.ownLands.Count == 0)
        {
            if (GameManager.playerData.cashMoney >= (decimal)GameManager.playerData.landPrices[ID] * Table<LandTable>.Find(ID).firstBuy)
            {
                // The cash taken is rounded to a whole number, while the OwnLand record below
                // keeps the unrounded price as its cost.
                decimal cost = decimal.Parse((GameManager.playerData.landPrices[ID] * Table<LandTable>.Find(ID).firstBuy).ToString("F0"));
                GameManager.playerData.cashMoney -= cost;
                UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
                OwnLand ownland = new OwnLand(ID, (decimal)GameManager.playerData.landPrices[ID] * Table<LandTable>.Find(ID).firstBuy, Table<LandTable>.Find(ID).firstBuy, GameManager.playerData.currentAge);
                GameManager.playerData.ownLands.Add(ID, ownland);
                UIManager.ins.GetPanel<MainGamePanel>().InitLandItem();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
                AdManager.Event("territory", "", ""); //购入领地统计
            }
            else if (GameManager.playerData.adCount >= ADPanel.maxAdCount)
            {
                // Once adCount reaches ADPanel.maxAdCount, no ad offer is made and only this tip
                // appears.
                GameTip.ShowTip("资金不足");
            }
            else
            {
                AdManager.Event("show_moneyAdd", "", ""); //余额不足看广告領地増金統計
                UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.GetCoin);
                UIManager.ins.GetPanel<ADPanel>().OnEnter();
            }
        }
        else
        {
            GameTip.ShowTip("已经有一块领地了");
        }
        // Every path past the rank check hides the panel directly, without the exit animation.
        gameObject.SetActive(false);
    }
}
