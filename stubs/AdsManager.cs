// Stand-in for the game's ad service: no ad is shown, each call only prints which ad the game asked for.
using System;

public static class AdsManager
{
    public static void ShowBanner()
    {
        Console.WriteLine("AdsManager.ShowBanner");
    }

    public static void HideBanner()
    {
        Console.WriteLine("AdsManager.HideBanner");
    }

    public static void ShowStaticInterstitial()
    {
        Console.WriteLine("AdsManager.ShowStaticInterstitial");
    }

    public static void ShowUnityInterstitial()
    {
        Console.WriteLine("AdsManager.ShowUnityInterstitial");
    }

    public static void ShowAdmobInterstitial()
    {
        Console.WriteLine("AdsManager.ShowAdmobInterstitial");
    }
}
