/*
 * Runs the main menu: it shows either the menu panel or a quit confirmation, toggles the sound and
 * music preferences, and opens external pages, all chosen by button name in FncButtonPress.
 * Interstitial requests go through the Ads component and only happen in the free version.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gc_MainMenu : MonoBehaviour
{
    //For Adds Manager
    private Ads _ads;

    public GameObject   Panel_MainMenu;
    public GameObject   Panel_Quit;

    public GameObject   BtnSoundOn;
    public GameObject   BtnSoundOff;
    public GameObject   BtnMusicOn;
    public GameObject   BtnMusicOff;

    GameObject GameController;

    static Dictionary<string,int> av;

    //This function will call when Back button is pressed and interstitial add will call later with the press fuction
    public void ShowInterstitialAds()
    {
        if (_ads.IsFreeVersion)
        {
            _ads.RequestInterstitialAd();
        }
        
    }

    void Awake()
    {
        // The objects tagged "AdsGameObject" and "GameController" must exist in the scene for
        // these lookups to succeed.
        _ads            = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>();

        GameController  = GameObject.FindGameObjectWithTag("GameController");
        
        // Both preferences are set back to 1 each time the menu loads, so a mute chosen earlier is
        // not kept into this scene.
        PlayerPrefs.SetInt("Music",1);
        PlayerPrefs.SetInt("Sound",1);

        Panel_MainMenu.SetActive(true);
        Panel_Quit.SetActive(false);
    }
    void Start()
    {
         //For Analytics
        if (GoogleAnalytics.instance != null)
        {
            GoogleAnalytics.instance.LogScreen("Main Menu");
        }
    }

    void Update()
    {
        // The back key asks before quitting: it swaps to the quit panel, and "Yes" or "No" then
        // decides.
        if(Input.GetKeyDown(KeyCode.Escape) == true)
        {
        ShowInterstitialAds();
        Panel_MainMenu.SetActive(false);
        Panel_Quit.SetActive(true);
        }
    }
    
    public void FncButtonPress(string buttonName)
    {  
        
        // Each button is named for the state it shows: "SoundOn" is visible while sound is on, so
        // pressing it writes 0 and shows the "SoundOff" button instead.
        switch(buttonName)
        {
            case "StartGame" :
            Application.LoadLevel("S2_SelectLevel");
            break;

            case "SoundOn" :
            PlayerPrefs.SetInt("Sound",0);
            ShowInterstitialAds();
            BtnSoundOn.SetActive(false);
            BtnSoundOff.SetActive(true);
            break;

            case "SoundOff" :
            PlayerPrefs.SetInt("Sound",1);
            BtnSoundOn.SetActive(true);
            BtnSoundOff.SetActive(false);
            break;


            case "MusicOn" :
            PlayerPrefs.SetInt("Music",0);
            ShowInterstitialAds();
            BtnMusicOn.SetActive(false);
            BtnMusicOff.SetActive(true);
            // Music is stopped by disabling the AudioSource on the object tagged "GameController",
            // so that object needs one.
            GameController.GetComponent<AudioSource>().enabled = false;
            break;

            case "MusicOff" :
            PlayerPrefs.SetInt("Music",1);
            BtnMusicOn.SetActive(true);
            BtnMusicOff.SetActive(false);
            GameController.GetComponent<AudioSource>().enabled = true;
            break;

            // These branches open external store pages and request no ad.
            case "MoreGames" :
            Application.OpenURL("https://play.google.com/store/apps/developer?id=QUADERIO+-+Top+Action+Games");
            break;

            case "Yes" :
            // Application.Quit has no effect in the editor.
            Application.Quit();
            break;

            case "No" :            
            ShowInterstitialAds();
            Panel_MainMenu.SetActive(true);
            Panel_Quit.SetActive(false);
            break;

            case "RateUs" :
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.quaderio.lone.heavy.gunner.war.survival.kill");
            break;

            case "Game1" :
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.quaderio.extreme.highway.rider.traffic.motobikers");
            break;

            case "Game2" :
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.quaderio.spider.city.strike.secret.defender");
            break;

            case "Game3" :
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.quaderio.real.expert.shooting.fun.adventure3d");
            break;



        }
    }
}
