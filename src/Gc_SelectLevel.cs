/*
 * Runs the level-select screen. Awake finds the ads component and the game controller, switches
 * the controller's AudioSource on or off from the "Music" pref, and empties the loading bar. Start
 * greys out and disables the buttons for levels 2 to 4 unless their stored state equals the
 * unlocked value. UI buttons pass a name string to FncButtonPress. Choosing a level shows only
 * that level's description panel, and "StartGame" loads the scene of whichever panel is shown,
 * using LevelLoading to fill the bar as the asynchronous load progresses. Leaving or starting a
 * level first asks for an interstitial ad.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


public class Gc_SelectLevel : MonoBehaviour
{

    /// <summary>
    /// Found in Awake on the object tagged "AdsGameObject". ShowInterstitialAds needs it to be set
    /// before it is called.
    /// </summary>
    private Ads _ads;
// These are the buttons for the levels
    public Button Button_Level1;
    public Button Button_Level2;
    public Button Button_Level3;
    public Button Button_Level4;
// these are the level descriptions
    public GameObject Panel_Level1_Description;
    public GameObject Panel_Level2_Description;
    public GameObject Panel_Level3_Description;
    public GameObject Panel_Level4_Description;
// Loading related
    private Image LoadingBar;
    /// <summary>
    /// The object whose AudioSource is switched by the Music pref.
    /// </summary>
    private GameObject GameController;
    /// <summary>
    /// Handle of the running scene load. LevelLoading polls it every frame.
    /// </summary>
    private AsyncOperation async;
    private float Loading2PosX;
    private float Loading2PosY;
    private bool IsLoading;

    /// <summary>
    /// Asks for an interstitial only when the ads component reports the free version. Otherwise the
    /// call does nothing.
    /// </summary>
    public void ShowInterstitialAds()
    {
        if (_ads.IsFreeVersion)
        {
            _ads.RequestInterstitialAd();
        }
    }

    private void Awake()
    {
        _ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>();

        GameController = GameObject.FindGameObjectWithTag(Tags.gameController);
        // Set Sound To Active Or Non-Active Depending on The PlayerPref
        // --------------------------------------------------------------
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            GameController.GetComponent<AudioSource>().enabled = true;
        }
        else if (PlayerPrefs.GetInt("Music") == 0)
        {
            // GetInt returns 0 for a missing key, so music stays off until the pref is set to 1.
            // Any value other than 0 or 1 leaves the source as the scene set it.
            GameController.GetComponent<AudioSource>().enabled = false;
        }
        //-----------------------------------------------------------------

        LoadingBar = GameObject.Find("Image_LoadBar").GetComponent<Image>();
        // Starting at 0 makes the bar show only the progress of the load.
        LoadingBar.fillAmount = 0;
    }

    // Use this for initialization
    void Start()
    {
        // Logs the screen only when an analytics instance exists, so scenes without one do not
        // fail here.
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Select Level");
        }

        // Scene2
        if (PlayerPrefs.GetString(Names.scene2State) == Names.sceneUnlocked)
        {
            // Level 2 is unlocked: its clicks are enabled and both the button and its child
            // "Image" get a full white tint. Level 1 is never locked by this code.
            Button_Level2.GetComponent<Button>().enabled = true;
            Button_Level2.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            Button_Level2.gameObject.transform.FindChild("Image").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            // Level 2 is locked: disabling the Button component blocks clicks, and a dark
            // (50,50,50) opaque tint marks the button as unavailable.
            Button_Level2.GetComponent<Button>().enabled = false;
            Button_Level2.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
            Button_Level2.gameObject.transform.FindChild("Image").GetComponent<Image>().color = new Color32(50, 50, 50, 255);
        }
        // Scene3
        if (PlayerPrefs.GetString(Names.scene3State) == Names.sceneUnlocked)
        {
            Button_Level3.GetComponent<Button>().enabled = true;
            Button_Level3.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            Button_Level3.gameObject.transform.FindChild("Image").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            Button_Level3.GetComponent<Button>().enabled = false;
            Button_Level3.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
            Button_Level3.gameObject.transform.FindChild("Image").GetComponent<Image>().color = new Color32(50, 50, 50, 255);
        }
        // Scene4
        if (PlayerPrefs.GetString(Names.scene4State) == Names.sceneUnlocked)
        {
            Button_Level4.GetComponent<Button>().enabled = true;
            Button_Level4.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            Button_Level4.gameObject.transform.FindChild("Image").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            Button_Level4.GetComponent<Button>().enabled = false;
            Button_Level4.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
            Button_Level4.gameObject.transform.FindChild("Image").GetComponent<Image>().color = new Color32(50, 50, 50, 255);
        }
    }
    void Update()
    {
        // Escape requests an ad and then returns to the main menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowInterstitialAds();
            Application.LoadLevel(Scenes.mainMenu);
        }
    }
    /// <summary>
    /// Names not matched by any case are ignored.
    /// </summary>
    public void FncButtonPress(string buttonName)
    {
        switch (buttonName)
        {
            // Scene 1
            case "Scene1":
                // Each level case shows its own panel and hides the other three, so at most one
                // panel is active when "StartGame" checks them.
                Panel_Level1_Description.SetActive(true);
                Panel_Level2_Description.SetActive(false);
                Panel_Level3_Description.SetActive(false);
                Panel_Level4_Description.SetActive(false);
                break;
            // Scene 2
            case "Scene2":
                Panel_Level1_Description.SetActive(false);
                Panel_Level2_Description.SetActive(true);
                Panel_Level3_Description.SetActive(false);
                Panel_Level4_Description.SetActive(false);
                break;
            // Scene 3
            case "Scene3":
                Panel_Level1_Description.SetActive(false);
                Panel_Level2_Description.SetActive(false);
                Panel_Level3_Description.SetActive(true);
                Panel_Level4_Description.SetActive(false);
                break;
            // Scene 4
            case "Scene4":
                Panel_Level1_Description.SetActive(false);
                Panel_Level2_Description.SetActive(false);
                Panel_Level3_Description.SetActive(false);
                Panel_Level4_Description.SetActive(true);
                break;
            // Start This Scene
            case "StartGame":
                ShowInterstitialAds();
                // GameObject.Find returns only active objects, so this finds the panel from the
                // last selection. Panels are tried in order 1 to 4. If none is shown, no load
                // starts, even though the ad was already requested.
                if (GameObject.Find("Panel_Level1_Description"))
                {
                    StartCoroutine(LevelLoading(Scenes.scene1));
                }
                else if (GameObject.Find("Panel_Level2_Description"))
                {
                    StartCoroutine(LevelLoading(Scenes.scene2));
                }
                else if (GameObject.Find("Panel_Level3_Description"))
                {
                    StartCoroutine(LevelLoading(Scenes.scene3));
                }
                else if (GameObject.Find("Panel_Level4_Description"))
                {
                    StartCoroutine(LevelLoading(Scenes.scene4));
                }
                break;
            //Other Functions
            case "Upgrade":
                // These loads run synchronously and do not use the loading bar.
                Application.LoadLevel(Scenes.accessories);
                break;
            case "MainMenu":
                Application.LoadLevel(Scenes.mainMenu);
                break;
        }

    }
    /// <summary>
    /// Starts the asynchronous load and, once per frame, copies its progress (0 to 1) into the bar
    /// fill until the operation reports done.
    /// </summary>
    public IEnumerator LevelLoading(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            Debug.Log(async.progress);
            // Waits one frame between progress reads.
            yield return null;
        }
    }
}
