/*
 * Scene names passed to Application.LoadLevel and LoadLevelAsync. scene1 to scene4 are the levels
 * started from the select screen.
 */
using UnityEngine;

public class Scenes : MonoBehaviour
{
    public const string mainMenu = "S1_MainMenu";
    public const string selectLevel = "S2_SelectLevel";
    public const string accessories = "S2b_Accessories";
    public const string scene1 = "S3_Lvl1_City";
    public const string scene2 = "S4_Lvl1_CityDestroyed";
    public const string scene3 = "S5_Lvl1_Terrain";
    public const string scene4 = "S6_Lvl1_ArmyBase";

}
