using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 看广告领奖励Panel: one offer at a time, paid only when the reward ad completes.
/// </summary>
public class ADPanel : BasePanel
{
    public enum RewardType
    {
        /// <summary>
        /// 人生已过maxAge: go and kill the king through the secret passage, or the life ends.
        /// </summary>
        GoToKill70,
        /// <summary>
        /// 走密道刺杀国王
        /// </summary>
        GoToKill,
        /// <summary>
        /// 免费加钱 (at most 5 times a life)
        /// </summary>
        GetCoin,
        /// <summary>
        /// 名声+20
        /// </summary>
        UpReputation,
        /// <summary>
        /// 仓库+20
        /// </summary>
        UpMarket
    }

    /// <summary>
    /// 奖励说明
    /// </summary>
    public Text descText;
    /// <summary>
    /// 加钱的数量
    /// </summary>
    public const int coinReward = 100000;
    /// <summary>
    /// 免费加钱的次数上限
    /// </summary>
    public const int maxAdCount = 5;

    RewardType rewardType;

    public override void OnEnter()
    {
        OnStart();
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Picks the offer and writes its text; OnEnter then shows it.
    /// </summary>
    public void SetInfo(RewardType type)
    {
        rewardType = type;
        switch (type)
        {
            case RewardType.GoToKill70:
                descText.text = string.Format("你已经{0}岁了，人生即将走到尽头。\n观看广告，从密道潜入王宫刺杀国王？\n放弃则结束这一生。", GameManager.playerData.maxAge);
                break;
            case RewardType.GoToKill:
                descText.text = "观看广告，从密道潜入王宫刺杀国王";
                break;
            case RewardType.GetCoin:
                descText.text = string.Format("资金不够用？\n观看广告，免费获得{0:n0}资金\n({1}/{2})", coinReward, GameManager.playerData.adCount, maxAdCount);
                break;
            case RewardType.UpReputation:
                descText.text = "观看广告，名声+20";
                break;
            case RewardType.UpMarket:
                descText.text = "仓库已满！\n观看广告，仓库容量+20";
                break;
        }
    }

    /// <summary>
    /// 接受: plays the reward ad; the reward and the close run only in its reward callback.
    /// </summary>
    public void OkBtnClick()
    {
        if (Closing)
        {
            return;
        }
        RewardType type = rewardType;
        if (type == RewardType.GetCoin && GameManager.playerData.adCount >= maxAdCount)
        {
            GameTip.ShowTip("免费加钱次数已用完");
            OnExit();
            return;
        }
        AdManager.Instance.ShowRewardAD(() =>
        {
            OnExit();
            Reward(type);
        });
    }

    /// <summary>
    /// 拒绝: turning down the last offer (GoToKill70) ends the life; any other offer just closes.
    /// </summary>
    public void CloseBtnClick()
    {
        if (Closing)
        {
            return;
        }
        if (rewardType == RewardType.GoToKill70)
        {
            GameManager.Instance.GameOver();
        }
        OnExit();
    }

    void Reward(RewardType type)
    {
        switch (type)
        {
            case RewardType.GoToKill70:
            case RewardType.GoToKill:
                GoToKill();
                break;
            case RewardType.GetCoin:
                GameManager.playerData.cashMoney += coinReward;
                GameManager.playerData.adCount++;
                UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney();
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther();
                break;
            case RewardType.UpReputation:
                GameManager.playerData.reputation += 20;
                UIManager.ins.GetPanel<MainGamePanel>().UpdateOther(1);
                break;
            case RewardType.UpMarket:
                GameManager.playerData.maxMarketCount += 20;
                UIManager.ins.GetPanel<MainGamePanel>().UpdateCangkuCount(true);
                AdManager.Event("ad_marketAdd", "", "");
                break;
        }
    }

    /// <summary>
    /// Starts the assassination the way MainGamePanel.OpenMiDaoPanel does: the new round stays
    /// hidden while the passage animation plays for 1.417 s.
    /// </summary>
    void GoToKill()
    {
        GameManager.Instance.StartAssassinate(false);
        GameManager.Instance.AssassinateRoot.SetActive(false);
        GameManager.Instance.ani.SetActive(true);
        // This tween moves the panel to local Y 0 and is used as an unscaled 1.417 second timer.
        transform.DOLocalMoveY(0, 1.417f).SetUpdate(true).OnComplete(() =>
        {
            GameManager.Instance.ani.SetActive(false);
            GameManager.Instance.AssassinateRoot.SetActive(true);
        });
    }
}
