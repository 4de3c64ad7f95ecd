/*
 * Holds shared string constants. Some match the names of spawned objects, which Unity gives a
 * "(Clone)" suffix. Others are PlayerPrefs keys for level unlock states and player supplies, plus
 * the two state values stored under the unlock keys.
 */
using UnityEngine;

public class Names : MonoBehaviour
{
    public const string enemyGun = "Marine_Troop_gun(Clone)";
    public const string enemyRifle = "Marine_Troop_rifle(Clone)";
    public const string enemyFlame = "";
    public const string enemyRocket = "";
    public const string enemyVehicle = "EnemyArmoredVehicle(Clone)";
    public const string enemyHeli = "EnemyHeli_Legacy(Clone)";
    public const string bulletPlayer = "bullet_normalPlayer(Clone)";
    public const string rocketPlayer = "bullet_rocketPlayer(Clone)";
    public const string bulletEnemy = "bullet_normalEnemy(Clone)";

    /// <summary>
    /// Read by the level-select screen. The matching button is enabled only when the stored string
    /// equals sceneUnlocked.
    /// </summary>
    public const string scene2State = "Scene2State";
    public const string scene3State = "Scene3State";
    public const string scene4State = "Scene4State";

    // Scene State
    public const string sceneLocked = "SceneLocked";
    public const string sceneUnlocked = "SceneUnlocked";

    // Level IDs
    public const string scene1LevelId = "Scene1LevelId";
    public const string scene2LevelId = "Scene2LevelId";
    public const string scene3LevelId = "Scene3LevelId";
    public const string scene4LevelId = "Scene4LevelId";
    //World PlayerPrefs
    public const string NumberOfCoins = "NumberOfCoins";
    public const string NumberOfAids = "NumberOfAids";
    public const string NumberOfAirStrikes = "NumberOfAirStrikes";
    public const string NumberOfArmorStrength = "NumberOfArmorStrength";


}
