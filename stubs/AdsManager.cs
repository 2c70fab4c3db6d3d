// Stand-in for the ad service: it shows no ads and writes each request it gets.
using System;

public class AdsManager
{
    static readonly AdsManager shared = new AdsManager();

    public static AdsManager SharedObject()
    {
        return shared;
    }

    public void ShowBanner()
    {
        Console.WriteLine("AdsManager.ShowBanner");
    }

    public void HideBanner()
    {
        Console.WriteLine("AdsManager.HideBanner");
    }

    public void ShowAdmobInterstitial()
    {
        Console.WriteLine("AdsManager.ShowAdmobInterstitial");
    }
}
