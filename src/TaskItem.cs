/*
 * Shows one achievement badge. It counts as earned when PlayerPrefs holds a positive value under
 * "Achievement" plus its id. An earned badge uses the _A icon and the highlighted background;
 * otherwise it uses the _D icon, and the title image always uses _T. Clicking shows the
 * achievement's condition text in TaskPanel, or ??? when its isShow field is "no".
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskItem : MonoBehaviour
{
    public Image Icon;                  //图片
    public Button tipsBtn;             //显示提示按钮
    public Image achievementName;
  

    private int ItemId;
    public Image bg;
    public Sprite bgSprite;
    //初始化
    public void InitTaskItem(int id)
    {

        ItemId = id;
        bool isEnable = PlayerPrefs.GetInt("Achievement" + id,0) > 0;
        string achiName = Table<achievementData>.Find(ItemId).achievementName.Trim();
        if (isEnable)
        {
            Icon.sprite = Resources.Load<Sprite>("achievement/" + achiName + "_A");
            bg.sprite = bgSprite;
        }
        else
        {
            Icon.sprite = Resources.Load<Sprite>("achievement/" + achiName + "_D");
        }
        Icon.SetNativeSize();
        //名字
        
            achievementName.sprite = Resources.Load<Sprite>("achievement/" + achiName + "_T");
            achievementName.SetNativeSize();
       
        
    }

    public void OnBtnClick()
    {
        string info = Table<achievementData>.Find(ItemId).achievementLogic;

        if(Table<achievementData>.Find(ItemId).isShow.Equals("no"))
        {
            info = "???";
        }
        UIManager.ins.GetPanel<TaskPanel>().ShowInfo(info);
    }
}
