/*
 * Aims the minigun at the player and fires the child WeaponLauncher on every frame from
 * FncStartShooting until FncVehicleCantShoot, which also hides the minigun.
 */
using UnityEngine;

public class EnemyVehicleShooting : MonoBehaviour {

    //DECLARATIONS
    //GameObjects
    private GameObject Player;
    public Transform MiniGun;

    //Shoot
    private bool VehicleCanShoot;

    void Awake()
    {
        Player = GameObject.FindGameObjectWithTag("Player");  
    }
        
	
	// Update is called once per frame
	void Update () {
        if (VehicleCanShoot)
        {
            MiniGun.LookAt(Player.transform);
            // The launcher is looked up again on each frame, using the first one found among the
            // children.
            gameObject.GetComponentInChildren<WeaponLauncher>().Shoot();
       }

    }

    public void FncStartShooting()
    {
        VehicleCanShoot = true;
    }

    public void FncVehicleCantShoot() {
        VehicleCanShoot = false;
        MiniGun.gameObject.SetActive(false);
    }

}
