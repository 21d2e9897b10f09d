/*
 * Runs ads, analytics events and the rating prompt from a singleton found on the "Scripts" object.
 * Start waits for remote config, then decides whether channel or self-run ads exist. If they do,
 * it starts a banner that repeats every interval seconds. The rating panel opens at most once per
 * calendar day, tracked by a "year,month,day" string in PlayerPrefs under "CommentTime".
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class AdManager : MonoBehaviour
{
    [HideInInspector]
    public bool HasAds;
    private static AdManager _instance;
    public static AdManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Scripts").GetComponent<AdManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 自己的广告开启   
    /// </summary>
    bool Toggle;
    /// <summary>
    /// Copied from TJCfg.adOpen once config data arrives; HasSelfAD reads it.
    /// </summary>
    static bool adsOpen;
    public class OnLineArgs
    {
        public string customAdOpen;
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Time.timeScale = 1;
        }
    }
    private void Start()
    {
        // The callback runs only after config data is ready, so HasAds stays false and no banner
        // shows until then.
        TJCfg.WaitForData(() =>
        {
            adsOpen = TJCfg.adOpen;
            HasAds = HasChannelAD() || HasSelfAD();
            if (HasAds)
                ShowBanner();
        });
    }

    private static bool HasChannelAD()
    {
        return TJAds.tags.Contains(TJAds.Tag.channel);
    }

    private static bool HasSelfAD()
    {
        // Channel "233" counts as having self-run ads whatever adsOpen says.
        if(TJApp.channel=="233")
        {
            return true;
        }
        return adsOpen && (TJAds.tags.Contains(TJAds.Tag.gdt) || TJAds.tags.Contains(TJAds.Tag.ttad));
    }

    /// <summary> 用普通方式展示激励广告 </summary>
    public void ShowRewardAD(Action action)
    {
        var p = new TJAds.Param();
        // Extra ads are requested on every channel except "4399".
        p.extraAd = !TJApp.channel.Equals("4399");
        Debug.Log("p.extraAd"+p.extraAd);
        // The caller's action runs only when the reward event fires; closing, no fill and no
        // reward leave it uncalled.
        p.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
        {
            if (action != null) action();
        });
        p.cbi.Add(TJ.DevKit.EventType.关闭, () =>
        {
        });
        p.cbi.Add(TJ.DevKit.EventType.没有广告, () => TJApp.ShowToast("暂无广告"));
        p.cbi.Add(TJ.DevKit.EventType.不发奖励, () => { });
        TJAds.ShowReward(p);
    }

    public void ShowIncent()
    {
        // Interstitials are skipped until the stored GuideState is above 1.
        if(PlayerPrefs.GetInt("GuideState",0)>1)
        TJAds.ShowNormal(new TJAds.Param());
    }

    public void ShowBanner()
    {
        StartCoroutine(ShowBannerLoop());
    }

    /// <summary>
    /// Shows a banner at once, then again every interval seconds (60 by default) while this
    /// component runs. Each ShowBanner call starts a further loop.
    /// </summary>
    IEnumerator ShowBannerLoop()
    {
        Show_Banner();
        while (true)
        {
            yield return new WaitForSeconds(interval);
            Show_Banner();
        }
    }

    void Show_Banner()
    {
        TJAds.ShowBanner();
    }

    public static void Event(string id, string dic = "", string value = "")
    {
        var p = new TJGsa.Param();
        p.id = id;
        // An extra parameter is attached only when a key is given.
        if (dic != "") p.dic[dic] = value;
        TJGsa.Event(p);
    }

    float interval = 60;

    /// <summary>
    /// The default record is far in the past, so the first check after install passes.
    /// </summary>
    string commentTime = "1970,10,10";//存取的评论时间

    public void EnableCommentPanel()
    {
        commentTime = PlayerPrefs.GetString("CommentTime", commentTime);
        if (IsCanComment())
        {
            UIManager.ins.GetPanel<CommitPanel>().OnEnter();
        }
    }

    ///// <summary>
    ///// 是否可以进行评论
    ///// </summary>
    ///// <returns></returns>
    bool IsCanComment()
    {

        // Compares year, then month, then day separately and returns true when any is ahead of the
        // record. A stored string that is not three comma-separated integers makes int.Parse or
        // the array index throw.
        string[] dateParts = commentTime.Split(',');
        int recordYear = int.Parse(dateParts[0]);
        int recordMonth = int.Parse(dateParts[1]);
        int recordDay = int.Parse(dateParts[2]);
        if (DateTime.Now.Year > recordYear)
        {
            return true;
        }
        else if (DateTime.Now.Month > recordMonth)
        {
            return true;
        }
        else if (DateTime.Now.Day > recordDay)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 记录时间
    /// </summary>
    public void RecordCommentTime()
    {
        // The fields are written unpadded in the same order IsCanComment splits them.
        commentTime = DateTime.Now.Year.ToString() + "," + DateTime.Now.Month.ToString() + "," + DateTime.Now.Day.ToString();
        PlayerPrefs.SetString("CommentTime", commentTime);
        PlayerPrefs.SetInt("TodayIsComment", 1);
    }

    //打开应用市场评论
    public void CommentToChannel()
    {
        // The rating time is recorded right after the store page is requested, which blocks the
        // prompt for the rest of the day.
        RateApp.RateGame();
        RecordCommentTime();
    }
}
