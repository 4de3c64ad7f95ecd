/*
 * Removes its own game object when a player rocket or bullet enters its trigger.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "BulletRocketPlayer")
        {
            Destroy(gameObject);
        }
    }
}
