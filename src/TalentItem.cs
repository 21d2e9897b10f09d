/*
 * One node of the talent tree. InitTalentItem reads the talent's level and uses the colour icon
 * with bgSprite[1] when the level is above 0, or the dark icon with bgSprite[0] otherwise, then
 * shows the level. A click opens the tips panel for talentId.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentItem : MonoBehaviour
{
    public int talentId;
    public Text level;
    public Image icon, BG;
    public Sprite[] bgSprite;

    public void InitTalentItem()
    {
        int currentLv = GameManager.talentData.talent[talentId].Level;
        var data = Table<TalentSystemTable>.Find(talentId);
        if (currentLv > 0)
        {
            icon.sprite = Resources.Load<Sprite>("Sprite/TalentSystem/Color/" + data.name);
            BG.sprite = bgSprite[1];
        }
       else
        {
            icon.sprite = Resources.Load<Sprite>("Sprite/TalentSystem/Dark/" + data.name);
            BG.sprite = bgSprite[0];
        }
        icon.SetNativeSize();
        level.text = currentLv.ToString();
    }

    public void OnClick()
    {
        UIManager.ins.GetPanel<TalentTipsPanel>().SetInfomation(talentId);
    }
}
