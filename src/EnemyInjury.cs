/*
 * Tracks an enemy soldier's health from player bullet triggers. A normal bullet subtracts
 * EnemyHitDamage and starts the blood particles, and a rocket sets health to zero. At zero or
 * below, it kills the enemy through the parent's animation and movement scripts and disables every
 * box and capsule collider on this object and below.
 */
using UnityEngine;

public class EnemyInjury : MonoBehaviour {

    EnemySoldierAnimation EnemySoldierAnimationScript;
    EnemySoldierMovement EnemySoldierMovementScript;

    public GameObject Blood;
    public float EnemyHealth = 100;
    public float EnemyHitDamage = 30f;

    void Awake()
    {
        // Both scripts sit on the parent, so this object must be a child of the soldier root.
        EnemySoldierAnimationScript = gameObject.transform.parent.GetComponent<EnemySoldierAnimation>();
        EnemySoldierMovementScript = gameObject.transform.parent.GetComponent<EnemySoldierMovement>();
    }


    void OnTriggerEnter(Collider other)
    {
        if(other.name == "bullet_normalPlayer(Clone)")
        {
            // With the defaults of 100 and 30, four normal hits are needed: 70, 40, 10, -20.
            EnemyHealth -= EnemyHitDamage;

            Blood.SetActive(true);
            Blood.GetComponent<ParticleSystem>().emissionRate = 100;
            Blood.GetComponent<ParticleSystem>().Play();
        }
        else if (other.name == "bullet_rocketPlayer(Clone)")
        {
            EnemyHealth = 0;
        }

        if (EnemyHealth <= 0)
        {
            EnemySoldierAnimationScript.KillEnemy();
            EnemySoldierMovementScript.KillEnemy();

            BoxCollider[] BoxColliders = gameObject.GetComponentsInChildren<BoxCollider>();

            for (int i = 0; i < BoxColliders.Length; i++)
            {
                BoxColliders[i].enabled = false;
            }

            CapsuleCollider[] CapsuleColliders = gameObject.GetComponentsInChildren<CapsuleCollider>();

            for (int i = 0; i < CapsuleColliders.Length; i++)
            {
                CapsuleColliders[i].enabled = false;
            }
        }
    }
}
