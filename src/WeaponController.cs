using UnityEngine;

/// <summary>
/// Holds the player's weapons and fires the current one while the fire button is held.
/// </summary>
public class WeaponController : MonoBehaviour {

    public GameObject[] WeaponLists;
    public int CurrentWeapon;

    void Update()
    {
        // Gc_GuiController shows and hides the weapons; this only fires the current one.
        if (Input.GetMouseButton(0))
        {
            WeaponLists[CurrentWeapon].GetComponentInChildren<WeaponLauncher>().Shoot();
        }
    }

    public void LaunchWeapon(int index)
    {
        CurrentWeapon = index;
    }
}
