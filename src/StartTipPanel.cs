/*
 * Intro panel that types its story text over five seconds and reveals the close button when typing
 * ends. On close it sets GuideState to 2, restores the normal time scale and calls StartPraGame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 开始提示Panel
/// </summary>
public class StartTipPanel : BasePanel
{
    public GameObject closeBtn;
    /// <summary>
    /// 显示的描述文本
    /// </summary>
    public Text descTip;
    public string targetText = "2年后，国王老来得子，大赦天下。你也有幸从一名死囚变成了平民。然而你回家后发现桌子上放着10万块和一封信，于是。。。。。。";
    private void Awake()
    {
       
    }

    private void OnEnable()
    {

    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void CloseBtnClick()
    {
        OnExit();
    }
    /// <summary>
    /// 开始提示Panel出现
    /// </summary>
    public override void OnEnter()
    {
        OnStart();

        closeBtn.gameObject.SetActive(false);
        descTip.text = string.Empty;
        // SetUpdate(true) runs the typing on unscaled time, so it still plays while timeScale is
        // 0. The close button appears only in the completion callback.
        descTip.DOText(targetText, 5).SetUpdate(true).OnComplete(() => {

            closeBtn.gameObject.SetActive(true);
        });
    }
    public override void OnExit()
    {
        OnEnd(()=> 
        {
            PlayerPrefs.SetInt("GuideState", 2);
            Time.timeScale = 1;
            GameManager.Instance.StartPraGame();
        });
    }
}
