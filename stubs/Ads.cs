// Stand-ins for the ad services, which cannot run here: Unity Ads (UnityEngine.Advertisements)
// and the AdMob plug-in (AdmobAd). They show no ad; each call says on standard output what it
// would do.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Console.WriteLine("Unity ad shown");
        }
    }
}

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance()
    {
        return instance;
    }

    public void LoadInterstitialAd(bool value)
    {
        Console.WriteLine("AdMob interstitial loaded (" + value + ")");
    }

    public void ShowInterstitialAd()
    {
        Console.WriteLine("AdMob interstitial shown");
    }
}
