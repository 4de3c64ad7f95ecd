/*
 * Drives a spawned soldier's Animation clips and picks the clip set by the object's name. Gun and
 * rifle troops play a run clip on Start, a shooting clip on reaching an EndPoint, and a random
 * death clip on KillEnemy. Death also plays a sound and reports the kill to the GUI controller.
 * Three seconds later the soldier is destroyed and the spawner's RemoveUnit is called. Objects
 * with any other name get no clip changes.
 */
using UnityEngine;
using System.Collections;

public class EnemySoldierAnimation : MonoBehaviour {

    private Gc_GuiController Gc_GuiControllerScript;
    private Spawner SpawnerScript;

    public AudioClip AudioSoldierDeath;

    private string[] EnemyGunShootAnimations;
    private string[] EnemyGunDeathAnimations;

    private string[] EnemyRifleShootAnimations;
    private string[] EnemyRifleDeathAnimations;

    /// <summary>
    /// Guards KillEnemy so later hits don't replay the sound, count the kill again or start a
    /// second destroy timer.
    /// </summary>
    private bool EnemyIsAlive = true;
    
    void Awake()
    {
        // Both lookups run in Awake, so a GameController-tagged object and an object named Spawner
        // must exist when a soldier spawns.
        Gc_GuiControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<Gc_GuiController>();
        SpawnerScript = GameObject.Find("Spawner").GetComponent<Spawner>();

        EnemyGunShootAnimations = new string[3] { "MG_TwoHhands_shooting_staying", "MG_TwoHands_shooting_squat", "MG_TwoHand_shooting_belly" };
        EnemyGunDeathAnimations = new string[5] { "MG_Die_on_belt", "MG_Die_knocked_backward", "MG_Die_on_back", "MG_Die_squat", "MG_Die_belly" };

        EnemyRifleShootAnimations = new string[3] { "Fire_standing", "Fire_squat", "Fire_lying" };
        EnemyRifleDeathAnimations = new string[4] { "Daying_on_back", "Daying_on_belt", "Daying_squat", "Daying_lying" };
    }

    void Start()
    {
        if (gameObject.name == "Marine_Troop_gun(Clone)")
        {
            GetComponent<Animation>().CrossFade("MG_run");
        }
        else if (gameObject.name == "Marine_Troop_rifle(Clone)")
        {
            GetComponent<Animation>().CrossFade("Run");
        }
    }

    public void KillEnemy()
    {
        if (EnemyIsAlive)
        {
            EnemyIsAlive = false;
            // PlayClipAtPoint uses its own temporary source, so the sound outlives this object; .1
            // sets its volume.
            AudioSource.PlayClipAtPoint(AudioSoldierDeath, transform.position, .1f);
            if (gameObject.name == "Marine_Troop_gun(Clone)")
            {
                //0 = MG_Die_on_belt
                //1 = MG_Die_knocked_backward
                //2 = MG_Die_on_back
                //3 = MG_Die_squat
                //4 = MG_Die_belly

                int RandomDeathAnim = Random.Range(0, 5);
                // Random.Range(0, 5) with ints gives 0 to 4, so any of the five death clips can be
                // picked.
                GetComponent<Animation>().CrossFade(EnemyGunDeathAnimations[RandomDeathAnim]);

                Gc_GuiControllerScript.FncEnemyKilled("Soldiers");
                StartCoroutine(WaitForDeathAnim());
            }

            if (gameObject.name == "Marine_Troop_rifle(Clone)")
            {
                // Range 0 to 3 matches the four rifle death clips.
                int RandomDeathAnim = Random.Range(0, 4);
                GetComponent<Animation>().CrossFade(EnemyRifleDeathAnimations[RandomDeathAnim]);
                Gc_GuiControllerScript.FncEnemyKilled("Soldiers");
                StartCoroutine(WaitForDeathAnim());
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        //When enemy is getting his variant of gun.
        if (gameObject.name == "Marine_Troop_gun(Clone)")
        {
            if (other.name == "EndPoint" && other.transform.parent.name != "SoldierPath1")
            {
                // Integer Random.Range(0, 2) gives 0 or 1, so only the first two shooting clips
                // are chosen here.
                int RandomShootAnim = Random.Range(0, 2);
                GetComponent<Animation>().CrossFade(EnemyGunShootAnimations[RandomShootAnim]);
            }

            // An EndPoint whose parent is SoldierPath1 always uses clip index 0.
            if (other.name == "EndPoint" && other.transform.parent.name == "SoldierPath1")
            {
                GetComponent<Animation>().CrossFade(EnemyGunShootAnimations[0]);
            }
        }
        //When enemy is getting his variant of rifle.
        else if (gameObject.name == "Marine_Troop_rifle(Clone)")
        {
            if (other.name == "EndPoint" && other.transform.parent.name != "SoldierPath1")
            {
                int RandomShootAnim = Random.Range(0, 2);
                GetComponent<Animation>().CrossFade(EnemyRifleShootAnimations[RandomShootAnim]);
            }

            if (other.name == "EndPoint" && other.transform.parent.name == "SoldierPath1")
            {
                GetComponent<Animation>().CrossFade(EnemyRifleShootAnimations[0]);
            }
        }
    }


    IEnumerator WaitForDeathAnim()
    {
        yield return new WaitForSeconds(3f);
        // Destroy takes effect at the end of the frame, so RemoveUnit below still runs.
        Destroy(gameObject);
        SpawnerScript.RemoveUnit();
    }
}
