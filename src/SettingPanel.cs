/*
 * Settings panel with a single sound switch and two legal links. Toggling flips SoundControl's
 * SoundOpen, starts or stops the background music to match, then redraws the switch.
 * InitSettingInfo also runs on each open, so the switch reflects the current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : BasePanel
{
    public Image left, right;
    public Sprite[] sprites;

    public Text[] settingTxt;

    public override void OnEnter()
    {
        OnStart();
        InitSettingInfo();
    }
    public override void OnExit()
    {
        OnEnd();
    }
    public void OnCloseClick()
    {
        OnExit();
    }

    public void OnSettingClick()
    {
        SoundControl.Instance.SoundOpen = !SoundControl.Instance.SoundOpen;
        if (SoundControl.Instance.SoundOpen)
        {
            LevelSceneManager.Instance.g_BackgroundMusic.Play();
        }
        else
        {
            LevelSceneManager.Instance.g_BackgroundMusic.Stop();


        }
        InitSettingInfo();
    }

    void InitSettingInfo()
    {
        // The two sprites swap sides, and only the side matching the state shows its label;
        // sprites and settingTxt each need at least two entries.
        if (SoundControl.Instance.SoundOpen)
        {
            left.sprite = sprites[0];
            right.sprite = sprites[1];

            settingTxt[0].text = "开";
            settingTxt[1].text = "";
        }
        else
        {
            left.sprite = sprites[1];
            right.sprite = sprites[0];

            settingTxt[0].text = "";
            settingTxt[1].text = "关";
        }
    }

    public void ysxy()
    {
        TJ.APP.Api.PrivacyPolicy();
    }

    public void yhxy()
    {
        TJ.APP.Api.UserAgreement();
        
    }
}
