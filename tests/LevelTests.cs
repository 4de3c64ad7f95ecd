/*
 * Drives the game's level scenes through the Play helper and checks scene names, PlayerPrefs, the
 * Spawner's counts and HUD text, to pin down how levels are chosen, unlocked, won, paused and hit
 * by an air strike. Each test begins with Play.Fresh, then loads a scene with Play.Start, scripts
 * presses, keys and waits with Play.Do, and polls a condition for up to some seconds with
 * Play.Until. Gc_LevelController.LevelId is static shared state: set before Play.Start, it picks
 * the level a scene plays, and the Next Level button raises it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Level rules, winning, the HUD's buttons, the air strike and the audio settings.
public class LevelTests
{
    /// <summary>
    /// Finds the Spawner in the scene that is loaded now, so it must be called again after every
    /// Play.Start, because the previous scene's object is gone.
    /// </summary>
    static Spawner Spawner()
    {
        return Play.Find("Spawner").GetComponent<Spawner>();
    }

    // Plays level 1 of the city: the air strike ends it once the Spawner has sent all three soldiers.
    static void WinLevelOne()
    {
        // The stock is saved before the scene loads so that the level can use the strike.
        PlayerPrefs.SetInt("NumberOfAirStrikes", 1);
        Play.Start("S3_Lvl1_City");
        Play.Strike(15);
    }

    [Fact]
    public void LevelIdFollowsTheScenes()
    {
        // Level 1 of the city has three units and leaves Scene2State empty, so playing level 1
        // does not unlock the second scene; Escape goes back to level select.
        Play.Fresh();
        Play.Start("S3_Lvl1_City");
        Assert.Equal(1, Spawner().LevelNumber);
        Assert.Equal(3, Spawner().totalUnits);
        Assert.Equal("", PlayerPrefs.GetString("Scene2State"));
        Play.Do("key Escape");
        Assert.Equal("S2_SelectLevel", Application.loadedLevelName);

        // Setting the id before reloading the same scene makes it play level 2, with two waves and
        // four units, and loading it unlocks Scene2State, so unlocking follows the id and not the
        // scene name.
        Gc_LevelController.LevelId = 2;
        Play.Start("S3_Lvl1_City");
        Assert.Equal("SceneUnlocked", PlayerPrefs.GetString("Scene2State"));
        Assert.Equal(2, Spawner().totalWaves);
        Assert.Equal(4, Spawner().totalUnits);

        // The id carries into the next scene: S4 loaded after level 2 plays level 3 with six
        // units.
        Play.Start("S4_Lvl1_CityDestroyed");
        Assert.Equal(3, Spawner().LevelNumber);
        Assert.Equal(6, Spawner().totalUnits);

        // The terrain scene sets the id to 6 even though it was 3 before, and leaves Scene4State
        // empty; only with an id of 8 does loading it unlock Scene4State.
        PlayerPrefs.SetString("Scene3State", "SceneUnlocked");
        Play.Start("S5_Lvl1_Terrain");
        Assert.Equal(6, Gc_LevelController.LevelId);
        Assert.Equal("", PlayerPrefs.GetString("Scene4State"));
        Gc_LevelController.LevelId = 8;
        Play.Start("S5_Lvl1_Terrain");
        Assert.Equal("SceneUnlocked", PlayerPrefs.GetString("Scene4State"));

        // The army base plays level 8 with nine units even when the id is 1.
        Gc_LevelController.LevelId = 1;
        Play.Start("S6_Lvl1_ArmyBase");
        Assert.Equal(8, Spawner().LevelNumber);
        Assert.Equal(9, Spawner().totalUnits);
    }

    [Fact]
    public void WinShowsTheTallyAndPaysOnce()
    {
        Play.Fresh();
        // Starting from 10 coins makes the payout visible as the rise to 10 + 6 = 16.
        PlayerPrefs.SetInt("NumberOfCoins", 10);
        WinLevelOne();
        // The passed panel is delayed: it is still absent two seconds after the strike, and the
        // test then gives it up to three more seconds to appear.
        Play.Do("wait 2");
        Assert.Null(Play.Find("Panel_LevelPassed"));
        Assert.True(Play.Until(() => Play.Find("Panel_LevelPassed"), 3));
        Assert.Equal(0, Play.Enemies());
        // Each row is count x price = total: 3 soldiers x 2 = 6, no vehicles at 5 and no
        // helicopters at 10, so 6 coins in all.
        Assert.Equal("3 x 02 = 6", Play.Text("Text_SoldiersKilled"));
        Assert.Equal("00 x 05 = 0", Play.Text("Text_VehiclesDestroyed"));
        Assert.Equal("00 x 10 = 0", Play.Text("Text_HeliDestroyed"));
        Assert.Equal("6", Play.Text("Text_TotalCoins"));
        // Five seconds later the saved total is 16, not 22, so the win pays once while the panel
        // stays up, and the Player has been removed.
        Play.Do("wait 5");
        Assert.Equal(16, PlayerPrefs.GetInt("NumberOfCoins"));
        Assert.Null(Play.Find("Player"));
        Play.NoException();
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        Play.Fresh();
        Play.Start("S4_Lvl1_CityDestroyed");
        // Pausing hides the Player and sets the time scale to 0, so Time.time does not move over a
        // five-second wait and no enemy spawns.
        Play.Do("press Button_Pause");
        Assert.NotNull(Play.Find("Panel_Paused"));
        Assert.Null(Play.Find("Player"));
        Assert.Equal(0, Time.timeScale);
        float time = Time.time;
        Play.Do("wait 5");
        Assert.Equal(time, Time.time);
        Assert.Equal(0, Play.Enemies());
        // Resuming brings back the Player and the in-game panel at scale 1, and four seconds later
        // one enemy is out.
        Play.Do("press Button_Resume");
        Assert.NotNull(Play.Find("Player"));
        Assert.NotNull(Play.Find("Panel_InGame"));
        Assert.Equal(1, Time.timeScale);
        Play.Do("wait 4");
        Assert.Equal(1, Play.Enemies());
        // Restart reloads the same scene with the scale back at 1 and no enemies carried over; a
        // scale left at 0 would freeze the reloaded level.
        Play.Do("press Button_Pause", "press Button_Restart");
        Assert.Equal("S4_Lvl1_CityDestroyed", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Play.Enemies());
        Play.Do("press Button_Pause", "press Button_MainMenu");
        Assert.Equal("S1_MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void NextLevelChoosesTheSceneByLevelId()
    {
        Play.Fresh();
        WinLevelOne();
        Assert.True(Play.Until(() => Play.Find("Panel_LevelPassed"), 5));
        // Next Level after level 1 stays in the city scene but raises LevelId to 2, and level
        // select then enables the Level2 button.
        Play.Do("press Button_NextLevel");
        Assert.Equal("S3_Lvl1_City", Application.loadedLevelName);
        Assert.Equal(2, Gc_LevelController.LevelId);
        Play.Start("S2_SelectLevel");
        Assert.True(Play.Find("Button_Level2").GetComponent<Button>().enabled);

        // The three arrays are read by index: in S4 level 4 stays in S4, level 5 moves on to S5,
        // and level 8 in the army base stays there.
        string[] scenes = { "S3_Lvl1_City", "S4_Lvl1_CityDestroyed", "S4_Lvl1_CityDestroyed", "S5_Lvl1_Terrain", "S6_Lvl1_ArmyBase" };
        int[] levels = { 2, 4, 5, 7, 8 };
        string[] next = { "S4_Lvl1_CityDestroyed", "S4_Lvl1_CityDestroyed", "S5_Lvl1_Terrain", "S6_Lvl1_ArmyBase", "S6_Lvl1_ArmyBase" };
        for (int i = 0; i < scenes.Length; i++)
        {
            Play.Start(scenes[i]);
            Gc_LevelController.LevelId = levels[i];
            // The handler is called directly, and one frame runs so that the scene load takes
            // effect before the check.
            Play.Gui().FncButtonPress("Button_NextLevel");
            Host.Frame();
            Assert.Equal(next[i], Application.loadedLevelName);
            // The id only has to end up at least one higher, because loading the next scene may
            // set it again.
            Assert.True(Gc_LevelController.LevelId >= levels[i] + 1);
        }
    }

    [Fact]
    public void AirStrikeKillsEveryEnemy()
    {
        Play.Fresh();
        // Two strikes are stocked, one for each scene, so the counter reads 1 after the first
        // strike and 0 after the second.
        PlayerPrefs.SetInt("NumberOfAirStrikes", 2);
        Play.Start("S3_Lvl1_City");
        // A lone soldier is struck too.
        Assert.True(Play.Until(() => Play.Enemies() == 1, 5));
        // The enemy is kept before the strike so it can be checked afterwards; Unity's overloaded
        // == makes a destroyed object equal null.
        GameObject lone = GameObject.FindGameObjectWithTag("Enemy");
        Play.Do("press AirStrike", "wait 3.5");
        Assert.True(lone == null);
        Assert.Equal("1", Play.Text("Text_AirStrike"));

        Play.Start("S6_Lvl1_ArmyBase");
        // Waits up to 60 seconds for at least two vehicles or helicopters together and at least
        // four enemies, so that both kinds of kill happen.
        Assert.True(Play.Until(() => Play.Count("EnemyArmoredVehicle(Clone)") + Play.Count("EnemyHeli_Legacy(Clone)") >= 2 && Play.Enemies() >= 4, 60));
        int vehicles = Play.Count("EnemyArmoredVehicle(Clone)");
        int helis = Play.Count("EnemyHeli_Legacy(Clone)");
        Play.Do("wait 0.1");
        GameObject[] struck = GameObject.FindGameObjectsWithTag("Enemy");
        Play.Do("press AirStrike", "wait 0.5");
        Assert.Equal("0", Play.Text("Text_AirStrike"));
        Assert.Equal(0, PlayerPrefs.GetInt("NumberOfAirStrikes"));
        // Half a second after the strike the enemies are hit but not yet gone: vehicles with
        // EnemyVehicleDestruction show their flame, and soldiers have stopped their run
        // animations.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            EnemyVehicleDestruction destruction = enemy.GetComponentInChildren<EnemyVehicleDestruction>();
            if (destruction) Assert.True(destruction.Flame.activeSelf);
            else Assert.False(enemy.GetComponent<Animation>().IsPlaying("MG_run") || enemy.GetComponent<Animation>().IsPlaying("Run"));
        }
        // Three seconds later every enemy in the snapshot is destroyed, and each vehicle or
        // helicopter counted before the strike left exactly one Blast root.
        Play.Do("wait 3");
        foreach (GameObject enemy in struck) Assert.True(enemy == null);
        int blasts = 0;
        foreach (GameObject root in Host.Roots) if (root.name == "Blast(Clone)") blasts++;
        Assert.Equal(vehicles + helis, blasts);
        Play.NoException();
    }

    [Fact]
    public void MenuAudioSettingsApplyInTheLevel()
    {
        Play.Fresh();
        Play.Start();
        // In the menu, pressing MusicOn and SoundOn turns both off; the last four presses then go
        // to level 1 and start it.
        Play.Do("press MusicOn", "press SoundOn", "press StartGame", "press Button_Level1", "press StartGame", "wait 1");
        Assert.Equal("S3_Lvl1_City", Application.loadedLevelName);
        // Both settings apply in the level: the music source is disabled and the global listener
        // volume is 0.
        Assert.False(Play.Find("GameController").GetComponent<AudioSource>().enabled);
        Assert.Equal(0, AudioListener.volume);

        // Sound off alone keeps the music heard, and leaving the level gives the sound back.
        Play.Start();
        Play.Do("press SoundOn", "press StartGame", "press Button_Level1", "press StartGame", "wait 1");
        AudioSource music = Play.Find("GameController").GetComponent<AudioSource>();
        // The music stays audible with sound off because its source ignores the listener volume,
        // and the Player's listener stays enabled.
        Assert.True(music.enabled && music.ignoreListenerVolume);
        Assert.True(Play.Find("Player").GetComponentInChildren<AudioListener>().enabled);
        Play.Do("key Escape");
        Assert.Equal(1, AudioListener.volume);
    }
}
