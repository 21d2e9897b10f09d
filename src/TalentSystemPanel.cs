/*
 * Talent tree screen. Opening it through SetInfomation refreshes the point count, the daily
 * ad-reward button, every TalentItem child and the connector lines. TalentTipsPanel calls
 * InitTalentSystemPanel again after each upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentSystemPanel : BasePanel
{
    public GameObject adsObj;
    public Text point;
    public Text AdsAddPoint;
    public Image[] lines;

    public GameObject skillLightBtn;

    int adsTimes;
    public int[] linesId = new int[] { 1002, 1003, 1005, 1006, 1007, 1009, 1010, 1012, 1013, 1014 };

    public override void SetInfomation(params object[] args)
    {
       
        OnStart();
        InitTalentSystemPanel();
    }




    private void Start()
    {
        adsObj.SetActive(AdManager.Instance.HasAds);
    }
    public override void OnExit()
    {
        GameManager.playerData.AppreciateGuid();
        OnEnd();
    }
    /// <summary>
    /// 初始化二级面板
    /// </summary>
    public void InitTalentSystemPanel()
    {

        transform.SetAsLastSibling();

        point.text = "技能点:" + string.Format("{0:n0}", GameManager.talentData.talentPoint);
      

        // The watch count is stored under a key built from today's date, so it starts from 0 each
        // day. The button hides after 5 watches, and the shown reward grows by 50 per watch: 2
        // watches show 400.
        adsTimes = PlayerPrefs.GetInt(System.DateTime.Now.Date.ToString() + "WatchAdsTimes", 0);
        adsObj.SetActive(AdManager.Instance.HasAds && adsTimes < 5);
        AdsAddPoint.text = (adsTimes * 50 + 300).ToString();
     
        TalentItem[] talentItems = GetComponentsInChildren<TalentItem>();
        foreach (var item in talentItems)
        {
            item.InitTalentItem();
        }

        RefreshLines();

    }

    private void RefreshLines()
    {
        // lines[i] belongs to talent linesId[i] and is shown once that talent's level is above 0.
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i].gameObject.SetActive(GameManager.talentData.talent[linesId[i]].Level > 0);

        }
    }

    public void OnAddTalentPointClick()
    {
        UIManager.ins.GetPanel<AddTalentPointPanel>().SetInfomation();
    }


}
