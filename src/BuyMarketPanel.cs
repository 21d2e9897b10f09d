using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 扩充仓库Panel: +20 storage for a reward ad, like EventPanel.AddMarketButtonClck.
/// </summary>
public class BuyMarketPanel : BasePanel
{
    /// <summary>
    /// 仓库容量说明
    /// </summary>
    public Text descText;

    /// <summary>
    /// Storage added by one ad.
    /// </summary>
    const int addCount = 20;

    public void CloseBtnClick()
    {
        OnExit();
    }

    public override void OnEnter()
    {
        OnStart();
        transform.SetAsLastSibling();
        descText.text = string.Format("观看广告，仓库容量+{0}\n({1} → {2})", addCount, GameManager.playerData.maxMarketCount, GameManager.playerData.maxMarketCount + addCount);
    }


    /// <summary>
    /// 接受: the storage grows and the panel closes only when the reward ad completes.
    /// </summary>
    public void OkBtnClick()
    {
        if (Closing)
        {
            return;
        }
        AdManager.Instance.ShowRewardAD(() =>
        {
            GameManager.playerData.maxMarketCount += addCount;
            UIManager.ins.GetPanel<MainGamePanel>().UpdateCangkuCount(true);
            AdManager.Event("ad_marketAdd", "", "");
            OnExit();
        });
    }
}
