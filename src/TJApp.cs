/*
 * Thin static access to the TJ.APP channel name and quit call. ShowToast goes through a Java
 * helper on Android and falls back to a console log on every other platform.
 */
using UnityEngine;

public static class TJApp
{
    public static string channel
    {
        get
        {
            return TJ.APP.Api.channel;
        }
    }

    public static void Quit()
    {
        TJ.APP.Api.Quit();
    }

    public static void ShowToast(string msg)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                // The using block disposes of the JNI class reference after the static call.
                using (var clazz = new AndroidJavaClass("tj.tools.unity.AppHelper"))
                {
                    clazz.CallStatic("ShowToast", msg);
                }
                break;
            default:
                Debug.Log("ShowToast = " + msg);
                break;
        }
    }
}
