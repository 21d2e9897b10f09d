using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//主界面续命面板
public class GameContinuePanel : BasePanel
{
    public GameObject faultPanel;//刺杀面板 
    public GameObject successPanel;//成功面板
    public GameObject GameObjCloseBtn;//关闭面板
    /// <summary>
    /// 复活
    /// </summary>
    /// <param name="isSuccess">是否成功</param>
    public void Enter(bool isSuccess)
    {
        //广告未加载 
        if (!AdManager.Instance.HasAds)
        {
            // With no ad loaded, the revive offer is skipped and the panel stays hidden.
            gameObject.SetActive(false);
            return;
        }

        AdManager.Event("show_revive", "", ""); //复活入口统计
        OnStart(null); //调用入场动画
        GameObjCloseBtn.SetActive(false);
        faultPanel.transform.gameObject.SetActive(!isSuccess);
        successPanel.transform.gameObject.SetActive(isSuccess);
        if (!isSuccess)
        {
            // Both outcomes use the same timer key. On failure the close button appears after 2.5
            // s. On success the panel moves to the front and the game pauses after 0.3 s.
            TimerManager.AddDelayTimer("RespawnUIPanelGameCloseShow", 2.5f, (objs) => { GameObjCloseBtn.SetActive(true); });
        }
        else
        {
            TimerManager.AddDelayTimer("RespawnUIPanelGameCloseShow", 0.3f, (objs) => { transform.SetAsLastSibling(); Time.timeScale = 0; });
        }
    }
    public void NoBtn()//关闭按钮
    {
        AdManager.Event("close_revive", "", ""); //复活关闭入口统计
        // timeScale is set back to 1 on each exit, undoing the pause from the success path.
        Time.timeScale = 1;
        GameManager.Instance.GameOver();
        OnExit();
    }
    public void ResurgenceBtn()//复活按钮方法
    {
        // Play resumes and the panel closes only when the reward ad completes.
        AdManager.Instance.ShowRewardAD(() =>
        {
            Time.timeScale = 1;//游戏继续
            OnExit();
            AdManager.Event("ad_revive", "", ""); //广告复活统计
        });
    }
    public void SuceessContinueBtn()//继续按钮方法
    {
        Time.timeScale = 1;
        OnExit();
        LevelManager.Instance.AssassUpCtrl(true, 1);//杀死刺客
    }
    public override void OnExit()
    {
        // A timer still pending from Enter would pause or change the panel after it closed.
        TimerManager.RemoveDelayTimer("RespawnUIPanelGameCloseShow");
        OnEnd(); //退出 运行出出场动画
    }
}
