// Stand-in for RateApp, the app store's rating page: prints the request.
using UnityEngine;

public static class RateApp
{
    public static void RateGame()
    {
        Debug.Log("RateApp.RateGame: rating page requested");
    }
}
