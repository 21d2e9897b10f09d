/*
 * End-of-life summary panel. On entry it closes any open TipPanel, shows an incentive ad, and
 * awards talent points based on the player's final money. It then types out a report built from
 * the reward, the record strings, the king events, the money figures and a rating. The close
 * button stays hidden until the typing finishes. On exit it restores the time scale, destroys and
 * restarts the assassination root, enables the comment panel from the third entry on, deletes
 * saved data, moves the KingGuide state forward and refreshes the skill red point.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 记录奖励Panel
/// </summary>
public class RecordTipPanel : BasePanel
{
    public GameObject closeBtn;
    /// <summary>
    /// 显示的描述文本
    /// </summary>
    public Text descTip;
    /// <summary>
    /// 额外增加的技能点
    /// </summary>
    private int AddTalentPoint = 0;
    public string targetText = "";
    /// <summary>
    /// Counts entries; OnExit reads this count to decide about the comment panel.
    /// </summary>
    private int count = 0;
    /// <summary>
    /// 关闭按钮事件
    /// </summary>
    public void CloseBtnClick()
    {
        OnExit();
    }
    /// <summary>
    /// 记录奖励Panel出现
    /// </summary>
    public override void OnEnter()
    {
        if (UIManager.ins.GetPanel<TipPanel>().gameObject.activeSelf)
        {
            UIManager.ins.GetPanel<TipPanel>().OnExit();
        }
        count++;
        transform.SetAsLastSibling();
        AdManager.Instance.ShowIncent();
        OnStart();

        closeBtn.gameObject.SetActive(false);
        descTip.text = string.Empty;

        // This must run before the text is built, because the report's first line reads the
        // addTalentPoint value it writes. When playerData is null, that stored value is not
        // touched.
        CalculateTalentPoint();

        targetText = "";
        targetText += "本次人生奖励技能点：" + GameManager.talentData.addTalentPoint + "\n";
        foreach (var item in RecordManager.Instance.recordString)
        {
            targetText += item.Value + "\n";
        }
        if (RecordManager.Instance.kingEvent.Count > 0)
        {
            foreach (var item in RecordManager.Instance.kingEvent)
            {
                targetText += item + "\n";
            }
        }
        if (GameManager.playerData != null)
        {
            // {0:n0} adds group separators and drops decimals, so 1234567 shows as 1,234,567 under
            // an English culture.
            targetText += "你在人生的最后一年，拥有的总资产为:" + string.Format("{0:n0}", GameManager.playerData.totleMoney) + "\n";
            targetText += string.Format("你在{0}岁时，资产达到巅峰，高达：{1}", GameManager.playerData.maxMoneyAge, string.Format("{0:n0}", GameManager.playerData.maxMoney)) + "\n";
        }
        if (string.IsNullOrEmpty(targetText))
        {
            targetText = "无\n";
        }
        targetText += "说书的评价你:\n";
        string rateText = RecordManager.Instance.GetRate();
        if (string.IsNullOrEmpty(rateText))
        {
            rateText = "无话可说";
        }
        targetText += rateText;

        // Typing time grows with length at 0.1 s per character, so a 300-character report takes 30
        // seconds. The tween runs on unscaled time.
        descTip.DOText(targetText, 0.1f * targetText.Length).SetUpdate(true).OnComplete(() => {

            closeBtn.gameObject.SetActive(true);
        });
        AdManager.Event("Age", GameManager.playerData?.currentAge+"","");
        // Achievement 1011 unlocks once, when daSuanNum has reached 1000 and the key is still 0.
        // Writing 1 prevents a repeat.
        if (UIManager.ins.daSuanNum >= 1000 && PlayerPrefs.GetInt("Achievement" + 1011, 0) == 0)
        {
            PlayerPrefs.SetInt("Achievement" + 1011, 1);
            GameManager.Instance.AchieveUnlocShow(1011);
            AdManager.Event("achievement", 1011.ToString(), "");
        }
    }

    /// <summary>
    /// 计算奖励技能点
    /// </summary>
    public void CalculateTalentPoint()
    {
        AddTalentPoint = 0;
        if (GameManager.playerData != null)
        { 
            //基础技能点
            int point = 0;

            // Keeps the receivePoint of the last row whose finalMoney is below the total money. If
            // the rows are ascending, that is the highest tier passed. If no row qualifies, the
            // point stays 0.
            foreach (var item in Table<TalentReceive>.values)
            {
                if ((decimal)item.finalMoney < GameManager.playerData.totleMoney)
                {
                    point = item.receivePoint;
                }
            }
            //额外技能点
            //额外技能点百分比
            float ratio = float.Parse(TalentSystemData.GetValueByID(1008));
            // Adds the percentage bonus from talent setting 1008 and truncates the result. For
            // example, 150 points with a ratio of 20 gives (int)(150 * 1.2) = 180.
            point = (int)(point * (1f + ratio * 0.01f));
            AddTalentPoint = point;
            GameManager.talentData.addTalentPoint = point;
            GameManager.talentData.talentPoint += point;
            MainGamePanel.SaveTalentData();
        }
    }
    public override void OnExit()
    {

        OnEnd(() => {
            Time.timeScale = 1;
            Destroy(GameManager.Instance.AssassinateRoot);

            GameManager.Instance.StartAssassinate(true);
            if (count >= 3)
            {
                AdManager.Instance.EnableCommentPanel();
            }
            MainGamePanel.DeleteData();
            // KingGuide 0 opens the achieve guide with false. A value of 1 is moved to 2 and opens
            // the guide with true. Values of 2 or more open nothing here.
            if (PlayerPrefs.GetInt("KingGuide", 0) == 0)
            {
                LevelManager.Instance.achieveGuid.GetComponent<AchieveGuid>().OnEnter(false);
            }
            if (PlayerPrefs.GetInt("KingGuide", 0) == 1)
            {
                PlayerPrefs.SetInt("KingGuide", 2);
                LevelManager.Instance.achieveGuid.GetComponent<AchieveGuid>().OnEnter(true);
            }
            
            UIManager.ins.GetPanel<MainGamePanel>().SkillRedPointSet();

        });



    }
}
