/*
 * Turns a vehicle toward a waypoint on VehiclePath1 or VehiclePath2 when it enters a spawn point
 * on that path, choosing the waypoint by the vehicle's own sibling index.
 */
using UnityEngine;

public class EnemyVehicleAnimation : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        
    //Path 1
        if (other.tag == "SpawnPointVehicle" && other.transform.parent.name == "VehiclePath1")
        {
            int index = transform.GetSiblingIndex();
            // On path 1 the waypoint is the path's child at this vehicle's own sibling index; for
            // example, index 2 picks the third child. Path 2 uses the next child.
            Transform siblingTrans = other.transform.parent.GetChild(index).transform;

            transform.LookAt(siblingTrans);
            // This runs once per trigger entry, so it moves the vehicle by a single frame's step,
            // not continuously.
            transform.Translate(Vector3.forward * 10 * Time.deltaTime);
            
        }
        else if (other.name == "EndPoint" && other.transform.parent.name == "VehiclePath1")
        {
            Debug.Log("Vehicle Spawned at point 1");
        }
    //Path 2
        else if (other.tag == "SpawnPointVehicle" && other.transform.parent.name == "VehiclePath2")
        { 
            Debug.Log("Vehicle Spawned at point 2");
            int index = transform.GetSiblingIndex();
            Transform siblingTrans = other.transform.parent.GetChild(index + 1).transform;

            transform.LookAt(siblingTrans);
            Debug.Log("Sibling is: " + siblingTrans.name);

        }
        

    }
}
