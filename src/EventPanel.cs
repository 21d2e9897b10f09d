/*
 * Shows one event with its description, a yes option and, for daily events, a no option, then
 * applies the chosen option's cost and a randomly drawn outcome to the global player data. The
 * Set...Info methods store the event and rebuild the cost delegates through SetYesCost and
 * SetNoCost. The click handlers run those delegates, then either show a result drawn from two
 * outcomes or close the panel. Each stat change is followed by the matching MainGamePanel refresh
 * call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EventPanel : BasePanel
{
    public Text EventText;

    public Text YesCost;
    public Text YesBtn;
    /// <summary>
    /// Multicast delegate built by SetYesCost, with one handler per nonzero cost field; it is reset
    /// to null before each rebuild so handlers from an earlier event do not run again.
    /// </summary>
    private Action YesCostAction;

    public Text NoCost;
    public Text NoBtn;
    private Action NoCostAction;

    public Text ResultText;
    public GameObject noBtn;
    public GameObject EventRoot;
    public GameObject ResultRoot;
    /// <summary>
    /// The cost handlers read this field when they run, not when they are added, so they apply
    /// whichever event is current at click time.
    /// </summary>
    BaseEvent currentEvent;
    int count;
    public GameObject AddMarketButtonObj;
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
        // EventManager.CheckEvent runs only when OnEnd invokes this callback, not at the moment
        // OnExit is called.
        OnEnd(() =>
        {
            EventManager.Instance.CheckEvent();
        });
    }
    public void SetInfo()
    {
    }
    public void SetDailyEventInfo(BaseEvent baseEvent)
    {
        currentEvent = baseEvent;
        // Daily events offer both choices, so the no button is shown and both cost lists are
        // built.
        noBtn.SetActive(true);
        EventRoot.SetActive(true);
        ResultRoot.SetActive(false);

        EventText.text = currentEvent.eventString;

        YesCostAction = null;
        NoCostAction = null;
        SetYesCost();
        SetNoCost();
    }

    private void Start()
    {
        AddMarketButtonObj.SetActive(AdManager.Instance.HasAds);
    }

    public void SetOtherEventInfo(BaseEvent baseEvent)
    {
        currentEvent = baseEvent;
        // Only the yes choice is offered here: the no button is hidden and SetNoCost is not
        // called, so NoCostAction stays null and the no-side texts keep their previous values.
        noBtn.SetActive(false);
        EventRoot.SetActive(true);
        ResultRoot.SetActive(false);

        EventText.text = currentEvent.eventString;

        YesCostAction = null;
        NoCostAction = null;
        SetYesCost();
    }
    public void YesBtnClick()
    {
        if (YesCostAction != null)
        {
            YesCostAction();
        }

        // A result screen appears only when both yes outcomes exist; otherwise the cost alone is
        // applied and the panel closes. The integer Random.Range excludes 100, so it returns 0 to
        // 99, and a Probability of 30 picks Y1Action on 30 of 100 rolls and Y2Action on the rest.
        if (currentEvent.Y1Action != null && currentEvent.Y2Action != null)
        {
            EventRoot.SetActive(false);
            ResultRoot.SetActive(true);
            if (UnityEngine.Random.Range(0, 100)
                <
                currentEvent.Y1Action.Probability)
            {
                SetResult(currentEvent.Y1Action);
            }
            else
            {
                SetResult(currentEvent.Y2Action);
            }
        }
        else
        {
            CloseBtnClick();
        }
    }

    public void NoBtnClick()
    {
        if (NoCostAction != null)
        {
            // Mirrors YesBtnClick with the N1 and N2 outcomes; the cost is applied before the
            // outcome is drawn.
            NoCostAction();
        }

        if (currentEvent.N1Action != null && currentEvent.N2Action != null)
        {
            EventRoot.SetActive(false);
            ResultRoot.SetActive(true);
            if (UnityEngine.Random.Range(0, 100) < currentEvent.N1Action.Probability)
            {
                SetResult(currentEvent.N1Action);
            }
            else
            {
                SetResult(currentEvent.N2Action);
            }
        }
        else
        {
            CloseBtnClick();
        }
    }

    /// <summary>
    /// Applies each nonzero field of the outcome to playerData and builds the result text from the
    /// same fields, so the text lists only what changed. Money is shown with {0:n0}, so 12345
    /// appears as 12,345 under a culture that uses comma separators.
    /// </summary>
    public void SetResult(BaseEvent.Action resultAction)
    {
        string s = resultAction.Result + "\n";
        if (resultAction.Money != 0)
        {
            s = s + "\n金钱 " + string.Format("{0:n0}", resultAction.Money);
            GameManager.playerData.cashMoney += resultAction.Money;
            UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney();
        }

        if (resultAction.Reputation != 0)
        {
            s += "\n名声 " + resultAction.Reputation;
            GameManager.playerData.reputation += resultAction.Reputation;
            GameManager.playerData.TestReputation();
            UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(1);
        }

        if (resultAction.Level != 0)
        {
            s += "\n等级 " + resultAction.Level;
            GameManager.playerData.level += resultAction.Level;
            GameManager.playerData.Testlevel();
            UIManager.ins.GetPanel<MainGamePanel>().UpdateOther();
        }

        if (resultAction.Official != 0)
        {
            s += "\n官职 " + resultAction.Official;
            GameManager.playerData.Official += resultAction.Official;
            GameManager.playerData.TestOfficial();
            UIManager.ins.GetPanel<MainGamePanel>().UpdateOther();
        }

        if (!string.IsNullOrEmpty(resultAction.SpecialEvent))
        {
            s += "\n" + resultAction.SpecialEvent;
            // A non-empty SpecialEvent needs SpecialID in "id:count" form, because both parts are
            // read by index and parsed with int.Parse, which throws on non-numeric text. "1000:20"
            // raises maxMarketCount by 20; any other id, such as "1005:3", buys 3 of item 1005 at
            // price 0.
            string[] specialID = resultAction.SpecialID.Split(':');

            if (specialID[0].Equals("1000"))//处理小红旗仓库
            {
                GameManager.playerData.maxMarketCount += int.Parse(specialID[1]);
                // UpdateCangkuCount(true) animates from maxMarketCount minus 20, whatever count
                // was added.
                UIManager.ins.GetPanel<MainGamePanel>().UpdateCangkuCount(true);
            }
            else
            {
                GameManager.playerData.Buy(int.Parse(specialID[0]), 0, int.Parse(specialID[1]));
            }

        }

        ResultText.text = s;
    }

    /// <summary>
    /// Sets the button label, lists each nonzero cost on its own line and adds one handler per
    /// listed cost, so the text shown and the changes applied come from the same fields. Costs are
    /// added to the stats, so a cost that lowers a stat has to be negative in the data.
    /// </summary>
    public void SetYesCost()
    {
        YesBtn.text = currentEvent.YesCost.Desc;
        string s = "";
        if (currentEvent.YesCost.Money != 0)
        {
            s = s + "\n金钱 " + string.Format("{0:n0}", currentEvent.YesCost.Money);
            YesCostAction += () =>
            {
                GameManager.playerData.cashMoney += currentEvent.YesCost.Money;
                UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney();
            };
        }

        if (currentEvent.YesCost.Reputation != 0)
        {
            s = s + "\n名声 " + currentEvent.YesCost.Reputation;
            YesCostAction += () =>
            {
                GameManager.playerData.reputation += currentEvent.YesCost.Reputation;
                GameManager.playerData.TestReputation();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(1);
            };
        }

        if (currentEvent.YesCost.Level != 0)
        {
            s = s + "\n等级 " + currentEvent.YesCost.Level;
            YesCostAction += () =>
            {
                GameManager.playerData.level += currentEvent.YesCost.Level;
                GameManager.playerData.Testlevel();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther();
            };
        }

        if (currentEvent.YesCost.Official != 0)
        {
            s = s + "\n官职 " + currentEvent.YesCost.Official;
            YesCostAction += () =>
            {
                GameManager.playerData.Official += currentEvent.YesCost.Official;
                GameManager.playerData.TestOfficial();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther();
            };
        }
        YesCost.text = s;
    }

    public void SetNoCost()
    {
        NoBtn.text = currentEvent.NoCost.Desc;
        string s = "";
        if (currentEvent.NoCost.Money != 0)
        {
            s = s + "\n金钱 " + string.Format("{0:n0}", currentEvent.NoCost.Money);
            NoCostAction += () =>
            {
                GameManager.playerData.cashMoney += currentEvent.NoCost.Money;
                UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney();
            };
        }

        if (currentEvent.NoCost.Reputation != 0)
        {
            s = s + "\n名声 " + currentEvent.NoCost.Reputation;
            NoCostAction += () =>
            {
                GameManager.playerData.reputation += currentEvent.NoCost.Reputation;
                GameManager.playerData.TestReputation();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(1);
            };
        }
        if (currentEvent.NoCost.Level != 0)
        {
            s = s + "\n等级 " + currentEvent.NoCost.Level;
            NoCostAction += () =>
            {
                GameManager.playerData.level += currentEvent.NoCost.Level;
                GameManager.playerData.Testlevel();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther();
            };
        }
        if (currentEvent.NoCost.Official != 0)
        {
            s = s + "\n官职 " + currentEvent.NoCost.Official;
            NoCostAction += () =>
            {
                GameManager.playerData.Official += currentEvent.NoCost.Official;
                GameManager.playerData.TestOfficial();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther();
            };
        }
        NoCost.text = s;
    }

    public void AddMarketButtonClck()
    {
        // The reward is applied inside the callback, so the capacity rises by 20 and the button
        // hides only when ShowRewardAD invokes it.
        AdManager.Instance.ShowRewardAD(() => {
            GameManager.playerData.maxMarketCount += 20;
            UIManager.ins.GetPanel<MainGamePanel>().UpdateCangkuCount(true);
            AdManager.Event("ad_marketAdd", "", "");
            AddMarketButtonObj.SetActive(false);
        });
    }
}
/// <summary>
/// Shape of the online parameters read in MainGamePanel.Start; an OnLineMarketInfo value of exactly
/// "On" turns on the extra ad shown with the market info.
/// </summary>
public class OnLineArgs
{
    public string OnLineMarketInfo;

    public OnLineArgs()
    {

    }
}
