/*
 * Shows a popup message and pays cash when one of its two buttons is pressed. AchieveDoShow must
 * run first: it activates the panel, wires the buttons through Init and records the popup's start
 * position. Either button adds 10000 cash at once, and the second also requests a rewarded ad for
 * more. AchievePackUp then restores the popup position, refreshes the money display and closes the
 * panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AchieveShow : BasePanel
{
    private GameObject achieveShowObj;
    private Text achieveText;
    private Vector3 StartVct;
    private Button normalBtn;
    private Button unNormalBtn;
    void Init()
    {
        normalBtn = transform.Find("Panel/TipImage/NormalBtn").GetComponent<Button>();
        unNormalBtn = transform.Find("Panel/TipImage/UnnormalBtn").GetComponent<Button>();
        // Removing before adding keeps a single listener per button, even though Init runs on
        // every show.
        normalBtn.onClick.RemoveListener(NormalAddLisen);
        unNormalBtn.onClick.RemoveListener(UnNormalAddLisen);
        normalBtn.onClick.AddListener(NormalAddLisen);
        unNormalBtn.onClick.AddListener(UnNormalAddLisen);
        achieveShowObj = transform.Find("Panel/TipImage").gameObject;
        StartVct = achieveShowObj.transform.localPosition;
        achieveText = achieveShowObj.transform.Find("Text").GetComponent<Text>();
    }
    public void AchieveDoShow(string str)
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        Init();
        OnStart(null);
        achieveText.text = str;

    }
    private void NormalAddLisen()
    {
        AchievePackUp(1);
    }
    private void UnNormalAddLisen()
    {
        AchievePackUp(2);
    }
    private void AchievePackUp(int num)
    {
        if (num == 2)
        {
            Reward(num);
        }
        GameManager.playerData.cashMoney += 10000;
        achieveShowObj.transform.localPosition = StartVct;
        UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
        OnEnd();
    }
    public void Reward(int num)
    {
        TJAds.Param param = new TJAds.Param();
        param.cbi.Add(TJ.EventType.Reward, () =>
        {
            // For num 2 this adds 10000 × (2 − 1) = 10000, and only when the ad reports a reward.
            GameManager.playerData.cashMoney += 10000 * ((decimal)num - 1);
        });
        param.cbi.Add(TJ.EventType.NoAds, () =>
        {
            Debug.Log("没有广告");
        });
        TJAds.ShowReward(param);
    }
}
