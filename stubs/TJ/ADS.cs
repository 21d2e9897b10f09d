// Stand-in for the TJ SDK's ads service (TJ.ADS): no ads are fetched; a reward ad counts as watched at once.
using UnityEngine;

namespace TJ.ADS
{
    [System.Flags]
    public enum Place
    {
        LEFT = 1,
        RIGHT = 2,
        CENTER = 4,
        TOP = 8,
        BOTTOM = 16,
    }

    public class Param
    {
        public CallbackInfo cbi;
        public Place place;
        public bool extraAd;
    }

    public static class Api
    {
        public static void ShowBanner(Param param)
        {
            Debug.Log("ADS.ShowBanner: banner at " + param.place);
        }

        public static void RemoveBanner(Param param)
        {
            Debug.Log("ADS.RemoveBanner: banner removed");
        }

        public static bool NormalReady(Param param)
        {
            return true;
        }

        public static void ShowNormal(Param param)
        {
            Debug.Log("ADS.ShowNormal: interstitial ad");
        }

        public static bool RewardReady(Param param)
        {
            return true;
        }

        public static void ShowReward(Param param)
        {
            Debug.Log("ADS.ShowReward: reward ad watched");
            if (param.cbi != null)
            {
                param.cbi.Run(EventType.Reward);
                param.cbi.Run(EventType.Close);
            }
        }
    }
}
