using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 广告事件Panel: an offer from adEventData that pays its reward in cash after a reward ad.
/// </summary>
public class ADEventPanel : BasePanel
{
    /// <summary>
    /// 事件描述
    /// </summary>
    public Text descText;
    /// <summary>
    /// 奖励
    /// </summary>
    public Text rewardText;

    adEventData currentEvent;

    /// <summary>
    /// 关闭按钮: just closes; EventManager reaches the ad offer only after the other events.
    /// </summary>
    public void CloseBtnClick()
    {
        OnExit();
    }

    public override void OnEnter()
    {
        OnStart();
        transform.SetAsLastSibling();
    }


    public void SetInfo(adEventData adEvent)
    {
        currentEvent = adEvent;
        descText.text = adEvent.desc;
        rewardText.text = "观看广告获得" + string.Format("{0:n0}", adEvent.reward);
    }

    /// <summary>
    /// 接受: the reward is paid and the panel closes only when the reward ad completes.
    /// </summary>
    public void OkBtnClick()
    {
        if (Closing)
        {
            return;
        }
        adEventData adEvent = currentEvent;
        AdManager.Instance.ShowRewardAD(() =>
        {
            GameManager.playerData.cashMoney += adEvent.reward;
            UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney();
            GameTip.ShowTip("获得" + string.Format("{0:n0}", adEvent.reward));
            OnExit();
        });
    }
}
