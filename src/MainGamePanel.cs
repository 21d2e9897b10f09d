/*
 * Runs the main game screen: it loads talent and player data, rolls six random market items each
 * year, rebuilds the land and owned-item lists, advances the player's age with yearly land income,
 * and animates the money, reputation and warehouse counters. OnEnter calls PlayerDateInit before
 * MarketShow, because every display step reads GameManager.playerData. The static marketItems
 * dictionary holds the current year's items and is read by SetTotleMoney whenever totals are
 * recomputed. In NextYear, UpDataLandPrice must run before the land loop, since it stores the
 * previousRound price that the income uses. Saving and bonus reputation take effect only inside
 * reward-ad callbacks.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using static System.IO.File;

public class MainGamePanel : BasePanel
{
    private List<GameObject> marketItemUIs = new List<GameObject>();
    public MarketItemUI MarketItemUIPrefab;
    public Transform MarketItemRoot;
    /// <summary>
    /// Static, so every instance shares it; it is cleared and refilled by GetRandomMarketItem and
    /// keyed by shop item ID.
    /// </summary>
    public static Dictionary<int, MarketItem> marketItems = new Dictionary<int, MarketItem>();
    public LandItem LandItemPrefab;
    public Transform landItemRoot;
    private List<GameObject> landItemObj = new List<GameObject>();
    public OwnItemUI ownItemUIPrefab;
    public Transform ownItemRoot;
    private List<GameObject> ownItemUIs = new List<GameObject>();
    public Text currentAge;
    public Text currentCash;
    public Text currentTotleMoney;
    public Text LevelText;
    public Text ReputationText;
    public Text OfficialText;
    public Text adCount;

    /// <summary>
    /// Coloured market notes for the current year, rebuilt by GetRandomMarketItem and read by
    /// ShowMarketInfo, which therefore needs a roll first.
    /// </summary>
    List<string> textInfos;
    public GameObject addReputationAdsObj;
    public GameObject saveDataAdsObj;
    public GameObject addMoneyAdsObj;
    public List<GameObject> page;

    public CurrencyEffect coinCurrencyEffect;
    public GameObject AddReputationObj;

    public GameObject landRedPoint;

    public GameObject skillRedPoint;
    public void GetRandomMarketItem()
    {
        // Draws six distinct table rows: the index list starts as 0..n-1 and each picked index is
        // removed. With 10 rows, rd=3 selects randoms[3] as ID 1001+randoms[3], and the list drops
        // to 9 entries. IDs are assumed contiguous from 1001, and the table needs at least six
        // rows for the sixth draw to find an index.
        List<int> randoms = new List<int>();
        marketItems.Clear();
        if (marketItemUIs.Count > 0)
        {
            foreach (GameObject item in marketItemUIs)
            {
                Destroy(item);
            }
            marketItemUIs.Clear();
        }

        for (int i = 0; i < Table<shopItemData>.values.Count; i++)
        {
            randoms.Add(i);
        }
        textInfos = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            int rd = UnityEngine.Random.Range(0, randoms.Count);
            MarketItem m = new MarketItem(Table<shopItemData>.Find(1001 + randoms[rd]));
            marketItems.Add(m._shopItemData.ID, m);

            // Items in the xuekui state add their low text in red and xuezhaun items add their
            // high text in green; other states add no note.
            if (m.state == MarketItem.State.xuekui)
            {
                textInfos.Add("<color=#F56C6C>" + m._shopItemData.lowtext + "</color>");
            }
            if (m.state == MarketItem.State.xuezhaun)
            {
                textInfos.Add("<color=#67C23A>" + m._shopItemData.hightext + "</color>");
            }
            GameObject t = Instantiate(MarketItemUIPrefab.gameObject, MarketItemRoot);
            t.GetComponent<MarketItemUI>().SetInfo(
                m._shopItemData.ID,
                m._shopItemData.name,
                m.price,
                m.state);
            t.SetActive(true);
            marketItemUIs.Add(t);
            randoms.RemoveAt(rd);
        }
        // Passing false sets the cash text at once and recomputes the total with the new prices.
        UpdateMoney(false);

        ShowMarketInfo();

    }
    public void TestLandRedPoint()
    {
        // The isRedShow flag on UIManager makes this fire only once; from age 30 the land tab's
        // red point and the achievement notice appear.
        if (!UIManager.ins.isRedShow) 
        {
            if (GameManager.playerData.currentAge >= 30)
            {
                landRedPoint.SetActive(true);
                UIManager.ins.isRedShow = true;
                GameManager.Instance.AchievementShow("恭喜解锁领地奖励启动资金10000");
            }
        }
    }
    
    public void SkillRedPointSet()
    {
        var today = DateTime.Now;
        today = today.Date;
        // The key embeds today's date, so the watch count starts again from 0 on each new day; the
        // red point shows while fewer than 5 ads have been watched that day.
        var key = today.ToString() + "WatchAdsTimes";
        var watchTimes = PlayerPrefs.GetInt(key, 0);
        bool isAdForReward = watchTimes < 5;

        skillRedPoint.SetActive(isAdForReward);
        // The skill button's red point is mirrored only when a LevelManager exists.
        if (LevelManager.Instance != null)
        {
            LevelManager.Instance.skillBtn.transform.Find("RedPoint").gameObject.SetActive(isAdForReward);
        }
    }
    bool ads = false;
    private int popCount;

    private void Start()
    {
        // The callback runs once TJCfg's data is ready; ads becomes true only for the exact value
        // "On" and stays false when the value is empty.
        TJCfg.WaitForData(() =>
        {
            OnLineArgs onLineArgs;
            onLineArgs = TJCfg.GetOnlineParam<OnLineArgs>();
            if (!string.IsNullOrEmpty(onLineArgs.OnLineMarketInfo))
            {
                ads = onLineArgs.OnLineMarketInfo.Equals("On");
            }
        });


        addReputationAdsObj.SetActive(AdManager.Instance.HasAds);
        saveDataAdsObj.SetActive(AdManager.Instance.HasAds);

        addMoneyAdsObj.SetActive(AdManager.Instance.HasAds);
    }

    public void ShowMarketInfo()
    {
        if (textInfos.Count > 0)
        {
            UIManager.ins.GetPanel<MarketTipPanel>().SetInfo(textInfos);
        }
        else
        {
            UIManager.ins.GetPanel<MarketTipPanel>().text.color = Color.black;
            UIManager.ins.GetPanel<MarketTipPanel>().SetInfo("今年市场平稳");
        }
        UIManager.ins.GetPanel<MarketTipPanel>().OnEnter();


        // With ads on, popCount counts every market display, and an incentive ad plays on every
        // second one: the 2nd, the 4th and so on.
        if (ads)
        {
            popCount++;
            if (popCount % 2 == 0)
            {
                AdManager.Instance.ShowIncent();
            }
        }

    }

    public void InitLandItem()
    {
        foreach (GameObject item in landItemObj)
        {
            Destroy(item);
        }

        landItemObj.Clear();

        foreach (LandTable item in Table<LandTable>.values)
        {

            GameObject go = Instantiate(LandItemPrefab.gameObject);
            go.GetComponent<LandItem>().InitLandItem(item.ID);
            go.SetActive(true);
            landItemObj.Add(go);
            // Passing false for worldPositionStays keeps the prefab's local layout under
            // landItemRoot.
            go.transform.SetParent(landItemRoot, false);
        }
    }

    public void RefreshOwnItem()
    {
        if (ownItemUIs.Count > 0)
        {
            foreach (GameObject item in ownItemUIs)
            {
                Destroy(item);
            }
            ownItemUIs.Clear();
        }

        // One row is created per owned entry; money and warehouse counts are refreshed afterwards
        // because both depend on ownItems.
        foreach (KeyValuePair<int, OwnItem> item in GameManager.playerData.ownItems)
        {
            GameObject go = Instantiate(ownItemUIPrefab.gameObject, ownItemRoot);
            go.GetComponent<OwnItemUI>().SetInfo(item.Value);
            go.SetActive(true);
            ownItemUIs.Add(go);
        }
        UpdateMoney();
        UpdateCangkuCount();
    }


    private void CloseBtnClick()
    {
        OnExit();
    }

    public override void OnEnter()
    {
        PlayerDateInit();
        MarketShow();
        SkillRedPointSet();
        // "Achievement" + 1013 forms the key Achievement1013; a stored value of 2 triggers
        // AppreciateGuid.
        if(PlayerPrefs.GetInt("Achievement" + 1013, 0)
            == 2)
        {
            GameManager.playerData.AppreciateGuid();//如果已经领取就获得
        }
    }
    /// <summary>
    /// 获得存档、玩家数据
    /// </summary>
    public void PlayerDateInit()
    {
        if (SoundControl.Instance.SoundOpen)//开启背景音乐
        {
            SoundControl.Instance.PlaySoundBG("bgm", 1);
        }

        string talentData = string.Empty;
        if (File.Exists(Application.persistentDataPath + saveFileURL))
        {
            talentData = UnityTools.ReadFile(Application.persistentDataPath + saveFileURL);
            Debug.Log("数据路径" + Application.persistentDataPath);
        }
        // A missing or empty file yields a fresh TalentSystemData that is written at once, so the
        // next load finds a file.
        if (string.IsNullOrEmpty(talentData))
        {
            GameManager.talentData = new TalentSystemData();
            UnityTools.SaveFile(JsonConvert.SerializeObject(GameManager.talentData), Application.persistentDataPath + saveFileURL);
        }
        else
        {
            GameManager.talentData = JsonConvert.DeserializeObject<TalentSystemData>(talentData);
        }

        string DataString = PlayerPrefs.GetString("GameData", "");
        if (!string.IsNullOrEmpty(DataString))
        {
            GameManager.playerData = JsonConvert.DeserializeObject<PlayerData>(DataString);
            
            // Saved data with no ownLands is discarded and replaced by a new PlayerData.
            if (GameManager.playerData.ownLands == null)
            {
                GameManager.playerData = new PlayerData();
            }
            // Record values are restored only when a save exists; each code defaults to 1, and
            // recordString defaults to an empty dictionary that is serialized and read back.
            RecordManager.Instance.maxGoldCode = PlayerPrefs.GetInt("maxGoldCode", 1);
            RecordManager.Instance.maxlevelCode = PlayerPrefs.GetInt("maxlevelCode", 1);
            RecordManager.Instance.maxreputationCode = PlayerPrefs.GetInt("maxreputationCode", 1);
            RecordManager.Instance.maxofficialCode = PlayerPrefs.GetInt("maxofficialCode", 1);

            RecordManager.Instance.recordString = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<int, string>>(
                PlayerPrefs.GetString("recordString", JsonConvert.SerializeObject(new Dictionary<int, string>()))
                );
        }
        else
        {
            GameManager.playerData = new PlayerData();
        }
    }
    private void MarketShow()
    {
        GetRandomMarketItem();
        InitLandItem();
        currentAge.text = GameManager.playerData.currentAge + "/" + GameManager.playerData.maxAge;
        OnStart();
        UpdateOther();
        UpdateCangkuCount();
        RefreshOwnItem();

        ChangePage(0);
    }
    private void Update()
    {
        GameManager.Instance.YiGameTimer += Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Space))
        {
            GameManager.playerData.cashMoney += 1000000;
            UpdateMoney();
        }
    }

    public override void OnExit()
    {
        OnEnd();
        SoundControl.Instance.StopBG();
    }
    public void NextYear()
    {
        // The age rises first, so the red point check and the end test use the new age. Past
        // maxAge the ADPanel opens and the market, prices and lands are not refreshed, but the
        // land income loop below still runs in both cases.
        GameManager.playerData.currentAge++;
        UIManager.ins.GetPanel<MainGamePanel>().TestLandRedPoint();
        if (GameManager.playerData.currentAge > GameManager.playerData.maxAge)
        {
            UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.GoToKill70);
            UIManager.ins.GetPanel<ADPanel>().OnEnter();
        }
        else
        {
            currentAge.text = GameManager.playerData.currentAge + "/" + GameManager.playerData.maxAge;
            GetRandomMarketItem();
            UpDataLandPrice();
            InitLandItem();
            EventManager.Instance.checkingEventType = EventManager.EventType.ending;
        }
        if (GameManager.playerData.ownLands.Count != 0)
        {
            foreach (int key in GameManager.playerData.ownLands.Keys)
            {
                LandTable l = Table <LandTable>.Find(key);
                // A land pays every year once currentAge reaches buyAge + startTax; for example, a
                // land bought at 20 with startTax 3 pays from age 23.
                if (GameManager.playerData.currentAge >= GameManager.playerData.ownLands[key].buyAge + l.startTax)
                {
                    string s = "";
                    if (l.specialEvent != null)
                    {
                        s = s + "\n" + l.specialEvent;

                        if (!string.IsNullOrEmpty(l.specialID))
                        {
                            // SpecialID has the form "id:count": 1000 raises warehouse capacity,
                            // 999 only logs, and any other id buys count plus the talent 1013
                            // bonus of that item at price 0. This repeats in every paying year.
                            string[] specialID = l.specialID.Split(':');//国法小红旗

                            if (specialID[0].Equals("1000"))//处理小红旗仓库
                            {
                                GameManager.playerData.maxMarketCount += int.Parse(specialID[1]);
                                UpdateCangkuCount(true);
                            }
                            else if (specialID[0].Equals("999"))
                            {
                                Debug.Log("暂无");//处理国法交易税
                            }
                            else
                            {
                                int buyCount = int.Parse(specialID[1]);
                                int talentBonus = int.Parse(TalentSystemData.GetValueByID(1013));
                                buyCount += talentBonus;
                                GameManager.playerData.Buy(int.Parse(specialID[0]), 0, buyCount);
                            }
                        }
                    }
                    // previousRound is a single field for all lands, so every owned land uses the
                    // last price UpDataLandPrice stored. With previousRound 1000, hold 2, taxRate
                    // 0.05 and a talent 1012 value of 5, income is 1000*2*(0.05+0.05)=200.
                    double protductMoney = previousRound * GameManager.playerData.ownLands[key].hold * (l.taxRate + float.Parse(TalentSystemData.GetValueByID(1012)) * 0.01f);
                    GameTip.ShowTip(l.name + "领地生产获得" + string.Format("{0:n0}", protductMoney) + s);
                    // F0 rounds the double to a whole-number string before decimal.Parse adds it
                    // to cashMoney.
                    GameManager.playerData.cashMoney += decimal.Parse(protductMoney.ToString("F0"));
                    UpdateMoney();
                }
            }
        }
    }
    double previousRound;
    void UpDataLandPrice()
    {
        // Land IDs are taken as 2001 plus the index, so landPrices must be keyed contiguously from
        // 2001.
        for (int i = 0; i < GameManager.playerData.landPrices.Keys.Count; i++)
        {
            int _id = 2001 + i;
            LandTable l = Table<LandTable>.Find(_id);
            float flow = UnityEngine.Random.Range((float)l.flowMin, (float)l.flowMax);

            foreach (int j in GameManager.playerData.ownLands.Keys)
            {
                if (j == _id)
                {
                    // For owned lands the price is saved before it changes, so the income uses
                    // last year's price.
                    previousRound = GameManager.playerData.landPrices[_id];//保存上一轮的价格
                }

            }

            // The price moves by a random fraction in [flowMin, flowMax] and is floored at
            // priceBaseLine * priceMinRate. A price of 1000 with flow -0.1 gives 900, and a
            // baseline of 1000 with minRate 0.95 raises it to 950.
            float price = (float)GameManager.playerData.landPrices[_id] * (1 + flow);
            price = Mathf.Clamp(price, l.priceBaseLine * (float)l.priceMinRate, float.MaxValue);
            GameManager.playerData.landPrices[_id] = price;
        }
    }
    public void UpdateMoney(bool addMoney = true)
    {
        // The tween counts from 80% of cash up to cash, for example from 8000 to 10000 when cash
        // is 10000.
        float beforeNum = (float)GameManager.playerData.cashMoney / 10 * 8;
        float afterNum = (float)GameManager.playerData.cashMoney;
        // This compares against totleMoney as last computed, since SetTotleMoney runs further
        // down.
        if (GameManager.playerData.maxMoney < GameManager.playerData.totleMoney)
        {
            GameManager.playerData.maxMoney = GameManager.playerData.totleMoney;
            GameManager.playerData.maxMoneyAge = GameManager.playerData.currentAge;
        }

        if (addMoney)
        {
            // Killing the previous sequence keeps two tweens from writing currentCash at the same
            // time.
            addMoneySequence?.Kill();
            addMoneySequence = DOTween.Sequence();
            addMoneySequence.SetAutoKill(false);
            addMoneySequence.Append(DOTween.To(value =>
            {
                double num = Math.Floor(value);
                if (num < 0)
                {
                    currentCash.color = Color.red;
                }
                else
                {
                    currentCash.color = Color.black;
                }

                currentCash.text = string.Format("{0:n0}", num);

            }, beforeNum, afterNum, 1)); ;

            beforeNum = afterNum;
        }
        else
        {
            if (GameManager.playerData.cashMoney < 0)
            {
                currentCash.color = Color.red;
            }
            else
            {
                currentCash.color = Color.black;
            }

            currentCash.text = string.Format("{0:n0}", GameManager.playerData.cashMoney);
        }
        // The total uses the current marketItems prices, so it changes whenever the market is
        // re-rolled.
        GameManager.playerData.SetTotleMoney(marketItems);
        if (GameManager.playerData.totleMoney < 0)
        {
            currentTotleMoney.color = Color.red;
        }
        else
        {
            currentTotleMoney.color = Color.black;
        }
        currentTotleMoney.text = string.Format("{0:n0}", GameManager.playerData.totleMoney);
        RecordManager.Instance.Check();
    }
    public void UpdateOther(int types = 0)
    {
        // Every call kills the running reputation count before the text is set again.
        ani?.Kill();
        ani = DOTween.Sequence();

        ani.SetAutoKill(false);
        if (types==1)
        {
            // A types value of 1 animates reputation from 80% of its value; for example, 50 counts
            // up from 40.
            int beforeRep = (int)(GameManager.playerData.reputation * 0.8f);
            int afterRep = GameManager.playerData.reputation;
            ani.Append(DOTween.To(value =>
            {
                double num = Math.Floor(value);

                ReputationText.text = num.ToString();
            }, beforeRep,afterRep,1)); ;

            beforeRep = afterRep;
        }
        else
        {
            ReputationText.text = GameManager.playerData.reputation.ToString();
        }

        LevelText.text = GameManager.playerData.level.ToString();

        OfficialText.text = GameManager.playerData.Official.ToString();

        adCount.text = $"免费加钱\n({GameManager.playerData.adCount}/{ADPanel.maxAdCount})";

        // The free-money button hides once adCount equals the maximum.
        adCount.transform.parent.gameObject.SetActive(!(GameManager.playerData.adCount == ADPanel.maxAdCount));

        RecordManager.Instance.Check();
    }

    Sequence addMoneySequence;
    Sequence ani;
    bool isPopUpReputation;
    public void UpdateCangkuCount(bool addMarketNumber = false)
    {
        int ownCount = 0;
        foreach (KeyValuePair<int, OwnItem> item in GameManager.playerData.ownItems)
        {
            ownCount += item.Value.itemNum;
        }

        if (addMarketNumber)
        {

            // The count animates over 2 seconds from maxMarketCount minus 20, matching the 20-slot
            // additions elsewhere; this branch returns early and skips the official check below.
            int beforeNUm = GameManager.playerData.maxMarketCount - 20;
            int afterNum = GameManager.playerData.maxMarketCount;

            mScoreSequence = DOTween.Sequence();
            mScoreSequence.SetAutoKill(false);
            mScoreSequence.Append(DOTween.To(value =>
            {
                double num = Math.Floor(value);

                StoreCount.text = "(" + ownCount + "/" + num + ")";
            }, beforeNUm, afterNum, 2)); ;

            beforeNUm = afterNum;
            return;
        }
        else
        {
            StoreCount.text = "(" + ownCount + "/" + GameManager.playerData.maxMarketCount + ")";
        }

        AddOfficeByTalentSystem(ownCount);//增加官位 判断
    }
    bool isAdd;
    /// <summary>
    /// 根据天赋数据添加官位
    /// </summary>
    /// <param name="count"></param>
    void AddOfficeByTalentSystem(int count)
    {
        // isAdd belongs to this instance, so the talent grant of one Official happens at most once
        // while this panel lives, when the total held items reach talent 1003's value.
        if (!isAdd)
        {
            int allItemNum = int.Parse(TalentSystemData.GetValueByID(1003));
            if (count >= allItemNum)
            {
                GameManager.playerData.Official += 1;

                GameManager.playerData.TestOfficial();
                UpdateOther();
                isAdd = true;
            }
        }
    }


    Sequence mScoreSequence;
    public Text StoreCount;
    public void OpenAddMarketPanel()
    {
        AdManager.Event("show_marketAdd", "", "");
        UIManager.ins.GetPanel<BuyMarketPanel>().OnEnter();
    }

    public void OpenMiDaoPanel()
    {

        // With ads, the ADPanel handles the reward; without ads, the assassination starts directly
        // behind an animation.
        if (AdManager.Instance.HasAds)
        {
            AdManager.Event("show_cheat", "", "");
            UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.GoToKill);
            UIManager.ins.GetPanel<ADPanel>().OnEnter();
        }
        else
        {
            GameManager.Instance.StartAssassinate(false);
            GameManager.Instance.AssassinateRoot.SetActive(false);
            GameManager.Instance.ani.SetActive(true);
            AnimatroEnd();
        }
    }
    private void AnimatroEnd()
    {
        // SetUpdate(true) runs this 1.417-second tween on unscaled time; on completion the
        // animation object is swapped for the assassination root.
        transform.DOLocalMoveY(0, 1.417f).SetUpdate(true).OnComplete(() =>
        {
            GameManager.Instance.ani.SetActive(false);
            GameManager.Instance.AssassinateRoot.SetActive(true);
        });
    }
    public void OpenAddMoneyPanel()
    {
        AdManager.Event("show_moneyAdd", "", "");
        UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.GetCoin);
        UIManager.ins.GetPanel<ADPanel>().OnEnter();
    }


    //成就按钮
    public void OnAchievementBtnClick()
    {
        UIManager.ins.GetPanel<TaskPanel>().OnEnter();
    }
    public void SaveData()
    {
        // The save is written only when ShowRewardAD invokes this callback.
        AdManager.Instance.ShowRewardAD(() => {
            PlayerPrefs.SetString("GameData", JsonConvert.SerializeObject(GameManager.playerData));
            GameTip.ShowTip("存档成功！");
            RecordManager.Instance.SaveData();
            AdManager.Event("archive", "", "");
        });
    }

    public static void DeleteData()
    {
        // Clears the save to an empty string, which PlayerDateInit treats as no save.
        PlayerPrefs.SetString("GameData", "");
        GameManager.playerData = new PlayerData();
        RecordManager.DeleteData();
        RecordManager.Instance.Init();
    }


    public void ChangePage(int index)
    {
        // Opening page 1 clears the land red point, and only the page at index is left active.
        if (index == 1)
        {
            landRedPoint.SetActive(false);
        }

        for (int i = 0; i < page.Count; i++)
        {
            page[i].SetActive(i == index);
        }
    }

    public void AddReputation()
    {
        AdManager.Instance.ShowRewardAD(() => {
            GameManager.playerData.reputation += 20;
            UpdateOther(1);
        });
    }
    public void OnTalentSystemBtnClick()
    {
        UIManager.ins.GetPanel<TalentSystemPanel>().SetInfomation();//打开天赋界面
    }
    /// <summary>
    /// Appended directly to persistentDataPath, so it carries its own leading separator;
    /// PlayerDateInit reads this path and SaveTalentData writes it.
    /// </summary>
    public const string saveFileURL = @"\GameManager.talentData.txt";//天赋面板存档路径
    /// <summary>
    /// 存档天赋系统信息
    /// </summary>
    public static void SaveTalentData()
    {
        UnityTools.SaveFile(JsonConvert.SerializeObject(GameManager.talentData), Application.persistentDataPath + saveFileURL);
    }
}
