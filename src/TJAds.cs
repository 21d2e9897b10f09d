/*
 * Static wrapper over the TJ.ADS API. The banner, normal and reward calls each have a no-argument
 * overload that builds a default Param and passes it to the Param overload. The Param overload
 * logs a warning, or just forwards for the ready checks. Param narrows the callback container to
 * this project's CallbackInfo and takes placement from a local Place enum whose values equal
 * TJ.ADS.Place. The tags property reads ad types from Java on Android and is empty on other
 * platforms. freeAd keeps a flag in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public static class TJAds
{
    public class Param : TJ.ADS.Param
    {
        new public CallbackInfo cbi
        {
            get
            {
                // Puts a fresh CallbackInfo in place whenever the base holds null or a different
                // type. The caller then always gets the key-translating registry, though callbacks
                // held by the replaced object are no longer reachable through cbi.
                if (!(base.cbi is CallbackInfo))
                    base.cbi = new CallbackInfo();
                return base.cbi as CallbackInfo;
            }
        }
        /// <summary>
        /// Write-only: the value is cast straight to TJ.ADS.Place, so a combined value such as
        /// CENTER | BOTTOM passes through as is.
        /// </summary>
        public Place place
        {
            set
            {
                base.place = (TJ.ADS.Place)value;
            }
        }
    }

    /// <summary>
    /// 插屏（大招）广告显示位置
    /// </summary>
    /// <remarks>
    /// CENTER、TOP、BOTTOM、LEFT、RIGHT 的说明如下：
    /// CENTER | TOP，靠上居中显示
    /// CENTER | BOTTOM，靠下居中显示
    /// CENTER | LEFT 或 LEFT，靠左居中显示
    /// CENTER | RIGHT 或 RIGHT，靠右居中显示
    /// </remarks>
    public enum Place
    {
        LEFT = TJ.ADS.Place.LEFT,
        RIGHT = TJ.ADS.Place.RIGHT,
        CENTER = TJ.ADS.Place.CENTER,
        TOP = TJ.ADS.Place.TOP,
        BOTTOM = TJ.ADS.Place.BOTTOM,
    }

    /// <summary>
    /// 要求下发广告类型
    /// </summary>
    /// <remarks>
    /// 说明如下：
    /// none: 无
    /// channel: 渠道
    /// gdt: 广点通
    /// ttad：头条
    /// </remarks>
    public enum Tag
    {
        none,
        channel,
        gdt,
        ttad,
    }

    public static List<Tag> tags
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    using (var clazz = new AndroidJavaClass("tj.ADS.ExApi"))
                    {
                        string json = clazz.CallStatic<string>("ADTags");
                        Debug.Log("ADTags = " + json);
                        // The JSON must be an array of tag names or numbers. An unknown name makes
                        // the deserializer throw.
                        return JsonConvert.DeserializeObject<List<Tag>>(json);
                    }
                default:
                    return new List<Tag>();
            }
        }
    }

    public static bool freeAd
    {
        get
        {
            // Returns true when the key was never written. The setter stores True or False, which
            // parse back; a stored string that is not a boolean would make bool.Parse throw.
            return bool.Parse(PlayerPrefs.GetString("TJAds.freeAd", bool.TrueString));
        }
        set
        {
            PlayerPrefs.SetString("TJAds.freeAd", value.ToString());
        }
    }

    public static void ShowBanner()
    {
        // The default banner uses CENTER | BOTTOM, which the Place remarks describe as centered at
        // the bottom.
        ShowBanner(new Param
		{
            place = Place.CENTER | Place.BOTTOM
        });
    }

    public static void ShowBanner(Param param)
    {
        Debug.LogWarning("TJAds.ShowBanner");
        TJ.ADS.Api.ShowBanner(param);
    }

    public static void RemoveBanner()
    {
        RemoveBanner(new Param());
    }

    public static void RemoveBanner(Param param)
    {
        Debug.LogWarning("TJAds.RemoveBanner");
        TJ.ADS.Api.RemoveBanner(param);
    }

    public static bool NormalReady()
    {
        return NormalReady(new Param());
    }

    public static bool NormalReady(Param param)
    {
        return TJ.ADS.Api.NormalReady(param);
    }

    public static void ShowNormal()
    {
        ShowNormal(new Param());
    }

    public static void ShowNormal(Param param)
    {
        Debug.LogWarning("TJAds.ShowNormal");
        TJ.ADS.Api.ShowNormal(param);
    }

    public static bool RewardReady()
    {
        return RewardReady(new Param());
    }

    public static bool RewardReady(Param param)
    {
        return TJ.ADS.Api.RewardReady(param);
    }

    public static void ShowReward()
    {
        ShowReward(new Param());
    }

    public static void ShowReward(Param param)
    {
        Debug.LogWarning("TJAds.ShowReward");
        TJ.ADS.Api.ShowReward(param);
    }
}
