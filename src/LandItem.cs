/*
 * Builds one row of the land list. InitLandItem stores the land id and then branches on ownership.
 * An owned land shows buy/sell controls once the current age reaches buyAge plus the table's
 * startTax; before that it shows a countdown. An unowned land shows the create control if Official
 * meets offcialUnlock, and a locked notice if not. It then fills in the icon, name, tax rate,
 * price, average cost and holding. Every click handler passes on the stored id, so InitLandItem
 * must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LandItem : MonoBehaviour
{
    public Image icon;
    public Text price, cost, hold, rate, landName, LockedTips, coldTxt;

    /// <summary>
    /// Set by InitLandItem and read by every click handler; it stays 0 until then.
    /// </summary>
    int id;

    public GameObject BuyAndSellObj;
    public GameObject CreateLandObj;
    public GameObject LockedLandObj;
    public GameObject ColdLandObj;

    public void InitLandItem(int ID)
    {
        //初始化
        decimal sCost = 0;
        int sHold = 0;

        id = ID;
        LandTable lData = Table<LandTable>.Find(ID);

        if (GameManager.playerData.ownLands.ContainsKey(ID))
        {



            sCost = GameManager.playerData.ownLands[ID].cost;
            sHold = GameManager.playerData.ownLands[ID].hold;
            int buyAge = GameManager.playerData.ownLands[ID].buyAge;
             int startTax= lData.startTax;

            //看不到创建
            CreateLandObj.SetActive(false);
            LockedLandObj.SetActive(false);
            

            // Example: bought at age 20 with startTax 3, the land becomes tradable at age 23, and
            // at age 21 the cold text shows 2 years left.
            if(GameManager.playerData.currentAge >= buyAge+startTax)
            {
                BuyAndSellObj.SetActive(true);
            }
            else
            {
                ColdLandObj.SetActive(true);
                coldTxt.text = "领地赴任时间" + "\n" + (buyAge + startTax - GameManager.playerData.currentAge) + "年";
            }


            


        }
        else
        {
            //检查权限
            if (GameManager.playerData.Official >= Table<LandTable>.Find(id).offcialUnlock)
            {
                CreateLandObj.SetActive(true);
                BuyAndSellObj.SetActive(false);
                LockedLandObj.SetActive(false);
            }
            else
            {
                //加锁
                LockedTips.text = string.Format("官职为{0}时\n解锁", Table<LandTable>.Find(id).offcialUnlock);
                LockedLandObj.SetActive(true);
                CreateLandObj.SetActive(false);
                BuyAndSellObj.SetActive(false);
            }


        }

        icon.sprite = Resources.Load<Sprite>("Sprite/CityName/" + ID);
        icon.SetNativeSize();

        landName.text = lData.name;

        // The table rate is a fraction shown as a percentage, plus the current-level value of
        // talent 1012: taxRate 0.05 with a talent value of "1.5" gives "6.5%".
        rate.text = (lData.taxRate * 100 + float.Parse(TalentSystemData.GetValueByID(1012))).ToString("F1") + "%";


        price.text = string.Format("{0:n2}", GameManager.playerData.landPrices[ID]);

        if (GameManager.playerData.ownLands.ContainsKey(ID))
        {
            // Shows the average cost per unit held, e.g. cost 1000 over hold 4 gives 250.00. With
            // nothing held the raw total is shown instead, which avoids dividing by zero.
            if (GameManager.playerData.ownLands[ID].hold > 0)
            {
                cost.text = string.Format("{0:n2}", sCost / GameManager.playerData.ownLands[ID].hold);
            }
            else
            {
                cost.text = string.Format("{0:n2}", sCost);
            }
        }
        else
        {
            cost.text = string.Format("{0:n2}", sCost);
        }

        hold.text = string.Format("{0:n0}", sHold);
    }

    public void CreateBtnClick()
    {
        UIManager.ins.GetPanel<BuyLandPanel>().SetInfomation(id);
    }

    public void BuyLand()
    {
        UIManager.ins.GetPanel<LandExchangePanel>().SetInfomation(id, false);
    }

    public void SellLand()
    {
        UIManager.ins.GetPanel<LandExchangePanel>().SetInfomation(id, true);
    }

    public void OnIconInfomationClick()
    {
        UIManager.ins.GetPanel<GameTipPanel>().SetInfomation(id);
    }
}
