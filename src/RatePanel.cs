/*
 * Rating prompt. Closing it logs closeRate. Rating logs goodRate, stores hasRate, calls
 * RateApp.RateGame, closes the panel, adds and saves 200 talent points, and shows a tip from a
 * delayed timer named waitRate.
 */
using UnityEngine;

public class RatePanel : BasePanel
{
    public void CloseBtnClick()
    {
        OnExit();
    }
    public override void OnEnter()
    {
        OnStart(() =>
        {
            // Becoming the last sibling draws the panel above the other panels under the same
            // parent.
            gameObject.transform.SetAsLastSibling();
        });

    }
    public override void OnExit()
    {
        AdManager.Event("closeRate", "", "");
        OnEnd(null);
    }

    public void Rate()
    {
        AdManager.Event("goodRate", "", "");
        PlayerPrefs.SetInt("hasRate", 1);
        RateApp.RateGame();
        CloseBtnClick();
        GameManager.talentData.talentPoint += 200;
        MainGamePanel.SaveTalentData();
        TimerManager.AddDelayTimer("waitRate", 1, delegate (object[] args)
        {
            GameTip.ShowTip("恭喜获得200技能点，刺杀成功率提高10%。");
        });
    }
}
