// Stand-ins for the AppLovin and in-house ad services: they log what they are asked.
using UnityEngine;

public static class AppLovin
{
    public static void PreloadInterstitial() { Debug.Log("AppLovin.PreloadInterstitial"); }
}

public static class ADController
{
    public static void ShowAd() { Debug.Log("ADController.ShowAd"); }
}
