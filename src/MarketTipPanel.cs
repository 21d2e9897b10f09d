/*
 * Shows a text panel with a pulsing button. Closing the panel checks events, opens the guide tip
 * while KingGuide is 0, and shows an incentive ad on every fifth close. The button runs a rewarded
 * ad. Its callback starts the assassination, swaps the assassination root for the animation
 * object, closes the panel, and restores the root when a timed tween ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 使用魅道游戏
/// </summary>
public class MarketTipPanel : BasePanel
{
    /// <summary>
    /// 技能文字
    /// </summary>
    public Text text;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void CloseBtnClick()
    {
        OnExit();
    }
    /// <summary>
    /// Counts closes over this panel's lifetime and is never reset, so the ad fires on the 5th,
    /// 10th, 15th close and so on.
    /// </summary>
    private int count;
    /// <summary>
    /// 魅道
    /// </summary>
    public Transform miDaoObj;
    public override void OnEnter()
    {
        // The button shows only when ads are available and KingGuide is nonzero.
        miDaoObj.gameObject.SetActive(AdManager.Instance.HasAds && PlayerPrefs.GetInt("KingGuide", 0) != 0);
        OnStart();
        // Killing the old tween and resetting the scale stops an earlier yoyo loop. Without this,
        // repeated entries would stack tweens or leave the scale stuck near 1.2.
        miDaoObj.DOKill();
        miDaoObj.localScale = Vector3.one;
        // SetUpdate(true) runs the loop on unscaled time, so it keeps pulsing while Time.timeScale
        // is 0.
        miDaoObj.DOScale(Vector3.one * 1.2f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
       
    }
    public override void OnExit()
    {
        OnEnd(() =>
        {
            EventManager.Instance.CheckEvent();
            if (PlayerPrefs.GetInt("KingGuide", 0) == 0)
            {
                UIManager.ins.GetPanel<NewGuideTipsPanel>().OnEnter();
            }
            count++;
            if (count % 5 == 0)
            {
                AdManager.Instance.ShowIncent();
            }
            
        });
    }
    public void SetInfo(System.Collections.Generic.List<string> texts)
    {
        string text = "";
        for (int i = 0; i < texts.Count; i++)
        {
            text += texts[i] + "\n\n";
        }
        this.text.text = text;
    }
    public void SetInfo(string _text)
    {
        this.text.text = _text;
    }


    public void GoToMiDao()
    {
        AdManager.Instance.ShowRewardAD(()=> 
        {
            // Achievement 1005 is set to -1 only while it is still 0; any other stored value is
            // left alone.
            if (PlayerPrefs.GetInt("Achievement" + 1005, 0) == 0)
            {
                PlayerPrefs.SetInt("Achievement" + 1005, -1);
            }
            GameManager.Instance.StartAssassinate();
            GameManager.Instance.AssassinateRoot.SetActive(false);
            GameManager.Instance.ani.SetActive(true);
            CloseBtnClick();
            AdManager.Event("ad_cheat", "","");
            AnimatroEnd();
        });
    }
    private void AnimatroEnd()
    {
        // The move to local Y 0 over 1.417 seconds of unscaled time also serves as the delay
        // before the animation object hides and the root comes back.
        transform.DOLocalMoveY(0, 1.417f).SetUpdate(true).OnComplete(() => {

            GameManager.Instance.ani.SetActive(false);
           GameManager.Instance.AssassinateRoot.SetActive(true);
        });
    }

}
