/*
 * Spins a wheel backward about its X axis at 500 degrees per second until it enters the
 * EndPointVehicle trigger.
 */
using UnityEngine;

public class EnemyVehicleWheelRotation : MonoBehaviour {

    private bool WheelRotation = true;
	
	// Update is called once per frame
	void Update () {
        if (WheelRotation)
        {
            transform.Rotate(-500 * Time.deltaTime, 0, 0);
        }
        else
        {
            // A zero rotation, so the wheel stays still.
            transform.Rotate(0, 0, 0);
        }

	}

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "EndPointVehicle")
        {
            Debug.Log("Wheel Rotation should stop");
            WheelRotation = false;
        }
    }
}
