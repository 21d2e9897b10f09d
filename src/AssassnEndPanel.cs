/*
 * End-of-run panel: opening brings it to the front, and closing restores normal time, destroys the
 * assassination root and restarts that mode.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AssassnEndPanel : BasePanel
{
    public Text descTip;

    public void CloseBtnClick()
    {
        OnExit();
    }

    public override void OnEnter()
    {
        OnStart(() => {
            gameObject.transform.SetAsLastSibling();
        });
    }

    public override void OnExit()
    {
        OnEnd(() => {
            // Time is resumed here because the death handlers in KingController set timeScale to
            // 0.
            Time.timeScale = 1;
            Destroy(GameManager.Instance.AssassinateRoot);
            GameManager.Instance.StartAssassinate(true);
            //解锁商业模式
            if (PlayerPrefs.GetInt("GuideState", 0) != 0 && PlayerPrefs.GetInt("GuideMarketState", 0) == 0)
            {
                PlayerPrefs.SetInt("GuideMarketState", 1);
                GameTip.ShowTip("解锁经营模式！\n玩家可以通过经营解锁更多刺客玩法");
            }
        });
    }
}
