/*
 * Drives whole levels through the Play and Host helpers and checks the combat rules: the order in
 * which the spawner sends its waves, enemy paths and deaths, weapon ammo and switching, and how
 * the player's armour and health are used up. Each test calls Play.Fresh and sets PlayerPrefs
 * before Play.Start, so that the values are in place when the scene loads. The static helpers
 * Standing, Stopped, Shots and StrikeAndWin advance game frames themselves, so calling one moves
 * the game on. Enemies are found by the "Enemy" tag or by the clone names in Kinds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The Spawner's waves, the enemies, the player's weapons and damage.
public class CombatTests
{
    /// <summary>
    /// These are the clone names of the four enemy kinds. The tests index them: 0 is the gun
    /// soldier, whose animations carry the MG_ names; 2 is the armoured vehicle; 3 is the
    /// helicopter.
    /// </summary>
    static readonly string[] Kinds = { "Marine_Troop_gun(Clone)", "Marine_Troop_rifle(Clone)", "EnemyArmoredVehicle(Clone)", "EnemyHeli_Legacy(Clone)" };

    // The first soldier standing at its end point and shooting.
    static GameObject Standing()
    {
        // This returns the first match in FindGameObjectsWithTag order. It returns null while no
        // soldier has reached its end point, so callers retry it inside Play.Until. The two
        // animation names cover both soldier kinds.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Animation animation = enemy.GetComponent<Animation>();
            if (animation && (animation.IsPlaying("MG_TwoHhands_shooting_staying") || animation.IsPlaying("Fire_standing"))) return enemy;
        }
        return null;
    }

    /// <summary>
    /// This runs exactly one Host.Frame. A unit counts as stopped when it moves less than 0.001
    /// units in that frame.
    /// </summary>
    static bool Stopped(GameObject unit)
    {
        Vector3 before = unit.transform.position;
        Host.Frame();
        return Vector3.Distance(before, unit.transform.position) < 0.001f;
    }

    // Holds the fire button until the current weapon has fired that many shots.
    static void Shots(int count)
    {
        // Shots are counted by the drop in Ammo rather than by time, so the count holds for any
        // fire rate; Play.Until is given up to 5 seconds.
        WeaponLauncher launcher = Play.Find("Player").GetComponentInChildren<WeaponLauncher>();
        int ammo = launcher.Ammo;
        // Mouse button 0 stands for the fire button.
        Input.SetMouseButton(0, true);
        Play.Until(() => launcher.Ammo == ammo - count, 5);
        Input.SetMouseButton(0, false);
        // This lets the last shots play out before the caller checks health or effects.
        Play.Do("wait 1.5");
    }

    [Fact]
    public void SpawnerSendsTheLevelInWaves()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("NumberOfAirStrikes", 2);
        // Level 2 with two air strikes. The first wave of two must stay at two for 10 s, so the
        // next wave waits for it. The strike clears the wave, and the next two enemies arrive one
        // at a time. SpawningComplete turns true only when the last one is in.
        Gc_LevelController.LevelId = 2;
        Play.Start("S3_Lvl1_City");
        Gc_GuiController gui = Play.Gui();
        Assert.True(Play.Until(() => Play.Enemies() == 2, 10));
        Play.Do("wait 10");
        Assert.Equal(2, Play.Enemies());
        Assert.False(gui.SpawningComplete);
        Play.Do("press AirStrike");
        Assert.True(Play.Until(() => Play.Enemies() == 0, 4));
        Assert.True(Play.Until(() => Play.Enemies() == 1, 4));
        Assert.False(gui.SpawningComplete);
        Assert.True(Play.Until(() => Play.Enemies() == 2, 4));
        Assert.True(gui.SpawningComplete);
        Play.NoException();
    }

    [Fact]
    public void SoldiersRunTheirPathShootAndDie()
    {
        Play.Fresh();
        Play.Start("S3_Lvl1_City");
        Assert.True(Play.Until(() => Play.Enemies() == 1, 5));
        Play.Do("wait 0.1");
        GameObject soldier = GameObject.FindGameObjectWithTag("Enemy");
        // Kinds[0] is the gun soldier, which uses the MG_ animation names. The rifle soldier uses
        // the plain names.
        bool gun = soldier.name == Kinds[0];
        Animation animation = soldier.GetComponent<Animation>();
        Assert.True(animation.IsPlaying(gun ? "MG_run" : "Run"));

        // Through each mid point to the end point, then it shoots.
        Transform path = Play.Find("SoldierPath1").transform;
        Vector3 end = path.FindChild("EndPoint").position;
        // Both entries start at 99 as "not yet near". The Until predicate runs on every check, so
        // it also records the closest approach to each of the two mid points before the shoot
        // animation starts.
        float[] nearest = { 99, 99 };
        string shoot = gun ? "MG_TwoHhands_shooting_staying" : "Fire_standing";
        Assert.True(Play.Until(() =>
        {
            for (int i = 0; i < 2; i++) nearest[i] = Math.Min(nearest[i], Vector3.Distance(soldier.transform.position, path.FindChild("MidPoints").GetChild(i).position));
            return animation.IsPlaying(shoot);
        }, 10));
        // The soldier passed within 4 units of each mid point and ended within 4 units of
        // EndPoint.
        Assert.True(nearest[0] < 4 && nearest[1] < 4);
        Assert.True(Vector3.Distance(soldier.transform.position, end) < 4);
        Assert.True(Stopped(soldier));
        PlayerDamage player = Play.Find("Player").GetComponent<PlayerDamage>();
        // Health below 100 shows that the soldier's shots reach the player.
        Assert.True(Play.Until(() => player.CurrentHealth < 100, 4));
        Vector3 toPlayer = (player.transform.position - soldier.transform.position).normalized;
        // Both vectors have unit length, so a distance under 0.01 means the soldier faces the
        // player.
        Assert.True(Vector3.Distance(toPlayer, soldier.transform.forward) < 0.01f);

        // The minigun kills it: blood, death, removed after 3 s.
        Play.Do("aim " + soldier.name, "fire 1");
        Assert.True(soldier.transform.FindChild("Body").FindChild("Blood").gameObject.activeSelf);
        Assert.False(animation.IsPlaying(shoot));
        Assert.Contains("soldier_death", Play.Printed);
        // Death removes the body after 3 s: it is still there at 2 s and gone after 1 s more.
        Play.Do("wait 2");
        Assert.NotNull(soldier);
        Play.Do("wait 1");
        // The comparison uses ==, so Object's overload applies, and a destroyed object compares
        // equal to null.
        Assert.True(soldier == null);
        Play.NoException();
    }

    [Fact]
    public void FourBulletsOrOneRocketKillASoldier()
    {
        Play.Fresh();
        // A large armour value absorbs enemy fire, so the player survives the long waits.
        // EnemyBulletsTakeArmourThenHealth shows that armour is used up before health.
        PlayerPrefs.SetInt("NumberOfArmorStrength", 1000);
        Play.Start("S6_Lvl1_ArmyBase");
        GameObject soldier = null;
        Assert.True(Play.Until(() => (soldier = Standing()) != null, 30));
        EnemyInjury injury = soldier.GetComponentInChildren<EnemyInjury>();
        Play.Do("aim " + soldier.name);
        Shots(3);
        // Three minigun bullets leave 10 health, and the fourth takes it to 0 or below.
        Assert.Equal(10, injury.EnemyHealth);
        Shots(1);
        Assert.True(injury.EnemyHealth <= 0);
        // The dead soldier must no longer be the one found standing and shooting.
        Assert.NotEqual(soldier, Standing());

        Assert.True(Play.Until(() => (soldier = Standing()) != null, 30));
        // Button_ChangeWeapon switches to the rocket launcher, and one rocket takes a soldier's
        // health to exactly 0.
        Play.Do("press Button_ChangeWeapon", "aim " + soldier.name);
        Shots(1);
        Assert.Equal(0, soldier.GetComponentInChildren<EnemyInjury>().EnemyHealth);
    }

    // Plays the end of the level: the air strike kills the soldiers and the tally shows.
    static void StrikeAndWin()
    {
        Play.Strike(10);
        // The lambda returns a GameObject, and Object's implicit bool makes it true once the panel
        // exists and is not destroyed.
        Assert.True(Play.Until(() => Play.Find("Panel_LevelPassed"), 5));
    }

    [Fact]
    public void ArmouredVehicleDrivesShootsAndBurns()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("NumberOfArmorStrength", 1000);
        PlayerPrefs.SetInt("NumberOfAirStrikes", 1);
        Play.Start("S5_Lvl1_Terrain");
        Vector3 end = Play.Find("EndPointVehicle").transform.position;
        Assert.True(Play.Until(() => Play.Find(Kinds[2]), 12));
        GameObject vehicle = Play.Find(Kinds[2]);
        Transform wheel = vehicle.transform.FindChild("Wheel");
        // A wheel rotation that changes over 0.5 s shows that the vehicle is driving. An unchanged
        // rotation at 597 shows that it has stopped.
        Quaternion turned = wheel.localRotation;
        Play.Do("wait 0.5");
        Assert.NotEqual(turned, wheel.localRotation);
        Assert.True(Play.Until(() => Stopped(vehicle), 20));
        Assert.True(Vector3.Distance(vehicle.transform.position, end) < 8);
        turned = wheel.localRotation;
        WeaponLauncher gun = vehicle.transform.FindChild("MiniGun").GetComponent<WeaponLauncher>();
        int ammo = gun.Ammo;
        Play.Do("wait 2.5");
        Assert.Equal(turned, wheel.localRotation);
        // Ammo that falls after the vehicle stops shows that its minigun fires from the end point.
        Assert.True(gun.Ammo < ammo);

        Play.Do("press Button_ChangeWeapon", "aim " + Kinds[2]);
        Shots(1);
        Assert.True(vehicle.transform.FindChild("Body").FindChild("Flame").gameObject.activeSelf);
        // The burning vehicle's gun is switched off, and the vehicle is removed within 2 s,
        // leaving a Blast clone.
        Assert.False(gun.gameObject.activeSelf);
        Assert.True(Play.Until(() => vehicle == null, 2));
        Assert.NotNull(Play.Find("Blast(Clone)"));

        // Struck on its way by two rockets, the same vehicle of a new run drives on burning to its
        // end point, starts no shooting there and counts once.
        UnityEngine.Random.InitState(1);
        Play.Start("S5_Lvl1_Terrain");
        Assert.True(Play.Until(() => Play.Find(Kinds[2]), 12));
        vehicle = Play.Find(Kinds[2]);
        // The rockets are fired while the vehicle is still more than a little way from its end
        // point, under 18 units from it. That lets the test check that it keeps driving while
        // burning.
        Assert.True(Play.Until(() => Vector3.Distance(vehicle.transform.position, end) < 18, 20));
        Play.Do("press Button_ChangeWeapon", "aim " + Kinds[2], "fire 1.1");
        Assert.True(Play.Until(() => vehicle.transform.FindChild("Body").FindChild("Flame").gameObject.activeSelf, 2));
        Assert.False(Stopped(vehicle));
        Assert.True(Play.Until(() => Stopped(vehicle), 2));
        Assert.True(Play.Until(() => vehicle == null, 2));
        StrikeAndWin();
        // One vehicle at 5 points each shows as "01 x 05 = 5". The count is padded to two digits.
        Assert.Equal("01 x 05 = 5", Play.Text("Text_VehiclesDestroyed"));
        Play.NoException();
    }

    [Fact]
    public void HelicopterFliesShootsAndFalls()
    {
        Play.Fresh();
        UnityEngine.Random.InitState(2);
        PlayerPrefs.SetInt("NumberOfArmorStrength", 1000);
        PlayerPrefs.SetInt("NumberOfAirStrikes", 1);
        Play.Start("S5_Lvl1_Terrain");
        Assert.True(Play.Until(() => Play.Find(Kinds[3]), 5));
        GameObject heli = Play.Find(Kinds[3]);
        WeaponLauncher[] guns = heli.GetComponentsInChildren<WeaponLauncher>();
        // Both helicopter guns must drop below 100000 Ammo, which the test takes as each having
        // fired, by the time the helicopter nears the HeliTrack1 end point.
        Assert.True(Play.Until(() => guns[0].Ammo < 100000 && guns[1].Ammo < 100000, 20));
        Assert.True(Vector3.Distance(heli.transform.position, Play.Find("HeliTrack1").transform.FindChild("EndPoint").position) < 12);
        // A height above 10 shows that it is flying rather than landed.
        Assert.True(heli.transform.position.y > 10);

        Play.Do("press Button_ChangeWeapon", "aim " + Kinds[3]);
        Shots(1);
        Assert.False(guns[0].gameObject.activeSelf);
        // Gravity switched on after the rocket hit is what makes the helicopter fall.
        Assert.True(heli.GetComponent<Rigidbody>().useGravity);
        Assert.True(Play.Until(() => heli == null, 5));
        Assert.NotNull(Play.Find("Blast(Clone)"));
        StrikeAndWin();
        // One helicopter at 10 points each gives "01 x 10 = 10".
        Assert.Equal("01 x 10 = 10", Play.Text("Text_HeliDestroyed"));
        Play.NoException();
    }

    [Fact]
    public void FireShootsTheCurrentWeapon()
    {
        Play.Fresh();
        Play.Start("S3_Lvl1_City");
        // The City level has no weapon switch, so the player has only the minigun.
        Assert.Null(Play.Find("Button_ChangeWeapon"));
        Play.Do("fire 0.5");
        Assert.NotNull(Play.Find("bullet_normalPlayer(Clone)"));

        Play.Start("S6_Lvl1_ArmyBase");
        Play.Do("press Button_ChangeWeapon");
        Assert.Null(Play.Find("MiniGun"));
        Assert.Null(Play.Find("Ammo_MiniGun"));
        // 2.5 s of rocket fire leaves 7 rockets on the counter, and 10 s more empties it. With 0
        // left, firing makes no rocket bullet.
        Play.Do("fire 2.5");
        Assert.Equal("7", Play.Find("Ammo_Rocket").GetComponentInChildren<Text>().text);
        Play.Do("fire 10");
        Assert.Equal("0", Play.Find("Ammo_Rocket").GetComponentInChildren<Text>().text);
        Play.Do("wait 3", "fire 1");
        Assert.Null(Play.Find("bullet_rocketPlayer(Clone)"));
        // Switching back shows the minigun counter again, and the minigun fires normal bullets.
        Play.Do("press Button_ChangeWeapon", "fire 0.5");
        Assert.NotNull(Play.Find("Ammo_MiniGun"));
        Assert.NotNull(Play.Find("bullet_normalPlayer(Clone)"));
        Play.NoException();
    }

    [Fact]
    public void EnemyBulletsTakeArmourThenHealth()
    {
        Play.Fresh();
        // An armour of 10 must be used up first: health stays at 100 until NumberOfArmorStrength
        // reaches 0.
        PlayerPrefs.SetInt("NumberOfArmorStrength", 10);
        PlayerPrefs.SetInt("NumberOfAids", 1);
        Play.Start("S3_Lvl1_City");
        PlayerDamage player = Play.Find("Player").GetComponent<PlayerDamage>();
        Image bar = Play.Find("Image_Health").GetComponent<Image>();
        Assert.True(Play.Until(() => PlayerPrefs.GetInt("NumberOfArmorStrength") == 0, 30));
        Assert.Equal("0", Play.Text("Text_Armor"));
        Assert.Equal(100, player.CurrentHealth);
        Assert.True(Play.Until(() => player.CurrentHealth == 70, 20));
        Assert.Equal("Health: 70", Play.Text("Text_Health"));
        // At 70 health the bar fills 70 / 100 = 0.7. Its red is 153 / 255 = 0.6, from the Color32
        // shown.
        Assert.Equal(0.7f, bar.fillAmount, 3);
        Assert.Equal(new Color32(153, 255, 0, 255).r / 255f, bar.color.r, 2);

        // The one aid raises health to at least 95 and uses up the aid count. At 20 health the
        // bar's green is 102 / 255 = 0.4. A second Heal with no aids left does not raise health.
        Play.Do("press Heal");
        Assert.True(player.CurrentHealth >= 95);
        Assert.Equal("0", Play.Text("Text_Aid"));
        Assert.True(Play.Until(() => player.CurrentHealth == 20, 40));
        Assert.Equal(new Color32(255, 102, 0, 255).g / 255f, bar.color.g, 2);
        Play.Do("press Heal");
        Assert.True(player.CurrentHealth <= 20);

        // Losing the level stops game time, removes the Player and the in-game panel, and shows
        // Panel_LevelFailed.
        Assert.True(Play.Until(() => Play.Find("Panel_LevelFailed"), 30));
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Play.Find("Player"));
        Assert.Null(Play.Find("Panel_InGame"));
        Play.NoException();
    }

    [Fact]
    public void CrosshairIsDrawnAtTheCentre()
    {
        Play.Fresh();
        Play.Start("S3_Lvl1_City");
        Play.Do("wait 0.1");
        // The first box GUI.Box records is the crosshair. It is centred on the 1280 by 720 stub
        // screen: x = 640 - 15 / 2 = 632.5, y = 720 / 2 = 360, and it is 15 wide and 1 high.
        Assert.Equal(new Rect(640 - 7.5f, 360, 15, 1), Host.Boxes[0]);
    }

    [Fact]
    public void RocketsRemoveTheProp()
    {
        Play.Fresh();
        Play.Start("S5_Lvl1_Terrain");
        // Minigun bullets leave the barrel standing, while rockets from the switched weapon remove
        // it.
        Play.Do("aim Barrel", "fire 1", "wait 1");
        Assert.NotNull(Play.Find("Barrel"));
        Play.Do("press Button_ChangeWeapon", "aim Barrel", "fire 0.5", "wait 1");
        Assert.Null(Play.Find("Barrel"));
        Play.NoException();
    }
}
