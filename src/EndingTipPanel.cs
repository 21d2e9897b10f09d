using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结局Panel: reaching one of the four goals of the market mode ends the life. The ending is kept
/// for the assassination mode (the killer's hand, and the business killer for the coin ending).
/// </summary>
public class EndingTipPanel : BasePanel
{
    /// <summary>
    /// Saved in PlayerPrefs "EndingType" as value + 1, so 0 there means no ending yet.
    /// </summary>
    public enum EndingType
    {
        reputation,
        level,
        office,
        coin
    }

    /// <summary>
    /// 结局描述
    /// </summary>
    public Text descText;

    /// <summary>
    /// 关闭按钮: closing ends the life.
    /// </summary>
    public void CloseBtnClick()
    {
        if (Closing)
        {
            return;
        }
        OnExit();
    }

    public override void OnEnter()
    {
        OnStart();
        transform.SetAsLastSibling();
    }

    public override void OnExit()
    {
        OnEnd(() =>
        {
            GameManager.Instance.GameOver();
        });
    }

    /// <summary>
    /// Writes that ending's text, saves it and opens the panel.
    /// </summary>
    public void SetInfo(EndingType type)
    {
        switch (type)
        {
            case EndingType.reputation:
                descText.text = "你的名声传遍天下，百姓都愿意追随你。\n是时候完成信中的嘱托，进宫刺杀国王了！";
                break;
            case EndingType.level:
                descText.text = "你的武艺已经登峰造极，天下再无敌手。\n是时候完成信中的嘱托，进宫刺杀国王了！";
                break;
            case EndingType.office:
                descText.text = "你位极人臣，可以自由出入王宫。\n是时候完成信中的嘱托，进宫刺杀国王了！";
                break;
            case EndingType.coin:
                descText.text = "你赚到了一个亿，富可敌国！\n解锁新刺客：商人。\n是时候完成信中的嘱托，进宫刺杀国王了！";
                break;
        }

        // KillerController picks the hand sprite by this value; 0 is the default hand.
        PlayerPrefs.SetInt("EndingType", (int)type + 1);
        if (type == EndingType.coin)
        {
            // Unlocks the business killer (LevelManager) and its entry in AssassinListPanel.
            PlayerPrefs.SetInt("BusinessAchieve" + 1011, 1);
        }

        OnEnter();
    }
}
