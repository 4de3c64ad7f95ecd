/*
 * Runs the accessories shop, where coins saved in PlayerPrefs buy aid kits, armor strength and air
 * strikes. Awake caches the coin count and finds the text labels, Start shows the saved totals,
 * and FncAccessoriesButtons deducts a price, saves the new counts and refreshes the labels.
 * FncUiButtons leaves the screen and requests an interstitial ad first in the free version; Escape
 * goes back without an ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gc_Accessories : MonoBehaviour {
    
    private Ads _ads;
    //DECLARATIONS
    //Awake
    private GameObject Panel_Health;
    private GameObject Panel_Armor;
    private GameObject Panel_AirStrike;

    private GameObject GoText_Coins;
    private GameObject GoText_Med;
    private GameObject GoText_Armor;
    private GameObject GoText_AirStrike;

    /// <summary>
    /// Cached copy of the saved coin count. Purchases spend from it and write it back, so it has to
    /// stay in step with PlayerPrefs.
    /// </summary>
    private int NumberOfCoins;

    void Awake()
    {
        _ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>();
        // A missing key reads as 0, so a first run shows no coins.
        NumberOfCoins = PlayerPrefs.GetInt("NumberOfCoins");
        GoText_Coins = GameObject.Find("Text_Coins");
        GoText_Med = GameObject.Find("Text_Med");
        GoText_Armor = GameObject.Find("Text_Armor");
        GoText_AirStrike = GameObject.Find("Text_AirStrike");
    }
        
        // Use this for initialization
    void Start () {
        GoText_Coins.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfCoins").ToString();
        GoText_Med.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfAids").ToString();
        GoText_Armor.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfArmorStrength").ToString();
        Debug.Log("Number of Aid Kits: " + PlayerPrefs.GetInt("NumberOfAids"));
        // The screen view is logged as Main Menu only when a GoogleAnalytics instance exists.
        if (GoogleAnalytics.instance)
            GoogleAnalytics.instance.LogScreen("Main Menu");
    }
    
	
	// Update is called once per frame
	void Update () {

        // GetKey is true on every frame the key is held, so the load is requested repeatedly until
        // the scene changes.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("S2_SelectLevel");
        }
	}

    public void ShowInterstitialAds()
    {
        if(_ads.IsFreeVersion)
            _ads.RequestInterstitialAd();
    }

    public void FncAccessoriesButtons(string buttonName)
    {
        switch (buttonName)
        {
            case "Panel_Health":
                break;
            case "Panel_Armor":
                break;
            case "Panel_AirStrike":
                break;
            case "Aid":
                // An aid kit costs 75 coins and adds one kit; for example, 180 coins leaves 105,
                // and the kit count goes up by one.
                if (NumberOfCoins >= 75)
                {
                    NumberOfCoins -= 75;
                    PlayerPrefs.SetInt("NumberOfCoins", NumberOfCoins);
                    PlayerPrefs.SetInt("NumberOfAids", PlayerPrefs.GetInt("NumberOfAids") + 1);
                    Debug.Log("Number of Aid Kits: " + PlayerPrefs.GetInt("NumberOfAids"));
                    GoText_Med.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfAids").ToString();
                    GoText_Coins.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfCoins").ToString();
                }
                break;
            case "Armor":
                if (NumberOfCoins >= 100)
                {
                    NumberOfCoins -= 100;
                    PlayerPrefs.SetInt("NumberOfCoins", NumberOfCoins);
                    // Armor costs 100 coins and adds 100 strength, so for example 80 strength
                    // becomes 180.
                    PlayerPrefs.SetInt("NumberOfArmorStrength", PlayerPrefs.GetInt("NumberOfArmorStrength") + 100);
                    GoText_Armor.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfArmorStrength").ToString();
                    GoText_Coins.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfCoins").ToString();
                }
                break;
            case "AirStrike":
                // An air strike costs 150 coins. With fewer coins nothing changes and no message
                // is shown.
                if (NumberOfCoins >= 150)
                {
                    NumberOfCoins -= 150;
                    PlayerPrefs.SetInt("NumberOfCoins", NumberOfCoins);
                    PlayerPrefs.SetInt("NumberOfAirStrikes", PlayerPrefs.GetInt("NumberOfAirStrikes") + 1);
                    GoText_AirStrike.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfAirStrikes").ToString();
                    GoText_Coins.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfCoins").ToString();
                }
                break;
        }
    }

    public void FncUiButtons(string buttonName)
    {
        switch (buttonName)
        {
            case "Back":
                ShowInterstitialAds();
                Application.LoadLevel("S2_SelectLevel");
                break;
            case "MainMenu":
                ShowInterstitialAds();
                Application.LoadLevel("S1_MainMenu");
                break;
        }
    }
}
