// Stand-in for the TJ SDK's app service (TJ.APP): channel from GAME_CHANNEL (default "default"), quit, policy pages.
using System;
using UnityEngine;

namespace TJ.APP
{
    public static class Api
    {
        public static string channel
        {
            get
            {
                string value = Environment.GetEnvironmentVariable("GAME_CHANNEL");
                return string.IsNullOrEmpty(value) ? "default" : value;
            }
        }

        public static void Quit()
        {
            Application.Quit();
        }

        public static void PrivacyPolicy()
        {
            Debug.Log("APP.PrivacyPolicy: privacy policy page requested");
        }

        public static void UserAgreement()
        {
            Debug.Log("APP.UserAgreement: user agreement page requested");
        }
    }
}
