/*
 * Maps the static LevelId onto level ranges for each scene and onto spawn settings. Awake adjusts
 * LevelId to fit the loaded scene and writes PlayerPrefs keys that mark later scenes unlocked.
 * Start then hands LevelId to the Spawner and sets its wave and unit totals through
 * FncCheckLevelId. Static fields keep their values across scene loads, which is how
 * Gc_GuiController's next-level button passes the level number here.
 */
using UnityEngine;

public class Gc_LevelController : MonoBehaviour
{
    /// <summary>
    /// Static, so these persist across scene loads; LevelId is raised by Gc_GuiController's
    /// next-level button.
    /// </summary>
    public static int WaveId        = 1;   // Current waveId
    public static int LevelId       = 1;   // Current levelId
    public static int Scene1StartLevel  = 1;
    public static int Scene2StartLevel  = 4;
    public static int Scene3StartLevel  = 7;

    GameObject          GameController;
    GameObject          Player;
    GameObject          Enemy;
    GameObject[]        Enemies;

    AudioSource[]       PlayerAudios;
    AudioSource[]       EnemyAudios;
    
    Spawner             SpawnerScript;

    public int          TotalSoldiersGun    = 9;
    public int          TotalSoldiersRifle  = 3;
    public int          TotalVehicles       = 2;
    public int          TotalHeli           = 2;

    // Use this for initialization
    void Awake()
    {
        Debug.Log("Level Number is: "+LevelId);
        // The spawner is found by object name, and Start writes to it, so this lookup must come
        // first.
        SpawnerScript   = GameObject.Find("Spawner").GetComponent<Spawner>();

        ////////////////////LEVEL///////////////////////////
        if(Application.loadedLevelName == "S3_Lvl1_City")   //NOW DEERELECT
        {
            // Reaching level 2 in the city writes 1 to Scene1LevelId and marks Scene2State as
            // unlocked.
            if(LevelId >= 2)//TO START SCENE 3
            {
                PlayerPrefs.SetInt("Scene1LevelId",1);
                PlayerPrefs.SetString("Scene2State","SceneUnlocked");
            }

            // Once that state is unlocked, a LevelId of 3 or more in the city wraps back to 1; for
            // example, 5 becomes 1.
            if(PlayerPrefs.GetString("Scene2State") == "SceneUnlocked" && LevelId >= 3)
            {
               LevelId= 1;
            }
        }
        ////////////////////LEVEL///////////////////////////
        if(Application.loadedLevelName == "S4_Lvl1_CityDestroyed")   //NOW DEERELECT W/T GRASS
        {
            // Entering this scene with a LevelId below 3 after the unlock lifts it to 3, so 1
            // becomes 3.
            if(PlayerPrefs.GetString("Scene2State") == "SceneUnlocked" && LevelId < 3)
            {
                LevelId      = 3;
            }

            // From level 6 on, this scene writes Scene2LevelId and unlocks Scene3State.
            if(LevelId >= 6)//TO START SCENE 4
            {
                PlayerPrefs.SetInt("Scene2LevelId",1);
                PlayerPrefs.SetString("Scene3State","SceneUnlocked");
            }
            
        }
                ////////////////////LEVEL///////////////////////////
        if(Application.loadedLevelName == "S5_Lvl1_Terrain")   //WASTELAND
        {
            // The same lift as in the previous scene, here to 6 once Scene3State is unlocked.
            if(PlayerPrefs.GetString("Scene3State") == "SceneUnlocked" && LevelId < 6)
            {
                LevelId      = 6;
            }

            // From level 8 on, this scene writes Scene3LevelId and unlocks Scene4State.
            if(LevelId >= 8)//TO START SCENE 5
            {
                PlayerPrefs.SetInt("Scene3LevelId",1);
                PlayerPrefs.SetString("Scene4State","SceneUnlocked");
            }
            
        }
        ////////////////////LEVEL///////////////////////////  
        if(Application.loadedLevelName == "S6_Lvl1_ArmyBase")
        {
            // Together, these two checks raise LevelId to at least 8 in this scene, the second one
            // whether or not Scene4State is set.
            if(PlayerPrefs.GetString("Scene4State") == "SceneUnlocked" && LevelId < 8)
            {
                LevelId  = 8;
            }

            if(LevelId < 8)
            {
             LevelId         = 8; 
            }
        }

        ////////////////////LEVEL///////////////////////////    
    }
    /// <summary>
    /// Start runs after every Awake, so LevelId already reflects the scene adjustments above when
    /// the spawner receives it.
    /// </summary>
    void Start()
    {
        SpawnerScript.LevelNumber   = LevelId;
        FncCheckLevelId();
    }
   // Use this for checking back key pressed 
    void Update()
    {
        // Here the back key goes straight to level select, without the ad request that
        // Gc_GuiController makes on the same key.
        if(Input.GetKey(KeyCode.Escape) == true)
        {
        Application.LoadLevel("S2_SelectLevel");
        }
    }

    /// <summary>
    /// Sets the spawner's totals for LevelId 1 through 10; any other value leaves the spawner's own
    /// settings unchanged. For example, level 10 gives totalWaves 3 and totalUnits 12.
    /// </summary>
    public void FncCheckLevelId()
    {
    //Total enemies allocated for all environments also here you can increase or decrease the number to assign total enemies and waves for levels.  
    switch(LevelId)
        {
            case 1 :
            Debug.Log("Level_1");
                SpawnerScript.totalWaves    = 1;
                SpawnerScript.totalUnits    = 3;
            break;
            
            case 2 :
             Debug.Log("Level_2");
            SpawnerScript.totalWaves        = 2;
            SpawnerScript.totalUnits        = (2 * 2);//2-->Vehicles
            break;

            case 3 :
            Debug.Log("Level_3");
                SpawnerScript.totalWaves    = 1;
                SpawnerScript.totalUnits    = 6;
            break;
            
            case 4 :
            Debug.Log("Level_4");
            SpawnerScript.totalWaves        = 2;
            SpawnerScript.totalUnits        = 7;
            break;

            case 5 :
             Debug.Log("Level_5");
            SpawnerScript.totalWaves        = 2;
            SpawnerScript.totalUnits        = 9;
            break;
  
            case 6 :
            Debug.Log("Level_6");
            SpawnerScript.totalWaves        = 1;
            SpawnerScript.totalUnits        = 7;
            break;

            case 7:
             Debug.Log("Level_7");
            SpawnerScript.totalWaves        = 2;
            SpawnerScript.totalUnits        = 8;
            break;
  
            case 8 :
            Debug.Log("Level_8");
            SpawnerScript.totalWaves        = 1;
            SpawnerScript.totalUnits        = 9;
            break;

            case 9:
             Debug.Log("Level_9");
            SpawnerScript.totalWaves        = ( 1+ 1);
            SpawnerScript.totalUnits        = 10;
            break;
  
            case 10 :
            Debug.Log("Level_10");
            SpawnerScript.totalWaves        = (1 + 2);   
            SpawnerScript.totalUnits        = 12;
            break;
        }
    }
}
