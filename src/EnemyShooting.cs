/*
 * After the enemy enters an EndPoint trigger, the minigun turns toward the player every frame.
 * FncStartShooting fires the first child WeaponLauncher.
 */
using UnityEngine;

public class EnemyShooting : MonoBehaviour {

    bool EnemyCanShoot;

    GameObject Player;

    public Transform MiniGun;

    void Awake()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        if (EnemyCanShoot)
        {
            // This only aims; firing happens in FncStartShooting.
            MiniGun.LookAt(Player.transform);
        }
    }

    void FncStartShooting()
    {
        gameObject.GetComponentInChildren<WeaponLauncher>().Shoot();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "EndPoint")
        {
            EnemyCanShoot = true;
        }
    }
}
