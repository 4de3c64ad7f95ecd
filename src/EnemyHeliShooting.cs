/*
 * Once the heli enters an EndPoint trigger, both child miniguns aim at the player and fire their
 * WeaponLauncher every frame. FncVehicleCantShoot stops the firing and hides both guns.
 */
using UnityEngine;

public class EnemyHeliShooting : MonoBehaviour {

    private GameObject Player;

    public Transform MiniGun1;
    public Transform MiniGun2;

    private bool VehicleCanShoot;

    void Awake()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        // Looking the guns up by child name overrides any assignment made in the inspector.
        MiniGun1 = gameObject.transform.FindChild("weapon_minigun1");
        MiniGun2 = gameObject.transform.FindChild("weapon_minigun2");
    }

    void Update()
    {
        if (VehicleCanShoot)
        {
            MiniGun1.LookAt(Player.transform);
            MiniGun2.LookAt(Player.transform);

            // Shoot is called every frame while firing is on, with no rate check here.
            MiniGun1.GetComponentInChildren<WeaponLauncher>().Shoot();
            MiniGun2.GetComponentInChildren<WeaponLauncher>().Shoot();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "EndPoint")
        {
            VehicleCanShoot = true;
        }
    }

    public void FncVehicleCantShoot()
    {
        VehicleCanShoot = false;
        MiniGun1.gameObject.SetActive(false);
        MiniGun2.gameObject.SetActive(false);
    }
}
