/*
 * Moves an enemy soldier along a waypoint track and then keeps it facing the player. Entering a
 * SpawnPoint trigger calls FncTrack, which reads the track's StartPoint, EndPoint and MidPoints
 * children. Each SoldierPath trigger advances the waypoint index, and Update steers toward that
 * waypoint, or toward CustomizedEndPoint once every waypoint is passed. Reaching EndPoint stops
 * the run, turns off the path collider and offsets the end point. KillEnemy stops all movement and
 * turning.
 */
using UnityEngine;
using System.Collections;

public class EnemySoldierMovement : MonoBehaviour {

    //DECLARATIONS
    //Path
    public GameObject SoldierTrack;
    public Transform StartPoint;
    public Transform EndPoint;
    public Transform[] MidPoint;
    private Transform CustomizedEndPoint;
    private Transform OrgEndPoint;
    private Vector3 OrgEndPointPosition;
    private bool ChangeEndPosition = true;
    /// <summary>
    /// Lets one SoldierPath trigger advance the waypoint index only once: entering the trigger
    /// clears it, and leaving the trigger sets it again.
    /// </summary>
    private bool MidPointReached = true;
    private int MidPointNumber;


    //Soldier Attributes
    public float RunningSpeed = 10;
    private bool EnemyReachedEndPoint;
    private bool EnemyIsDead;
    //GameObjects
    private GameObject Player;
    private Gc_SoldierSpawner SoldierSpawnerScript;

    void Awake()
    {
        SoldierSpawnerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<Gc_SoldierSpawner>();
        Player = GameObject.FindGameObjectWithTag("Player");
    }
    
    void Update()
    {
       
            if (!EnemyIsDead)
            {
                if (!EnemyReachedEndPoint)
                {
                    if (MidPointNumber < MidPoint.Length)
                    {
                        transform.LookAt(MidPoint[MidPointNumber]);
                        // Translate moves along local forward after the turn, so the soldier
                        // covers RunningSpeed units per second at any frame rate.
                        transform.Translate(Vector3.forward * RunningSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.LookAt(CustomizedEndPoint);
                        transform.Translate(Vector3.forward * RunningSpeed * Time.deltaTime);
                    }
                }
                else
                {
                    transform.LookAt(Player.transform);
                }
            }
    }

    public void KillEnemy()
    {
        EnemyIsDead = true;
    }


    void FncTrack()
    {
        StartPoint = SoldierTrack.transform.FindChild("StartPoint");
        EndPoint = SoldierTrack.transform.FindChild("EndPoint");
        // This is the same Transform object as EndPoint, not a copy, so moving CustomizedEndPoint
        // later moves the track's EndPoint too.
        CustomizedEndPoint = EndPoint;
        if (ChangeEndPosition) { OrgEndPoint = EndPoint; }

        MidPoint = new Transform[SoldierTrack.transform.FindChild("MidPoints").childCount];

        for (int i = 0; i < MidPoint.Length; i++)
        {
            MidPoint[i] = SoldierTrack.transform.FindChild("MidPoints").GetChild(i);
        }
            
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.tag == "SpawnPoint")
        {
            SoldierTrack = other.transform.parent.gameObject;
            FncTrack();
        }

         
        if (other.tag == "SoldierPath" && MidPointReached){
            MidPointReached = false;
            MidPointNumber++;
        }

        if (other.name == "EndPoint")
        {

            EnemyReachedEndPoint = true;

            // The int overload of Random.Range excludes its upper bound, so each offset runs from
            // -5 to 4; for example, -5 and 4 place the target at (-5, 0, 4) from EndPoint.
            int randomPositionX = Random.Range(-5, 5);
            int randomPositionZ = Random.Range(-5, 5);

            gameObject.transform.FindChild("EnemyPathCollider").GetComponent<CapsuleCollider>().enabled = false;
            
            // Toggles on each EndPoint entry by this soldier: the first entry offsets the end
            // point, and the next points CustomizedEndPoint back at OrgEndPoint.
            if (ChangeEndPosition)
            {
                CustomizedEndPoint.position = EndPoint.position + new Vector3(randomPositionX, 0, randomPositionZ);
                ChangeEndPosition = false;
            }
            else if (!ChangeEndPosition)
            {
                CustomizedEndPoint = OrgEndPoint;
                ChangeEndPosition = true;
            }
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "SoldierPath")
        {
            MidPointReached = true;
        }
    }

    IEnumerator WaitForNextPoint()
    {
        yield return new WaitForSeconds(1);
    }
}
