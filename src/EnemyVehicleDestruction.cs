/*
 * Handles an enemy armored vehicle or helicopter being hit, and tells the two apart by the
 * parent's clone name. A player rocket, or a call to FncDestroyVehicle, lights the flame, stops
 * the parent's shooting and reports the kill to the GUI controller. A tank is removed two seconds
 * later through WaitForBlast. A helicopter instead gets gravity and is removed when it touches the
 * ground. Each removal spawns the blast and tells the spawner to drop one unit.
 */
using UnityEngine;
using System.Collections;

public class EnemyVehicleDestruction : MonoBehaviour
{
    //DECLARATIONS  
    //Internals
    private Gc_GuiController Gc_GuiControllerScript;
    private EnemyVehicleShooting EnemyVehicleShootingScript;
    private EnemyHeliShooting EnemyHeliShootingScript;
    private Spawner SpawnerScript;

    //GUI
    public GameObject Flame; //Smoke from vehicle
    public GameObject DestroyBlast; //Explosion after destruction

    void Awake()
    {
        Gc_GuiControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<Gc_GuiController>();
        // The shooting scripts sit on the parent, and only the one that matches the parent's type
        // is used.
        EnemyVehicleShootingScript = gameObject.transform.parent.GetComponent<EnemyVehicleShooting>();
        EnemyHeliShootingScript = gameObject.transform.parent.GetComponent<EnemyHeliShooting>();
        SpawnerScript = GameObject.Find("Spawner").GetComponent<Spawner>();

    }

    public void FncDestroyVehicle()
    {
        Flame.SetActive(true);
        if (gameObject.transform.parent.name == "EnemyArmoredVehicle(Clone)")
        {
            EnemyVehicleShootingScript.FncVehicleCantShoot();
            Gc_GuiControllerScript.FncEnemyKilled("Vehicles");
            StartCoroutine(WaitForBlast());
        }
        if (gameObject.transform.parent.name == "EnemyHeli_Legacy(Clone)")
        {
            Debug.Log("Heli Should Fall");
            gameObject.transform.parent.GetComponent<Rigidbody>().useGravity = true;
            EnemyHeliShootingScript.FncVehicleCantShoot();
            Gc_GuiControllerScript.FncEnemyKilled("Heli");

        }

    }

    void OnTriggerEnter(Collider other)
    {
        // An active flame marks a vehicle that has already been hit, so later rockets don't count
        // the kill again.
        if (other.tag == "BulletRocketPlayer" && !Flame.activeSelf)
        {
            Flame.SetActive(true);

            if (gameObject.transform.parent.name == "EnemyArmoredVehicle(Clone)")
            {
                EnemyVehicleShootingScript.FncVehicleCantShoot();
                Gc_GuiControllerScript.FncEnemyKilled("Vehicles");
                StartCoroutine(WaitForBlast());
            }
            if (gameObject.transform.parent.name == "EnemyHeli_Legacy(Clone)")
            {
                gameObject.transform.parent.GetComponent<Rigidbody>().useGravity = true;
                EnemyHeliShootingScript.FncVehicleCantShoot();
                Gc_GuiControllerScript.FncEnemyKilled("Heli");
                
            }
        }
        // Ground is recognised by object name. Only a helicopter reacts here; a tank touching the
        // ground is ignored.
        if (other.gameObject.name == "Terrain_Ground" || other.gameObject.name == "Quad_Ground")
        {
            if (gameObject.transform.parent.name == "EnemyHeli_Legacy(Clone)")
            {
                // The blast appears 2 units above this object. The parent, together with this
                // object, is removed before the spawner's count is reduced.
                Instantiate(DestroyBlast, transform.position + new Vector3(0, 2, 0), transform.rotation);
                Destroy(gameObject.transform.parent.gameObject);
                SpawnerScript.RemoveUnit();
                
            }
        }

    }

    //Wait for blast in Tanks
    IEnumerator WaitForBlast()
    {
        
        // For two seconds the tank stays in place with its flame showing, and then the blast
        // replaces it.
        yield return new WaitForSeconds(2);
        Instantiate(DestroyBlast, transform.position + new Vector3(0, 2, 0), transform.rotation);
        Destroy(gameObject.transform.parent.gameObject);
        SpawnerScript.RemoveUnit();
        Debug.Log("Spawner Script is called. Vehicle should be destroyed");

        
    }
    
}
