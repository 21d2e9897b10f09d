/*
 * Displays an achievement-unlocked popup for a table id and slides it away when its background is
 * clicked. AchieveDoShow looks up the achievement row, loads its two sprites from Resources and
 * puts the popup back at the centre. The click starts the AchievePackUp coroutine, which animates
 * the popup up, hides the object, resets its position and may make a follow-up call on player
 * data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class AchieveUnlocK : MonoBehaviour
{
    private Button bgBtn;
    private Image headImage;
    private Image headNameImage;
    private Text achieveText;
    private GameObject moveObj;
    void Init()
    {
        bgBtn = transform.GetComponent<Button>();
        bgBtn.onClick.RemoveListener(AddLisen);
        bgBtn.onClick.AddListener(AddLisen);
        headImage = transform.Find("PopBg/ItemImage").GetComponent<Image>();
        headNameImage = transform.Find("PopBg/ItemNameImage").GetComponent<Image>();
        achieveText = transform.Find("PopBg/Text").GetComponent<Text>();
        moveObj = transform.Find("PopBg").gameObject;
    }
    public void AchieveDoShow(int id)
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        Init();
        string tempName = Table<achievementData>.Find(id).achievementName.Trim();
        // Sprites are found by the trimmed achievement name plus an _A or _T suffix, inside the
        // achievement resource folder.
        headImage.sprite = Resources.Load<Sprite>("achievement/" + tempName + "_A");
        headNameImage.sprite = Resources.Load<Sprite>("achievement/" + tempName + "_T");
        achieveText.text = Table<achievementData>.Find(id).achievementLogic;
        moveObj.transform.localPosition = Vector3.zero;
    }
    void AddLisen()
    {
        StartCoroutine(AchievePackUp());
    }
    IEnumerator AchievePackUp()
    {

        yield return new WaitForSeconds(0.5f);
        moveObj.transform.DOLocalMoveY(1500, 0.5f);
        yield return new WaitForSeconds(0.6f);
        transform.gameObject.SetActive(false);
        moveObj.transform.localPosition = Vector3.zero;
        // A stored state of 1 for either key is moved to 2 before AppreciateGuid is called, so
        // each key triggers the call only once.
        if (PlayerPrefs.GetInt("Achievement" + 1009, 0) == 1)
        {
            PlayerPrefs.SetInt("Achievement" + 1009, 2);
            GameManager.playerData.AppreciateGuid();
        }
        if (PlayerPrefs.GetInt("Achievement" + 1013, 0) == 1)
        {
            PlayerPrefs.SetInt("Achievement" + 1013, 2);
            GameManager.playerData.AppreciateGuid();
        }
    }
}
