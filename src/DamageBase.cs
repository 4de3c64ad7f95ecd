/*
 * Holds hit data: effect object, hidden owner, damage amount and target tags.
 */
using UnityEngine;

public class DamageBase : MonoBehaviour
{
    public GameObject Effect;

    [HideInInspector()]
    public GameObject Owner;

    public int Damage = 20;
    public string[] TargetTag = new string[] { "Enemy" };
}
