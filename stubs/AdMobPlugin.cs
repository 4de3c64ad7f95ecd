// Stand-in for the AdMob ad plug-in: it shows no ads, it prints what it would show.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
    public enum AdSize { SmartBanner }

    // Raised when an interstitial has arrived: here at once, on RequestInterstitial.
    public static event System.Action InterstitialLoaded;

    public void CreateBanner(string bannerId, AdSize size, bool top, string interstitialId, bool test) =>
        Console.Out.WriteLine("AdMob: create banner " + bannerId + " (" + size + ", " + (top ? "top" : "bottom") + "), interstitial " + interstitialId + (test ? ", test ads" : ""));
    public void RequestAd() => Console.Out.WriteLine("AdMob: request banner ad");
    public void ShowBanner() => Console.Out.WriteLine("AdMob: show banner");
    public void RequestInterstitial()
    {
        Console.Out.WriteLine("AdMob: request interstitial");
        InterstitialLoaded?.Invoke();
    }
    public void ShowInterstitial() => Console.Out.WriteLine("AdMob: show interstitial");
}
