/*
 * Offers extra talent points for watching a rewarded ad, up to five times a day. SetInfomation
 * reads today's view count from PlayerPrefs and works out the reward. Each completed ad increments
 * and stores that count, grants the points and saves the talent data, then refreshes the main and
 * talent panels and closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

//增加技能点面板
public class AddTalentPointPanel : BasePanel
{
    public Text limitTimes;                                                                         //刷新次数显示
    public Text Number;                                                                             //可刷新次数增加显示
    private int watchAdsTimes;                                                                      //看广告次数
    private int AddPointNumber;                                                                     //刷新技能点数量
    public override void SetInfomation(params object[] args)
    {
        OnStart(null);//调用入场动画
        transform.SetAsLastSibling();
        // The key includes today's date, so the count starts again from 0 on a new day.
        watchAdsTimes = PlayerPrefs.GetInt(DateTime.Now.Date.ToString() + "WatchAdsTimes", 0);//看广告记录
        limitTimes.text = string.Format("次数({0}/5)", watchAdsTimes);
        // Each earlier view adds 50, so after two views the reward is 300 + 2 × 50 = 400.
        AddPointNumber = 300 + watchAdsTimes * 50;
        Number.text = AddPointNumber.ToString();
    }
    public override void OnExit()
    {
        OnEnd();//退出 运行出出场动画
    }
    //刷新技能点的方法
    public void OnAddTalentPointClick()
    {
        if (watchAdsTimes >= 5)
        {
            gameObject.SetActive(false);
            GameTip.ShowTip("明天再来吧");
            return;
        }
        AdManager.Instance.ShowRewardAD(delegate
        {
            watchAdsTimes++;
            PlayerPrefs.SetInt(DateTime.Now.Date.ToString() + "WatchAdsTimes", watchAdsTimes);
            GameManager.talentData.talentPoint += AddPointNumber;
            MainGamePanel.SaveTalentData();
            UIManager.ins.GetPanel<MainGamePanel>().SkillRedPointSet();
            UIManager.ins.GetPanel<TalentSystemPanel>().InitTalentSystemPanel();
            AdManager.Event("ad_skillAdd", GameManager.playerData.currentAge.ToString(), ""); //看广告增加技能点统计
            OnExit();
        });
    }
}
