/*
 * Creates and shows an AdMob smart banner when the scene starts. After RequestInterstitialAd, the
 * interstitial is shown as soon as the plugin's static InterstitialLoaded event fires.
 */
using UnityEngine;

public class Ads : MonoBehaviour
{
    private const string AD_BANNER = "YOUR_ADMOB_BANNER_UNIT_ID";
    private const string AD_INTERSTITIAL = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    public AdMobPlugin adMob;  

    public bool IsFreeVersion = true;
    
    void Awake()
    {
        adMob = GetComponent<AdMobPlugin>(); 
    }

    void Start()
    {
        adMob.CreateBanner(AD_BANNER, AdMobPlugin.AdSize.SmartBanner, true, AD_INTERSTITIAL, false);
        adMob.RequestAd();
        adMob.ShowBanner();
    }

    void Update()
    {

    }

    public void RequestInterstitialAd()
    {
        adMob.RequestInterstitial();
    }

    void OnEnable()
    {
        // The handler is attached in OnEnable and detached in OnDisable, so a disabled or
        // destroyed object drops off the static event.
        AdMobPlugin.InterstitialLoaded += HandleInterstitialAd;
    }

    void OnDisable()
    {
        AdMobPlugin.InterstitialLoaded -= HandleInterstitialAd;
    }

    public void HandleInterstitialAd()
    {
        adMob.ShowInterstitial();
    }
}
