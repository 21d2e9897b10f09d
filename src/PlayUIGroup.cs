/*
 * Drives the pre-play menu. The play button hands control to LevelManager or to the practice game,
 * side buttons open the task, settings and assassin-list panels, and floating tip texts report
 * results. It also runs a redeem-code panel where each of three code types pays out once. The used
 * state is kept as a three-letter PlayerPrefs string, which Awake loads and RedeemCode rewrites.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayUIGroup : MonoBehaviour {
    public static PlayUIGroup Instance;
    public Button duiHuanBtn;
    public RectTransform redeemPanel;
    public RectTransform redeemBg;
    public InputField redeemInput;
    private string redeemFile = "";
    private string[] redeemType = new[] {"n", "p", "c"};//兑换类型 n 技能点 p 资金 c 成就
    /// <summary>
    /// Set to 1 on each successful redeem; RedeemBtnClick reads it to choose the currency effect.
    /// </summary>
    private int redeemRewardType;

    public GameObject tipText;
    public bool isUpArrow;
    public Image arrow;

    private void Awake() {
        Instance = this;
        // Each saved character becomes one slot. The default "npc" means none is used and a used
        // slot holds "s", so "spc" means only the skill-point code is spent.
        redeemType = System.Array.ConvertAll(PlayerPrefs.GetString("REDEEM", "npc").ToCharArray(), c => c.ToString());
    }

    public void OnPlayButtonDown() {
        // Unless GuideState is 2, play starts in this level: the attack slider and guide appear,
        // this menu is destroyed at the end of the frame, and the assassin ad icon begins its
        // slide. At GuideState 2, the practice game starts instead.
        if (PlayerPrefs.GetInt("GuideState", 0) != 2) {
            LevelManager.Instance.m_AttackSlider.gameObject.SetActive(true);
            if (LevelManager.Instance.guide) {
                LevelManager.Instance.guideGo.SetActive(true);
                LevelManager.Instance.guideTxt.text = "长按屏幕举起武器";
            }

            Destroy(this.gameObject);
            LevelManager.Instance.AssassUpCtrl(true, 0);
        }
        else {
            GameManager.Instance.StartPraGame();
        }

        // An open assassin list is closed through the toggle.
        if (isUpArrow) {
            AssassinBtn();
        }
    }

    public void OnTaskBtnClick() {
        UIManager.ins.GetPanel<TaskPanel>().OnEnter();
    }

    public void OnSettingBtnClick() {
        UIManager.ins.GetPanel<SettingPanel>().OnEnter();
    }

    public void ShowText(string text) {
        GameObject tipObj = Instantiate(tipText);
        tipObj.transform.GetComponent<Text>().text = text;
        // The copy is parented without keeping its world position, floats to local y 500 over one
        // second, and destroys itself when done.
        tipObj.transform.SetParent(this.transform, false);
        tipObj.transform.DOLocalMoveY(500, 1).OnComplete(() => { Destroy(tipObj); });
        tipObj.SetActive(true);
    }

    public void AssassinBtn() {
        // isUpArrow records whether the list is open: opening turns the arrow to 180 degrees, and
        // closing turns it back to 0.
        if (!isUpArrow) {
            arrow.transform.DORotate(new Vector3(0, 0, 180), 1);
            isUpArrow = true;
            UIManager.ins.GetPanel<AssassinListPanel>().OnEnter();
        }
        else {
            arrow.transform.DORotate(new Vector3(0, 0, 0), 1);
            isUpArrow = false;
            UIManager.ins.GetPanel<AssassinListPanel>().CloseShow();
        }
    }

    /// <summary>
    /// 兑换码兑换
    /// </summary>
    /// <param name="codeStr"></param>
    public bool RedeemCode(string codeStr) {
        // A valid code has 11 characters: a 5-letter prefix that picks the reward and a
        // 6-character tail that must parse as an int from 1 to 999999. For example, a known prefix
        // with "000123" passes, while "000000" parses as 0, fails the range and falls through to
        // the final invalid message.
        if (codeStr == "") {
            ShowText("兑换码不能为空");
            return false;
        }

        if (codeStr.Length != 11) {
            ShowText("无效的兑换码");
            return false;
        }

        string prefix = codeStr.Substring(0, 5);
        string tailText = codeStr.Substring(5, 6);
        Debug.Log(tailText);
        int tailNumber;
        if (!int.TryParse(tailText, out tailNumber)) {
            ShowText("无效的兑换码");
            return false;
        }

        tailNumber = int.Parse(tailText);
        if (prefix == "ACSGW") //技能点
        {
            if (tailNumber >= 1 && tailNumber <= 999999) {
                // Each reward pays once: its slot turns to "s" and all three slots are saved at
                // once, so a second try gets the expired message.
                if (redeemType[0] == "n") {
                    redeemRewardType = 1;
                    ShowText("恭喜获得100技能点");
                    GameManager.talentData.talentPoint += 100;
                    UIManager.ins.GetPanel<MainGamePanel>().SkillRedPointSet();
                    redeemType[0] = "s";
                    PlayerPrefs.SetString("REDEEM", redeemType[0] + redeemType[1] + redeemType[2]);
                    return true;
                }
                else {
                    ShowText("该兑换码已失效");
                    return false;
                }
            }
        }
        else if (prefix == "BCSGW") //资金
        {
            if (tailNumber >= 1 && tailNumber <= 999999) {
                if (redeemType[1] == "p") {
                    redeemRewardType = 1;
                    ShowText("恭喜获得50000起始资金");
                    GameManager.playerData.cashMoney += 50000;
                    GameManager.playerData.totleMoney += 50000;
                    redeemType[1] = "s";
                    PlayerPrefs.SetString("REDEEM", redeemType[0] + redeemType[1] + redeemType[2]);
                    return true;
                }
                else {
                    ShowText("该兑换码已失效");
                    return false;
                }
            }
        }
        else if (prefix == "CCSGW") //成就+资金
        {
            if (tailNumber >= 1 && tailNumber <= 999999) {
                if (redeemType[2] == "c") {
                    redeemRewardType = 1;
                    ShowText("恭喜获得与世无争成就、200000起始资金");
                    GameManager.playerData.cashMoney += 200000;
                    GameManager.playerData.totleMoney += 200000;
                    // The achievement is unlocked, shown and logged only if it is not already
                    // saved, so redeeming never repeats the unlock.
                    if (PlayerPrefs.GetInt("Achievement" + 1008, 0) == 0) {
                        PlayerPrefs.SetInt("Achievement" + 1008, 1);
                        GameManager.Instance.AchieveUnlocShow(1008);
                        AdManager.Event("achievement", 1008.ToString());
                    }

                    redeemType[2] = "s";
                    PlayerPrefs.SetString("REDEEM", redeemType[0] + redeemType[1] + redeemType[2]);
                    return true;
                }
                else {
                    ShowText("该兑换码已失效");
                    return false;
                }
            }
        }
        else {
            ShowText("无效的兑换码");
            return false;
        }

        // Reached when a known prefix has a tail outside 1 to 999999.
        ShowText("无效的兑换码");
        return false;
    }

    public void RedeemOpenBtnClick() {
        SoundControl.Instance.PlaySoundUI("umenucl01",1);
        // Clears the previous input, then pops the panel from scale 0 to 1 over 0.2 seconds with
        // an overshoot ease.
        redeemInput.text = "";
        redeemBg.localScale = Vector3.zero;
        redeemPanel.gameObject.SetActive(true);
        redeemBg.DOScale(1, 0.2f).SetEase(Ease.OutBack).OnComplete(() => { });
    }

    public void RedeemBtnClick() {
        SoundControl.Instance.PlaySoundUI("umenucl01",1);
        if (RedeemCode(redeemInput.text)) {
            // The market reloads both saves when it opens, so the reward is saved at once.
            MainGamePanel.SaveTalentData();
            PlayerPrefs.SetString("GameData", Newtonsoft.Json.JsonConvert.SerializeObject(GameManager.playerData));
            // Every successful branch of RedeemCode sets redeemRewardType to 1, so the coin effect
            // plays.
            if (redeemRewardType == 1) {
                CurrencyEffect.PlayEffect(CurrencyEffect.CurrencyType.coin, 100, redeemBg.position);
            }
            else {
                CurrencyEffect.PlayEffect(CurrencyEffect.CurrencyType.diamond, 100, redeemBg.position);
            }
        }
    }

    public void RedeemPanelCloseClick() {
        SoundControl.Instance.PlaySoundUI("umenucl01",1);
        // The panel is deactivated only after the 0.2-second shrink finishes.
        redeemBg.DOScale(0, 0.2f).SetEase(Ease.InBack).OnComplete(() => { redeemPanel.gameObject.SetActive(false); });
    }
}
