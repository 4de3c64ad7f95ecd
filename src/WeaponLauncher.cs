using UnityEngine;

/// <summary>
/// Fires a copy of Missile along its forward axis, at most once per FireRate seconds, while ammo
/// lasts.
/// </summary>
public class WeaponLauncher : WeaponBase
{
    public GameObject Missile;
    public float FireRate = 0.1f;
    public float Speed = 100;
    public float LifeTime = 3;
    public int Ammo = 1000;

    private float NextFireTime;

    public void Shoot()
    {
        // Time.time stands still while the game is paused, so no further shot is fired then.
        if (Time.time >= NextFireTime && Ammo > 0)
        {
            NextFireTime = Time.time + FireRate;
            GameObject shot = (GameObject)Instantiate(Missile, transform.position, transform.rotation);

            if (RigidbodyProjectile)
            {
                shot.GetComponent<Rigidbody>().velocity = transform.forward * Speed;
            }
            Destroy(shot, LifeTime);
            Ammo--;
        }
    }
}
