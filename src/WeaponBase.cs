/*
 * Shared weapon settings: hidden owner and target, projectile flag, spin axis and object, and
 * target tags.
 */
using UnityEngine;

public class WeaponBase : MonoBehaviour
{
    [HideInInspector()]
    public GameObject Owner;

    [HideInInspector()]
    public GameObject Target;
    public bool RigidbodyProjectile;

    public Vector3 TorqueSpeedAxis;
    public GameObject TorqueObject;
    public string[] TargetTag = new string[] { "Enemy" };
}
