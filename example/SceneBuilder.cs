// The seven scenes and the level prefabs, built in code with the names, tags, components, children
// and plain values that the Unity editor would have given them. Art is a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Each scene is rebuilt from nothing by its builder whenever Host loads it; unit prefabs are
    /// made on each build through Host.Prefab, which takes them out of the live scene, and scripts
    /// are wired by setting their fields and button listeners directly.
    /// </summary>
    public static class SceneBuilder
    {
        // The scenes in build order.
        public static void Register()
        {
            // Host keeps these names in call order, so S1_MainMenu is build index 0 and
            // S6_Lvl1_ArmyBase is index 6; the builders are only stored here and run again on
            // every load of their scene.
            Host.AddScene("S1_MainMenu", MainMenu);
            Host.AddScene("S2_SelectLevel", SelectLevel);
            Host.AddScene("S2b_Accessories", Accessories);
            // false leaves armoured vehicles and helicopters out of the Spawner's list, and their
            // prefabs are then never built.
            Host.AddScene("S3_Lvl1_City", () => Level(false));
            Host.AddScene("S4_Lvl1_CityDestroyed", () => Level(false));
            Host.AddScene("S5_Lvl1_Terrain", () => Level(true));
            Host.AddScene("S6_Lvl1_ArmyBase", () => Level(true));
        }

        /// <summary>
        /// The parent is set before localPosition, so x, y and z are relative to the parent, or
        /// world coordinates when there is no parent.
        /// </summary>
        static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
        {
            GameObject go = new GameObject(name);
            if (tag != null) go.tag = tag;
            if (parent) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>
        /// Each button reacts only through the click action given here; no graphic is added unless
        /// a caller adds an Image.
        /// </summary>
        static GameObject Btn(string name, GameObject parent, UnityAction click)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<Button>().onClick.AddListener(click);
            return go;
        }

        static Text Txt(string name, GameObject parent)
        {
            Text text = Obj(name, parent).AddComponent<Text>();
            text.text = "";
            return text;
        }

        /// <summary>
        /// Sizes are full widths, not halves, and only Y is offset: Box(body, 0.8f, 2.4f, 0.8f,
        /// true, 0.9f) spans local y from 0.9 - 1.2 = -0.3 to 0.9 + 1.2 = 2.1.
        /// </summary>
        static void Box(GameObject go, float x, float y, float z, bool trigger, float centerY = 0)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(x, y, z);
            box.center = new Vector3(0, centerY, 0);
            box.isTrigger = trigger;
        }

        /// <summary>
        /// Height includes both rounded ends: radius 0.6, height 2 and centerY 1 cover local y 0 to
        /// 2.
        /// </summary>
        static void Capsule(GameObject go, float radius, float height, float centerY)
        {
            CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
            capsule.radius = radius;
            capsule.height = height;
            capsule.center = new Vector3(0, centerY, 0);
        }

        // A part with a Rigidbody of its own gets its own trigger messages, which then do not reach the
        // unit's root as well.
        static void Kinematic(GameObject go)
        {
            // Kinematic with gravity off, so the physics step never drops or pushes the part.
            Rigidbody body = go.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
        }

        static GameObject Effect(string name, GameObject parent)
        {
            GameObject effect = Obj(name, parent, 0, 1, 0);
            effect.AddComponent<ParticleSystem>();
            effect.SetActive(false);
            return effect;
        }

        static void Launcher(GameObject go, GameObject shot, float interval, float speed, int ammo)
        {
            WeaponLauncher launcher = go.AddComponent<WeaponLauncher>();
            launcher.Missile = shot;
            launcher.FireRate = interval;
            launcher.Speed = speed;
            launcher.Ammo = ammo;
            launcher.RigidbodyProjectile = true;
        }

        // Every scene: the GameController with the music, the ads and the analytics.
        static GameObject Common()
        {
            // Every scene starts with these three roots, the first two found by their tags; the
            // caller adds its own scripts to the returned controller. The music clip is 44100
            // samples at 44100 Hz, so one second long, mono.
            GameObject controller = Obj("GameController", null, 0, 0, 0, "GameController");
            controller.AddComponent<AudioSource>().clip = AudioClip.Create("music", 44100, 1, 44100, false);
            GameObject ads = Obj("Ads", null, 0, 0, 0, "AdsGameObject");
            ads.AddComponent<AdMobPlugin>();
            ads.AddComponent<Ads>();
            Obj("GoogleAnalytics").AddComponent<GoogleAnalytics>();
            return controller;
        }

        static void MainMenu()
        {
            Gc_MainMenu menu = Common().AddComponent<Gc_MainMenu>();
            GameObject panel = menu.Panel_MainMenu = Obj("Panel_MainMenu");
            // button reads panel when it is called, not when it is defined, so reassigning panel
            // below puts Yes and No into Panel_Quit; each button hands its own name to
            // FncButtonPress.
            Func<string, GameObject> button = name => Btn(name, panel, () => menu.FncButtonPress(name));
            button("StartGame");
            menu.BtnSoundOn = button("SoundOn");
            menu.BtnSoundOff = button("SoundOff");
            menu.BtnMusicOn = button("MusicOn");
            menu.BtnMusicOff = button("MusicOff");
            // Only the On button of each pair is showing at first.
            menu.BtnSoundOff.SetActive(false);
            menu.BtnMusicOff.SetActive(false);
            foreach (string name in new[] { "MoreGames", "RateUs", "Game1", "Game2", "Game3" }) button(name);
            panel = menu.Panel_Quit = Obj("Panel_Quit");
            button("Yes");
            button("No");
        }

        static void SelectLevel()
        {
            Gc_SelectLevel select = Common().AddComponent<Gc_SelectLevel>();
            Button[] levels = new Button[4];
            GameObject[] panels = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // scene is declared inside the loop so each listener keeps its own value: i = 0
                // gives Button_Level1 sending Scene1, while a lambda reading i would see 4 after
                // the loop and send Scene5 for every button.
                string scene = "Scene" + (i + 1);
                GameObject level = Btn("Button_Level" + (i + 1), null, () => select.FncButtonPress(scene));
                level.AddComponent<Image>();
                Obj("Image", level).AddComponent<Image>();
                levels[i] = level.GetComponent<Button>();
                panels[i] = Obj("Panel_Level" + (i + 1) + "_Description");
                // All four StartGame buttons send the same command, which carries no level number.
                Btn("StartGame", panels[i], () => select.FncButtonPress("StartGame"));
                panels[i].SetActive(false);
            }
            select.Button_Level1 = levels[0];
            select.Button_Level2 = levels[1];
            select.Button_Level3 = levels[2];
            select.Button_Level4 = levels[3];
            select.Panel_Level1_Description = panels[0];
            select.Panel_Level2_Description = panels[1];
            select.Panel_Level3_Description = panels[2];
            select.Panel_Level4_Description = panels[3];
            Btn("Upgrade", null, () => select.FncButtonPress("Upgrade"));
            Btn("MainMenu", null, () => select.FncButtonPress("MainMenu"));
            Obj("Image_LoadBar").AddComponent<Image>();
        }

        static void Accessories()
        {
            Gc_Accessories shop = Common().AddComponent<Gc_Accessories>();
            foreach (string name in new[] { "Text_Coins", "Text_Med", "Text_Armor", "Text_AirStrike" }) Txt(name, null);
            // Each foreach iteration has its own name variable, so every listener below sends the
            // name of its own button.
            foreach (string name in new[] { "Aid", "Armor", "AirStrike", "Panel_Health", "Panel_Armor", "Panel_AirStrike" })
                Btn(name, null, () => shop.FncAccessoriesButtons(name));
            foreach (string name in new[] { "Back", "MainMenu" }) Btn(name, null, () => shop.FncUiButtons(name));
        }

        // The four level scenes: S5 and S6 also send armoured vehicles and helicopters.
        static void Level(bool vehicles)
        {
            // Common comes first so that the controller exists for the scripts added to it; the
            // prefabs are built before the Spawner because its unitList holds them.
            GameObject controller = Common();
            Gc_GuiController gui = controller.AddComponent<Gc_GuiController>();
            controller.AddComponent<Gc_LevelController>();
            controller.AddComponent<Gc_AudioControl>();
            Gc_SoldierSpawner soldierSpawner = controller.AddComponent<Gc_SoldierSpawner>();

            // Prefabs
            GameObject blast = Obj("Blast");
            blast.AddComponent<ParticleSystem>();
            Host.Prefab(blast);
            // Player shots are triggers but enemy bullets are solid, so an enemy bullet meeting
            // the player's solid box reports a collision, not a trigger.
            GameObject bullet = Shot("bullet_normalPlayer", "BulletPlayer", 0.3f, true);
            GameObject rocket = Shot("bullet_rocketPlayer", "BulletRocketPlayer", 0.6f, true);
            GameObject enemyBullet = Shot("bullet_normalEnemy", "BulletEnemy", 0.3f, false);
            // The shoot event goes to clips whose names contain shooting or start with Fire: the
            // three MG_..._shooting_... clips here, and Fire_standing, Fire_squat and Fire_lying
            // below; run and death clips get none.
            GameObject gun = Soldier("Marine_Troop_gun", enemyBullet, "MG_run", "MG_TwoHhands_shooting_staying", "MG_TwoHands_shooting_squat",
                "MG_TwoHand_shooting_belly", "MG_Die_on_belt", "MG_Die_knocked_backward", "MG_Die_on_back", "MG_Die_squat", "MG_Die_belly");
            GameObject rifle = Soldier("Marine_Troop_rifle", enemyBullet, "Run", "Fire_standing", "Fire_squat", "Fire_lying",
                "Daying_on_back", "Daying_on_belt", "Daying_squat", "Daying_lying");

            // The paths start at the Spawner and end in front of the player.
            GameObject soldierPath = Path("SoldierPath1", "SpawnPoint", "EndPoint", new Vector3(-3, 0, 20), 4, new Vector3(-10, 0, 45), new Vector3(-4, 0, 32));
            Path("VehiclePath1", "SpawnPointVehicle", "EndPointVehicle", new Vector3(8, 0, 26), 12, new Vector3(12, 0, 45));
            // The heli track's mid points and end are 14 up, but its StartPoint, placed by Path,
            // is at y 0.
            Path("HeliTrack1", "SpawnPointHeli", "EndPoint", new Vector3(0, 14, 32), 6, new Vector3(6, 14, 48), new Vector3(-6, 14, 40));

            Spawner spawner = Obj("Spawner", null, 0, 0, 60).AddComponent<Spawner>();
            spawner.unitList = vehicles ? new[] { gun, rifle, Vehicle(enemyBullet, blast), Heli(enemyBullet, blast) } : new[] { gun, rifle };
            // Only the gun soldier goes to the soldier spawner, as one wave of 3 troops on
            // SoldierPath1; the rifle soldier appears only in the Spawner's list.
            soldierSpawner.SoldiersType = new[] { gun };
            soldierSpawner.NumberOfWaves = new[] { 1 };
            soldierSpawner.NumberOfTroopsForType = new[] { 3 };
            soldierSpawner.SoldierPaths = new[] { soldierPath };

            // A 1-thick solid box centred at y -3.5, so the top of the ground is at y -3.
            Box(Obj("Quad_Ground", null, 0, -3.5f, 0), 400, 1, 400, false);
            GameObject barrel = Obj("Barrel", null, -6, 1, 12);
            Box(barrel, 2, 2, 2, false);
            barrel.AddComponent<Destroy>();

            // The player: health, weapons, the camera with the listener and the crosshair.
            GameObject player = Obj("Player", null, 0, 1.5f, 0, "Player");
            Box(player, 2, 3, 2, false);
            PlayerDamage damage = player.AddComponent<PlayerDamage>();
            damage.CurrentHealth = 100;
            WeaponController weapons = player.AddComponent<WeaponController>();
            GameObject camera = Obj("Camera", player, 0, 0.5f, 0);
            camera.AddComponent<AudioListener>();
            WeaponCrosshair crosshair = camera.AddComponent<WeaponCrosshair>();
            // -7.5 is minus half the 15-pixel width of the texture below.
            crosshair.OffsetX = -7.5f;
            crosshair.CrosshairTexture = new Texture2D(15, 1);
            GameObject minigun = Obj("MiniGun", player);
            Launcher(minigun, bullet, 0.1f, 50, 100000);
            GameObject rocketLauncher = Obj("RocketLauncher", player);
            Launcher(rocketLauncher, rocket, 1, 30, 10);
            // WeaponLists holds the active minigun at index 0 and this launcher, hidden at first
            // with 10 rockets, at index 1.
            rocketLauncher.SetActive(false);
            weapons.WeaponLists = new[] { minigun, rocketLauncher };

            // The HUD and the panels; each button calls FncButtonPress with its own name.
            GameObject panel = gui.Panel_InGame = Obj("Panel_InGame");
            // As in MainMenu, each reassignment of panel below decides where the following buttons
            // go; Button_Restart and Button_MainMenu appear on several panels and send the same
            // name from each.
            Func<string, GameObject> button = name => Btn(name, panel, () => gui.FncButtonPress(name));
            button("Button_Pause");
            gui.Btn_ChangeWeapon = button("Button_ChangeWeapon");
            gui.Ammo_MiniGun = Obj("Ammo_MiniGun", panel);
            Txt("Text", gui.Ammo_MiniGun);
            gui.Ammo_Rocket = Obj("Ammo_Rocket", panel);
            Txt("Text", gui.Ammo_Rocket);
            gui.Ammo_Rocket.SetActive(false);
            Txt("Text_Aid", panel);
            Txt("Text_Armor", panel);
            Txt("Text_AirStrike", panel);
            // These two call their methods directly instead of FncButtonPress, so each method must
            // take no arguments to fit UnityAction.
            Btn("AirStrike", panel, gui.FncKillEnemies);
            Btn("Heal", panel, damage.FncHeal);
            damage.HealthText = Txt("Text_Health", panel);
            damage.VisualHealth = Obj("Image_Health", panel).AddComponent<Image>();

            panel = gui.Panel_LevelPassed = Obj("Panel_LevelPassed");
            gui.Text_SoldiersKilled = Txt("Text_SoldiersKilled", panel);
            gui.Text_VehiclesDestroyed = Txt("Text_VehiclesDestroyed", panel);
            gui.Text_HeliDestroyed = Txt("Text_HeliDestroyed", panel);
            gui.Text_TotalCoins = Txt("Text_TotalCoins", panel);
            button("Button_NextLevel");
            button("Button_Restart");
            button("Button_MainMenu");
            panel = gui.Panel_LevelFailed = Obj("Panel_LevelFailed");
            button("Button_Restart");
            button("Button_MainMenu");
            panel = gui.Panel_Paused = Obj("Panel_Paused");
            button("Button_Resume");
            button("Button_Restart");
            button("Button_MainMenu");
        }

        // A path: its StartPoint at the Spawner, its MidPoints tagged SoldierPath, its end point.
        static GameObject Path(string name, string startTag, string endName, Vector3 end, float endDepth, params Vector3[] mids)
        {
            GameObject path = Obj(name);
            Box(Obj("StartPoint", path, 0, 0, 60, startTag), 4, 4, 4, true);
            GameObject midPoints = Obj("MidPoints", path);
            // Mid points are added in the order given, which runs from the Spawner towards the
            // player.
            foreach (Vector3 mid in mids) Box(Obj("MidPoint", midPoints, mid.x, mid.y, mid.z, "SoldierPath"), 6, 6, 6, true);
            Box(Obj(endName, path, end.x, end.y, end.z), endDepth, 4, endDepth, true);
            return path;
        }

        static GameObject Shot(string name, string tag, float size, bool trigger)
        {
            GameObject shot = Obj(name, null, 0, 0, 0, tag);
            Box(shot, size, size, size, trigger);
            // Gravity is off but the body is not kinematic, so the shot keeps to whatever velocity
            // it is given.
            shot.AddComponent<Rigidbody>().useGravity = false;
            return Host.Prefab(shot);
        }

        // A soldier: the shoot clips carry the event that fires its gun, every three seconds.
        static GameObject Soldier(string name, GameObject shot, params string[] clips)
        {
            GameObject soldier = Obj(name, null, 0, 0, 0, "Enemy");
            Kinematic(soldier);
            Animation animation = soldier.AddComponent<Animation>();
            foreach (string clipName in clips)
            {
                AnimationClip clip = new AnimationClip();
                clip.name = clipName;
                // The clips carry no curves; a shooting clip gets a single event at 3 s that calls
                // FncStartShooting on the soldier.
                if (clipName.Contains("shooting") || clipName.StartsWith("Fire"))
                {
                    AnimationEvent shoot = new AnimationEvent();
                    shoot.functionName = "FncStartShooting";
                    shoot.time = 3;
                    clip.AddEvent(shoot);
                }
                animation.AddClip(clip, clipName);
            }
            soldier.AddComponent<EnemySoldierMovement>().MidPoint = new Transform[0];
            soldier.AddComponent<EnemySoldierAnimation>().AudioSoldierDeath = AudioClip.Create("soldier_death", 44100, 1, 44100, false);
            // Solid and without a Rigidbody of its own, so it belongs to the root's body, and its
            // meetings with path triggers reach the root's scripts.
            Capsule(Obj("EnemyPathCollider", soldier), 0.6f, 2, 1);
            GameObject body = Obj("Body", soldier);
            // A trigger from local y -0.3 to 2.1 with its own body, so shots that hit it report to
            // EnemyInjury here rather than to the root.
            Box(body, 0.8f, 2.4f, 0.8f, true, 0.9f);
            Kinematic(body);
            body.AddComponent<EnemyInjury>().Blood = Effect("Blood", body);
            GameObject gun = Obj("MiniGun", soldier, 0.3f, 1.4f, 0.5f);
            Launcher(gun, shot, 0.5f, 40, 100000);
            soldier.AddComponent<EnemyShooting>().MiniGun = gun.transform;
            return Host.Prefab(soldier);
        }

        // An armoured vehicle. EnemyVehicleAnimation sits on the first child, so the path child it
        // picks by sibling index is the path's StartPoint. The path collider is at the rear, so that
        // every wheel is inside EndPointVehicle when the vehicle stops.
        static GameObject Vehicle(GameObject shot, GameObject blast)
        {
            GameObject vehicle = Obj("EnemyArmoredVehicle", null, 0, 0, 0, "Enemy");
            Kinematic(vehicle);
            // Hull is created before every other child, which keeps it at sibling index 0; a child
            // added above this line would displace it.
            GameObject hull = Obj("Hull", vehicle);
            Box(hull, 3, 2, 5, true, 1);
            Kinematic(hull);
            hull.AddComponent<EnemyVehicleAnimation>();
            vehicle.AddComponent<EnemyVehicleMovement>().MidPoint = new Transform[0];
            // Radius 1 at local z -2, so the path collider spans local z -3 to -1.
            Capsule(Obj("EnemyPathCollider", vehicle, 0, 0, -2), 1, 2, 1);
            Destruction(vehicle, blast, 3, 2.8f, 5, 0.5f);
            GameObject gun = Obj("MiniGun", vehicle, 0, 2.5f, 0);
            Launcher(gun, shot, 2, 40, 100000);
            vehicle.AddComponent<EnemyVehicleShooting>().MiniGun = gun.transform;
            // Four wheels at x ±1.2 and z ±1.5, each a 1.2 trigger cube with its own kinematic
            // body, so their contacts stay with their own scripts.
            foreach (float x in new[] { -1.2f, 1.2f })
            {
                foreach (float z in new[] { -1.5f, 1.5f })
                {
                    GameObject wheel = Obj("Wheel", vehicle, x, 0.5f, z);
                    Box(wheel, 1.2f, 1.2f, 1.2f, true);
                    Kinematic(wheel);
                    wheel.AddComponent<EnemyVehicleWheelRotation>();
                }
            }
            return Host.Prefab(vehicle);
        }

        // A helicopter: its Rigidbody's gravity is turned on when a rocket hits it.
        static GameObject Heli(GameObject shot, GameObject blast)
        {
            GameObject heli = Obj("EnemyHeli_Legacy", null, 0, 0, 0, "Enemy");
            // The only unit root that is not kinematic; with gravity off, the physics step moves
            // it only along its velocity.
            Rigidbody body = heli.AddComponent<Rigidbody>();
            body.useGravity = false;
            heli.AddComponent<EnemyHeliMovement>().MidPoint = new Transform[0];
            Capsule(Obj("EnemyPathCollider", heli), 1.5f, 3, 0);
            Destruction(heli, blast, 3, 1.6f, 6, 0);
            // weapon_minigun1 sits at x -1.5 and weapon_minigun2 at x 1.5, both with FireRate 3
            // and Speed 40; EnemyHeliShooting gets no fields set here.
            for (int i = 1; i <= 2; i++) Launcher(Obj("weapon_minigun" + i, heli, i == 1 ? -1.5f : 1.5f, -0.8f, 1), shot, 3, 40, 100000);
            heli.AddComponent<EnemyHeliShooting>();
            return Host.Prefab(heli);
        }

        static void Destruction(GameObject unit, GameObject blast, float x, float y, float z, float centerY)
        {
            // The part's own kinematic body keeps its trigger messages with
            // EnemyVehicleDestruction rather than the unit's root; all units share one blast
            // prefab.
            GameObject part = Obj("Body", unit);
            Box(part, x, y, z, true, centerY);
            Kinematic(part);
            EnemyVehicleDestruction destruction = part.AddComponent<EnemyVehicleDestruction>();
            destruction.Flame = Effect("Flame", part);
            destruction.DestroyBlast = blast;
        }
    }
}
