/*
 * Achievement list panel. On Start it clones one tile per achievement row under root. Opening and
 * closing slide the viewport with DOTween, and a small tips box shows text sent by the tiles.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AssassinListPanel : BasePanel
{
    public GameObject taskItem;//成就列表
    public GameObject viewportObj;
    
    public Transform root;
    public GameObject tips;
    public Text info;
    public Image business;
    public Button showUnlock;
    
    public override void OnEnter()
    {
        OpenShow();
    }
    public void OpenShow()
    {
        gameObject.SetActive(true);
        viewportObj.transform.DOLocalMoveY(0, 0.8f);
        // The business image stays black while the saved flag for entry 1011 is 0, and turns white
        // once it is set.
        if (PlayerPrefs.GetInt("BusinessAchieve"+ 1011 , 0 ) ==0)
        {
            business.color = Color.black;
        }
        else
        {
            business.color = Color.white;
        }
    }

    public void CloseShow()
    {
        // The panel is deactivated only after the 0.8 second slide to -1100 finishes, so it stays
        // visible while moving out.
        viewportObj.transform.DOLocalMoveY(-1100, 0.8f).onComplete = delegate ()
        {
            gameObject.SetActive(false);
        };
    }
    public override void OnExit()
    {
        OnEnd(null);
    }

    public void OnCloseBtnClick()
    {
        OnExit();
    }
    private void Start()
    {
        Init();
    }
    private void Init()
    {
         int count = 0;

        foreach (var item in Table<achievementData>.values)
        {
            var obj = GameObject.Instantiate(taskItem);
            // Passing false keeps the tile's local layout values instead of preserving its world
            // position under the new parent.
            obj.transform.SetParent(root, false);
            obj.GetComponent<AssassinItem>().InitTaskItem(item.ID);
            obj.SetActive(true);
            if (PlayerPrefs.GetInt("Assassin" +item.ID, 0) > 0)
                count++;
        }
    }

    public void ShowInfo(string tipsInfo)
    {
        tips.SetActive(true);
        info.text = tipsInfo;
    }
    public void OnTipsClick()
    {
        tips.SetActive(false);
    }

    public void UnlockTip()
    {
        // Shows the unlock hint only while the business flag is still 0; otherwise the click does
        // nothing.
        if (PlayerPrefs.GetInt("BusinessAchieve" + 1011, 0) == 0)
        {
            GameTip.ShowTip("在小目标玩法下赚取金币超过一个亿！");
            return;
        }
    }
}
