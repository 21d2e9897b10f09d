/*
 * Shows a first-launch agreement screen, which hides itself once the PlayerPrefs "FirstStart" flag
 * is set. Confirming works only when the agreement toggle is on; the other two buttons open the
 * user agreement and the privacy policy.
 */
using TJ.APP;
using UnityEngine;
using UnityEngine.UI;

public class FirstStart : MonoBehaviour
{
    public Toggle hasRead;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("FirstStart", 0) != 0)
        {
            gameObject.SetActive(false);
        }
    }

    public void FirstStartGame()
    {
        if (hasRead.isOn)
        {
            gameObject.SetActive(false);
            PlayerPrefs.SetInt("FirstStart", 1);
        }
    }
    public void yhxy()
    {
        Api.UserAgreement();
    }
    public void yszc()
    {
        Api.PrivacyPolicy();
    }
}
