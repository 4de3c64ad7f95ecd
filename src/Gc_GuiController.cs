/*
 * Runs the in-game screen of a level: it shows one of the in-game, passed, failed and paused
 * panels and sets Time.timeScale to 0 whenever play stops. Each frame Update counts objects tagged
 * "Enemy". Once SpawningComplete is set and none remain, it fills the score texts from the
 * counters that FncEnemyKilled raises and adds the level's coins to the "NumberOfCoins" preference
 * a single time. Setting PlayerIsDead shows the failed panel instead. UI buttons go through
 * FncButtonPress by name, and FncKillEnemies spends a stored air strike to kill tagged enemies
 * through a chain of delayed coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Gc_GuiController : MonoBehaviour
{
    //For Adds Manager
    private Ads _ads;

    //Weapon Controller script Reference
    WeaponController WeaponControllerScript;
    //GUI Controls

    public GameObject Panel_InGame;
    /// <summary>
    /// Each state change below sets all four panels explicitly, turning one on and the rest off, so
    /// no two panels stay visible together.
    /// </summary>
    public GameObject Panel_LevelPassed;
    public GameObject Panel_LevelFailed;
    public GameObject Panel_Paused;
    public GameObject Btn_ChangeWeapon;
    /// <summary>
    /// Ammo displays for weapon index 0 and index 1; the change-weapon button shows one and hides
    /// the other.
    /// </summary>
    public GameObject Ammo_MiniGun;
    public GameObject Ammo_Rocket;

    /// <summary>
    /// Written only when the level is won, in the form "count x rate = coins".
    /// </summary>
    public Text   Text_SoldiersKilled;
    public Text   Text_VehiclesDestroyed;
    public Text   Text_HeliDestroyed;
    public Text   Text_TotalCoins;

    //GUI References
    [HideInInspector]public GameObject GoText_Aid;                   
    /// <summary>
    /// Like GoText_Aid, these are looked up by object name in Awake rather than assigned in the
    /// Inspector; GoText_AirStrike is rewritten after each air strike.
    /// </summary>
    [HideInInspector]public GameObject GoText_Armor;                 
    [HideInInspector]public GameObject GoText_AirStrike;                
    // Game Data
    public bool SpawningComplete        = false;
    /// <summary>
    /// This class never sets SpawningComplete or PlayerIsDead; other scripts must set them to end
    /// the level, and Update reacts on the next frame.
    /// </summary>
    public bool PlayerIsDead            = false;
    public bool ShowAds = false;
    //This function will call when Back button is pressed and interstitial add will call later with the press fuction
    public void ShowInterstitialAds()
    {
        // An interstitial is requested only when the Ads component reports the free version;
        // otherwise the call does nothing.
        if(_ads.IsFreeVersion)
        {
        _ads.RequestInterstitialAd();
        }
        
    }
    //Level Controller Script Reference
    Gc_LevelController      Gc_LevelControllerScript;

    // Enemy Count Reference for Check
    int SoldiersKilled                  = 0;
    /// <summary>
    /// Together with SoldiersKilled, these are raised by FncEnemyKilled and reset in Awake; they
    /// feed both the result texts and the coin award.
    /// </summary>
    int VehiclesDestroyed               = 0;
    int HeliDestroyed                   = 0;
    /// <summary>
    /// Recounted from the "Enemy" tag every frame. A count of zero only wins the level once
    /// SpawningComplete is true, so the moment before the first spawn does not count as a win.
    /// </summary>
    int CurrentNumberOfEnemies          = 0;

    //Current Selected weapon Index
    private int CurrentWeaponIndex;
    
    //Increase Coins after level complete
    private bool                IncreaseCoins                   = true;
	
	// This property is use for Air Drop Strike
    GameObject[]                GoEnemies;                     // Round All Enemies
    /// <summary>
    /// These gate each kill during an air strike; the wait coroutines set them to true before their
    /// second pass.
    /// </summary>
    bool                        KillingPossibleSoldier          = true;
    bool                        KillingPossibleVehicle          = true;
	
	// This property will control  Player,  Aid kitds Etc
    GameObject                  GoPlayer;
    GameObject                  enemy;

    /// <summary>
    /// Gathers references and sets the starting panel state before Start runs. The objects tagged
    /// "AdsGameObject" and "Player" and a WeaponController under the player must exist in the scene
    /// for these lookups to succeed.
    /// </summary>
    void Awake()
    {
        //For Add
         _ads     = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>(); 
        
        // Time.timeScale is global and keeps its value across scene loads, so a restart from the
        // paused or failed screen would stay frozen without this reset.
        Time.timeScale = 1;

        GoPlayer                    = GameObject.FindGameObjectWithTag("Player"); 
        Gc_LevelControllerScript    = gameObject.GetComponent<Gc_LevelController>();
        WeaponControllerScript      = GoPlayer.GetComponentInChildren<WeaponController>(); 

        // The local index starts from the weapon the player already holds, so the first
        // change-weapon press flips away from it.
        CurrentWeaponIndex          = WeaponControllerScript.CurrentWeapon; 
        
        // Only the Scrapland and Army Base scenes offer the change-weapon button; every other
        // scene hides it.
        if(Application.loadedLevelName == "S5_Lvl1_Terrain")//Scrapland
        {
        Btn_ChangeWeapon.SetActive(true);
        }
        else if(Application.loadedLevelName == "S6_Lvl1_ArmyBase")//Army Base
        {
        Btn_ChangeWeapon.SetActive(true);
        }
        else
        {
        Btn_ChangeWeapon.SetActive(false);    
        }

        // GameObject.Find only returns active objects, so these labels must be active when Awake
        // runs.
        GoText_Aid                  = GameObject.Find("Text_Aid");
        GoText_Armor                = GameObject.Find("Text_Armor");
        GoText_AirStrike            = GameObject.Find("Text_AirStrike");

        Panel_InGame.SetActive(true);
        Panel_LevelPassed.SetActive(false);
        Panel_LevelFailed.SetActive(false);
        Panel_Paused.SetActive(false);

        // The counters start again at zero each time the scene loads.
        SoldiersKilled              = 0;
        VehiclesDestroyed           = 0;
        HeliDestroyed               = 0;
    }
    void Start()
    {
        ShowAds = true; 
        // Analytics is optional; the call is skipped when no instance exists.
        if (GoogleAnalytics.instance != null)
        {
            GoogleAnalytics.instance.LogScreen("Main Menu");
        }

        Debug.Log("Number of Aid Kits: " + PlayerPrefs.GetInt("NumberOfAids"));

        // The labels show counts saved in PlayerPrefs; GetInt returns 0 for a key that was never
        // set.
        GoText_Aid.GetComponent<Text>().text        = PlayerPrefs.GetInt("NumberOfAids").ToString();
        GoText_Armor.GetComponent<Text>().text      = PlayerPrefs.GetInt("NumberOfArmorStrength").ToString(); 
    } 
    
    void Update()
    {
        // Here the back key only requests an interstitial; it neither pauses nor leaves the level.
        if(Input.GetKeyDown(KeyCode.Escape) == true)
        { 
        ShowInterstitialAds();        
        } 
        // FindGameObjectsWithTag scans the scene every frame and finds only active objects, so an
        // enemy that is deactivated rather than destroyed no longer counts.
        CurrentNumberOfEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
        //Update for Game Level Win
        if((SpawningComplete == true) && (CurrentNumberOfEnemies == 0))
        {
         Panel_InGame.SetActive(false);
         Panel_LevelPassed.SetActive(true);
         Panel_LevelFailed.SetActive(false);
         Panel_Paused.SetActive(false);  
         // Hiding the player and setting timeScale to 0 stops play while the result panel is up.
         // Update itself keeps running, so this whole block repeats every frame after the win and
         // rewrites the same texts.
         GoPlayer.SetActive(false);
         Time.timeScale = 0;
        

        
         // Each kind of kill has a fixed coin rate: soldiers 2, vehicles 5, helis 10. The soldier
         // count gets no zero padding.
         Text_SoldiersKilled.text    = SoldiersKilled.ToString()+   " x 02 = "+ (SoldiersKilled*2);

            // Counts below 10 get a leading zero. For example, 3 vehicles shows "03 x 05 = 15",
            // while 12 shows "12 x 05 = 60".
            if(VehiclesDestroyed < 10)
            {
            Text_VehiclesDestroyed.text = "0"+VehiclesDestroyed+   " x 05 = "+(VehiclesDestroyed*5);
            }
            else
            {
            Text_VehiclesDestroyed.text = VehiclesDestroyed.ToString()+ " x 05 = "+(VehiclesDestroyed*5);
            }

            if(HeliDestroyed < 10)
            {
            Text_HeliDestroyed.text     = "0"+HeliDestroyed+   " x 10 = "+(HeliDestroyed*10);
            }
            else
            {
            Text_HeliDestroyed.text     = HeliDestroyed.ToString()+ " x 10 = "+(HeliDestroyed*10);    
            }

        //Kills === Coins Add

        int TotalEnemies        = SoldiersKilled + VehiclesDestroyed + HeliDestroyed;
        // Worked example: 4 soldiers, 1 vehicle and 2 helis give 4*2 + 1*5 + 2*10 = 33 coins. The
        // total text below recomputes the same sum.
        int LevelCoins          = (SoldiersKilled *2) + (VehiclesDestroyed *5) + (HeliDestroyed *10);

        Text_TotalCoins.text    = ((SoldiersKilled *2) + (VehiclesDestroyed *5) + (HeliDestroyed *10)).ToString();

        //Prints the coins of each enemy type in Debug Mode
        Debug.Log("Total Enemies Killed: " + (SoldiersKilled *2) + (VehiclesDestroyed *5) + (HeliDestroyed *10));

        int NumberOfCoins       = PlayerPrefs.GetInt("NumberOfCoins"); 

            // IncreaseCoins limits the award to once per scene load even though this block runs
            // every frame. It goes back to true only when a fresh component is created, for
            // example on restart. With 100 saved coins and 33 earned, the key becomes 133 on the
            // first winning frame and stays there.
            if(IncreaseCoins == true)
            {
            IncreaseCoins       = false;
            PlayerPrefs.SetInt("NumberOfCoins", NumberOfCoins + LevelCoins);
            }
        }

         //Update for Game Level Lost
        if(PlayerIsDead == true)
        { 
        // Loss is checked after the win block, so if both hold in one frame the failed panel is
        // the one left visible; the coins are still awarded in that case.
        Panel_InGame.SetActive(false);
        Panel_LevelPassed.SetActive(false);
        Panel_LevelFailed.SetActive(true);
        Panel_Paused.SetActive(false);
        GoPlayer.SetActive(false);
        Time.timeScale = 0;

        }

        // Index 1 is the rocket launcher, so its ammo text is refreshed every frame while that
        // weapon is selected and the player is shown.
        if (CurrentWeaponIndex == 1 && GoPlayer.activeSelf)
        {
            // GetComponentInChildren skips inactive children, so the WeaponLauncher found here is
            // the one on the active weapon.
            Ammo_Rocket.GetComponentInChildren<Text>().text = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<WeaponLauncher>().Ammo.ToString();
        }
    }
    /// <summary>
    /// Dispatches a UI button by its name string; a name that matches no branch does nothing.
    /// </summary>
    public void FncButtonPress(string buttonName)
    {  
        if(buttonName == "Button_Pause")
        {
        // Pause hides the player and freezes time; Button_Resume reverses exactly these steps.
        ShowInterstitialAds();    
        Panel_InGame.SetActive(false);
        Panel_LevelPassed.SetActive(false);
        Panel_LevelFailed.SetActive(false);
        Panel_Paused.SetActive(true);
        GoPlayer.SetActive(false);
        Time.timeScale = 0;
        }

       // Toggles between weapon slots 0 and 1, and any index other than 0 goes to 0. The matching
       // weapon object and ammo display are shown and the others hidden before LaunchWeapon
       // receives the new index.
       if (buttonName == "Button_ChangeWeapon")
        {
            if (CurrentWeaponIndex == 0)
            {
                CurrentWeaponIndex = 1;
                WeaponControllerScript.WeaponLists[0].SetActive(false);
                WeaponControllerScript.WeaponLists[1].SetActive(true);
                Ammo_MiniGun.SetActive(false);
                Ammo_Rocket.SetActive(true);
            }
            else
            {
                CurrentWeaponIndex = 0;
                WeaponControllerScript.WeaponLists[0].SetActive(true);
                WeaponControllerScript.WeaponLists[1].SetActive(false);
                Ammo_MiniGun.SetActive(true);
                Ammo_Rocket.SetActive(false);
            }
            WeaponControllerScript.LaunchWeapon(CurrentWeaponIndex);
        }
       
       
       
        if(buttonName == "Button_MainMenu")
        {
        ShowInterstitialAds();    
        Application.LoadLevel("S1_MainMenu");    
        }
         else if(buttonName == "Button_Resume")
        { 
        Panel_InGame.SetActive(true);
        Panel_LevelPassed.SetActive(false);
        Panel_LevelFailed.SetActive(false);
        Panel_Paused.SetActive(false);
        GoPlayer.SetActive(true);
        Time.timeScale = 1;
        }
        else if(buttonName == "Button_Restart")
        {
        ShowInterstitialAds();
        // Reloads the current scene by index; the new instance's Awake resets timeScale to 1 and
        // all counters.
        Application.LoadLevel(Application.loadedLevel);  
        }
        else if(buttonName == "Button_NextLevel")
        { 
        

        ShowInterstitialAds();

            // Each scene is replayed until LevelId reaches its threshold, and then the next scene
            // is loaded. For example, in the city LevelId 1 reloads the city and LevelId 2 moves
            // to the destroyed city.
            if(Application.loadedLevelName == "S3_Lvl1_City")//Now Dead City
            {
            if(Gc_LevelController.LevelId < 2)
                {
                Application.LoadLevel("S3_Lvl1_City");   
                }
            if(Gc_LevelController.LevelId >= 2)
                {
                  Application.LoadLevel("S4_Lvl1_CityDestroyed");   
                }
            }

            if(Application.loadedLevelName == "S4_Lvl1_CityDestroyed")//Now Dead City w/t Grass
            {
            if(Gc_LevelController.LevelId < 5)
                {
                Application.LoadLevel("S4_Lvl1_CityDestroyed");   
                }
            if(Gc_LevelController.LevelId >= 5)
                {
                  Application.LoadLevel("S5_Lvl1_Terrain");   
                }
            }

            if(Application.loadedLevelName == "S5_Lvl1_Terrain")//Scrapland 
            {
            if(Gc_LevelController.LevelId < 7)
                {
                Application.LoadLevel("S5_Lvl1_Terrain");   
                }
            if(Gc_LevelController.LevelId >= 7)
                {
                  Application.LoadLevel("S6_Lvl1_ArmyBase");   
                }
            }

            if(Application.loadedLevelName == "S6_Lvl1_ArmyBase")//Army Base
            {
            if(Gc_LevelController.LevelId < 11)
                {
                Application.LoadLevel("S6_Lvl1_ArmyBase");   
                }
            if(Gc_LevelController.LevelId >= 7)
                {
                  Application.LoadLevel("S6_Lvl1_ArmyBase");   
                }
            }

            // LevelId is static, so this value survives the scene load and is read by
            // Gc_LevelController.Awake in the next scene; finishing level 2 in the city leaves it
            // at 3.
            Gc_LevelController.LevelId ++;
        }
    }

    /// <summary>
    /// Expects "Soldiers", "Vehicles" or "Heli"; any other string, including a different letter
    /// case, is ignored.
    /// </summary>
    public void FncEnemyKilled(string enemyType)
    {
	// This property is function to use when enemies killed( soldiers,vehicles) for Total Calculation. 
        switch (enemyType)
        {
            case "Soldiers":
                SoldiersKilled++;
                break;
            case "Vehicles":
                VehiclesDestroyed++;
                break;
            case "Heli":
                HeliDestroyed++;
                break;
            default:
                break;
        }
    }

  //For Air Drop Button Press
  
    public void FncKillEnemies()
   {
	//First check the number of Air Strike Counter to play sound and kill enemies if number is 0; Stop udating data
        if(PlayerPrefs.GetInt("NumberOfAirStrikes") > 0)
        {
            // The strike is spent before any enemy is hit, so 3 stored becomes 2, and the label
            // reads the new value back from PlayerPrefs.
            int NumberOfAirStrikes = PlayerPrefs.GetInt("NumberOfAirStrikes");
            PlayerPrefs.SetInt("NumberOfAirStrikes", NumberOfAirStrikes-1);

            GoText_AirStrike.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfAirStrikes").ToString();

         // Enemies are matched by the exact name Unity gives instantiated copies, ending in
         // "(Clone)", so a renamed prefab is no longer hit.
         GoEnemies      = GameObject.FindGameObjectsWithTag("Enemy");

         for(int i = 0; i <= GoEnemies.Length-1; i ++)      //For Each object
            {
            if(GoEnemies[i].name == "Marine_Troop_gun(Clone)" && KillingPossibleSoldier == true)
             {
             GoEnemies[i].GetComponent<EnemySoldierAnimation>().KillEnemy();
             GoEnemies[i].GetComponent<EnemySoldierMovement>().KillEnemy(); 

            // Each soldier hit starts another WaitForNextKillSoldier, which runs KillEnemy again
            // on every soldier in GoEnemies 0.1 s later; with three soldiers, three such passes
            // follow.
            StartCoroutine(WaitForNextKillSoldier());   
             }

            if(GoEnemies[i].name == "Marine_Troop_rifle(Clone)" && KillingPossibleSoldier == true)
             {
             GoEnemies[i].GetComponent<EnemySoldierAnimation>().KillEnemy();
             GoEnemies[i].GetComponent<EnemySoldierMovement>().KillEnemy(); 
             StartCoroutine(WaitForNextKillSoldier());   
             }
            }    
            // Vehicles and helis are struck once, 0.3 seconds after the soldiers.
            StartCoroutine(DestroyVehiclesNow());
        }
    }
    //Vheicle Destroyed Function
IEnumerator DestroyVehiclesNow()
{
// WaitForSeconds uses scaled time, so this delay does not finish while timeScale is 0.
yield return new WaitForSeconds(0.3f);
// The array is fetched again and stored in GoEnemies, where each WaitForNextKillVehicle started
// below reads it 0.3 s later.
GoEnemies      = GameObject.FindGameObjectsWithTag("Enemy");
for (int t = 0; t <= GoEnemies.Length-1; t++)
            {
            // Armored vehicles and helis are stopped through their own movement script, and then
            // the EnemyVehicleDestruction found under them runs.
            if(GoEnemies[t].name == "EnemyArmoredVehicle(Clone)" && KillingPossibleVehicle == true)
             {
              Debug.Log("Vehicle Should Destroy");
             GoEnemies[t].GetComponent<EnemyVehicleMovement>().KillEnemy();
             GoEnemies[t].GetComponentInChildren<EnemyVehicleDestruction>().FncDestroyVehicle();

             StartCoroutine(WaitForNextKillVehicle());
             }
            if(GoEnemies[t].name == "EnemyHeli_Legacy(Clone)" && KillingPossibleVehicle == true)
             {
             GoEnemies[t].GetComponent<EnemyHeliMovement>().KillEnemy();
             GoEnemies[t].GetComponentInChildren<EnemyVehicleDestruction>().FncDestroyVehicle();
             StartCoroutine(WaitForNextKillVehicle());
             }
            }
}    
    /// <summary>
    /// A second pass over the soldiers 0.1 s after a hit, using whatever GoEnemies holds at that
    /// moment.
    /// </summary>
    IEnumerator WaitForNextKillSoldier()
    {
	//This time  gap to kill all Soldiers.
        yield return new WaitForSeconds(0.1f);
        KillingPossibleSoldier = true;
        foreach (var enemy in GoEnemies)
            {
            if(enemy.name == "Marine_Troop_gun(Clone)" && KillingPossibleSoldier == true)
             {
             enemy.GetComponent<EnemySoldierAnimation>().KillEnemy();
             enemy.GetComponent<EnemySoldierMovement>().KillEnemy(); 
             }

            if(enemy.name == "Marine_Troop_rifle(Clone)" && KillingPossibleSoldier == true)
             {
             enemy.GetComponent<EnemySoldierAnimation>().KillEnemy();
             enemy.GetComponent<EnemySoldierMovement>().KillEnemy(); 
             }
            }
}

    /// <summary>
    /// Works like the soldier pass but for vehicles and helis, 0.3 s after each first hit, which is
    /// about 0.6 s after the strike.
    /// </summary>
    IEnumerator WaitForNextKillVehicle()
    {
	//This time  gap to kill all Vehicles.
        yield return new WaitForSeconds(0.3f);
        KillingPossibleVehicle = true;
        foreach (var enemy in GoEnemies)
            {
            if(enemy.name == "EnemyArmoredVehicle(Clone)" && KillingPossibleVehicle == true)
             {
              Debug.Log("Destroy Vehicle IEnumerator");
             enemy.GetComponent<EnemyVehicleMovement>().KillEnemy();
             enemy.GetComponentInChildren<EnemyVehicleDestruction>().FncDestroyVehicle();
             }

            if(enemy.name == "EnemyHeli_Legacy(Clone)" && KillingPossibleVehicle == true)
             {
             enemy.GetComponent<EnemyHeliMovement>().KillEnemy();
             enemy.GetComponentInChildren<EnemyVehicleDestruction>().FncDestroyVehicle();
             }
            }
}
        
}
