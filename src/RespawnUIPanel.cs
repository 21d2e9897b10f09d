/*
 * Revive prompt that appears only when ads are available. Opening it logs show_revive, hides the
 * close button and re-shows it after 2.5 s through a named delay timer. Reviving plays a rewarded
 * ad, and the panel closes only when the ad callback fires. Cancelling ends the game through
 * GameOver, while closing just leaves. Every exit path sets Time.timeScale back to 1 before
 * closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 复活界面管理
[RequireComponent(typeof(CanvasGroup))]
public class RespawnUIPanel : BasePanel
{
    public GameObject GameObjCloseBtn;
    

    public override void OnEnter()
    {
        // Without ads the panel hides itself and skips OnStart, so no revive offer is shown.
        if (!AdManager.Instance.HasAds)
        {
            this.gameObject.SetActive(false);
            return;
        }
        AdManager.Event("show_revive", "", "");

        OnStart();
        GameObjCloseBtn.SetActive(false);
        TimerManager.AddDelayTimer("RespawnUIPanelGameCloseShow", 2.5f, (args) => 
        {
            GameObjCloseBtn.SetActive(true);
        });
    }

    IEnumerator GameCloseShow()
    {
        GameObjCloseBtn.SetActive(false);
        yield return new WaitForSeconds(2.5f);
        GameObjCloseBtn.SetActive(true);
    }

    public override void OnExit()
    {
        
        OnEnd();
    }
    /// <summary>
    /// 点击复活按钮
    /// </summary>
    public void OnRespawnBtnClick()
    {
        AdManager.Instance.ShowRewardAD(() =>
        {
            Time.timeScale = 1f;
            OnExit();
            AdManager.Event("ad_revive", "", "");
        });
    }
    /// <summary>
    /// 点击取消复活按钮
    /// </summary>
    public void OnCancleBtnClick()
    {
        AdManager.Event("close_revive", "", "");
        Time.timeScale = 1f;
        GameManager.Instance.GameOver();
        OnExit();
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void OnCloseBtnClick()
    {
        Time.timeScale = 1f;
        OnExit();
    }
}
