using UnityEngine;

/// <summary>
/// Drives an armoured vehicle along its track: each mid point in order, then the end point, where
/// it stops and starts shooting.
/// </summary>
public class EnemyVehicleMovement : MonoBehaviour {

    //DECLARATIONS
    //Path
    public GameObject VehicleTrack;
    public Transform StartPoint;
    public Transform EndPoint;
    public Transform[] MidPoint;
    private bool MidPointReached = true;
    private int MidPointNumber;

    //Vehicle Attributes
    public float Speed = 5;
    private bool EnemyReachedEndPoint;
    private bool EnemyIsDead;

    void Update()
    {
        // Nothing moves until the spawn point trigger has given the track.
        if (!EnemyIsDead && !EnemyReachedEndPoint && VehicleTrack != null)
        {
            if (MidPointNumber < MidPoint.Length)
            {
                transform.LookAt(MidPoint[MidPointNumber]);
            }
            else
            {
                transform.LookAt(EndPoint);
            }
            transform.Translate(Vector3.forward * Speed * Time.deltaTime);
        }
    }

    public void KillEnemy()
    {
        EnemyIsDead = true;
    }

    /// <summary>
    /// Reads the track's children "StartPoint", "MidPoints" and "EndPointVehicle".
    /// </summary>
    void FncTrack()
    {
        StartPoint = VehicleTrack.transform.FindChild("StartPoint");
        EndPoint = VehicleTrack.transform.FindChild("EndPointVehicle");

        MidPoint = new Transform[VehicleTrack.transform.FindChild("MidPoints").childCount];

        for (int i = 0; i < MidPoint.Length; i++)
        {
            MidPoint[i] = VehicleTrack.transform.FindChild("MidPoints").GetChild(i);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "SpawnPointVehicle")
        {
            // The spawn point must be a direct child of the track object.
            VehicleTrack = other.transform.parent.gameObject;
            FncTrack();
        }

        // Cleared until the trigger is left, so each mid point counts once.
        if (other.tag == "SoldierPath" && MidPointReached)
        {
            MidPointReached = false;
            MidPointNumber++;
        }

        if (other.name == "EndPointVehicle")
        {
            EnemyReachedEndPoint = true;
            // A vehicle already struck has its minigun hidden and does not start shooting.
            EnemyVehicleShooting shooting = GetComponent<EnemyVehicleShooting>();
            if (shooting.MiniGun.gameObject.activeSelf) shooting.FncStartShooting();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "SoldierPath")
        {
            MidPointReached = true;
        }
    }
}
