/*
 * Fills one achievement tile from the achievement table and saved unlock flags, and on click sends
 * its description, or a placeholder, to the list panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AssassinItem : MonoBehaviour
{
    public Image Icon;//图标
    public Button tipsBtn;//按钮
    public Image achievementName;//成就名称
    private int ItemId;
    public Image bg;
    public Sprite bgSprite;

    public void InitTaskItem(int id)
    {
        ItemId = id;
        // A stored value above 0 counts as unlocked; an unset key reads as 0.
        bool isUnLocked = PlayerPrefs.GetInt("Achievement" + id, 0) > 0;
        // The trimmed name builds the Resources paths: suffix _A for unlocked art, _D for locked
        // art and _T for the title image.
        string aName = Table<achievementData>.Find(ItemId).achievementName.Trim();
        if (isUnLocked)
        {
            Icon.sprite = Resources.Load<Sprite>("achievement/" + aName + "_A");
            bg.sprite = bgSprite;
        }
        else
        {
            Icon.sprite = Resources.Load<Sprite>("achievement/" + aName + "_D");
        }
        Icon.SetNativeSize();
        achievementName.sprite = Resources.Load<Sprite>("achievement/" + aName + "_T");
        achievementName.SetNativeSize();
        
    }

    //是否显示成就屏蔽内容
    public void OnBtnClick()
    {
        string info = Table<achievementData>.Find(ItemId).achievementLogic;
        // The comparison is exact and case-sensitive, so only the value no hides the text.
        if (Table<achievementData>.Find(ItemId).isShow.Equals("no"))
        {
            info = "???";
        }
        UIManager.ins.GetPanel<AssassinListPanel>().ShowInfo(info);
    }
}
