/*
 * Flies an enemy helicopter along a track it picks up when it touches a SpawnPointHeli trigger. It
 * steers toward each mid point in turn, then toward the end point, and from then on only turns to
 * face the player until KillEnemy freezes it. Progress comes from trigger events: entering a
 * SoldierPath trigger advances the mid point index, and leaving one allows the next advance, so
 * each trigger counts once. FncTrack must run before the end-point branch is reached, because
 * CustomizedEndPoint is only set there.
 */
using UnityEngine;
using System.Collections;

public class EnemyHeliMovement : MonoBehaviour {

    public GameObject HeliTrack;
    public float Speed = 10f;

    public Transform StartPoint;
    public Transform EndPoint;
    public Transform[] MidPoint;

    /// <summary>
    /// True means the next SoldierPath entry may advance the index, so it starts true for the first
    /// one.
    /// </summary>
    private bool MidPointReached = true;

    private Transform CustomizedEndPoint;

    private GameObject Player;

    private int MidPointNumber;

    private bool EnemyReachedEndPoint;
    private bool EnemyIsDead;

    void Awake()
    {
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
                    Quaternion MidPointRotation = Quaternion.LookRotation(MidPoint[MidPointNumber].transform.position - transform.position);
                    // Turn rate scales with speed: at Speed 10 and 60 fps the slerp factor is
                    // 10/4/60, about 0.042 per frame. Translate moves along the current facing, so
                    // the heli curves toward the point rather than snapping to it.
                    transform.rotation = Quaternion.Slerp(transform.rotation, MidPointRotation, Speed / 4 * Time.deltaTime);
                    transform.Translate(Vector3.forward * Speed * Time.deltaTime);
                }
                else
                {
                    Quaternion EndPointRotation = Quaternion.LookRotation(CustomizedEndPoint.transform.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, EndPointRotation, Speed / 4 * Time.deltaTime);
                    transform.Translate(Vector3.forward * Speed * Time.deltaTime);
                }
            }
            else
            {
                Quaternion TargetRotation = Quaternion.LookRotation(Player.transform.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, TargetRotation, Speed / 4 * Time.deltaTime);
            }
        }
    }

    public void KillEnemy()
    {
        EnemyIsDead = true;
    }

    void FncTrack()
    {
        StartPoint = HeliTrack.transform.FindChild("StartPoint");
        EndPoint = HeliTrack.transform.FindChild("EndPoint");

        // This refers to the same Transform as EndPoint, not a copy.
        CustomizedEndPoint = EndPoint;

        // The array is sized from the MidPoints child count and filled in child order, and that
        // order sets the visiting order.
        MidPoint = new Transform[HeliTrack.transform.FindChild("MidPoints").childCount];

        for (int i = 0; i < MidPoint.Length; i++)
        {
            MidPoint[i] = HeliTrack.transform.FindChild("MidPoints").GetChild(i);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "SpawnPointHeli")
        {
            HeliTrack = other.transform.parent.gameObject;
            FncTrack();
        }

        if (other.tag == "SoldierPath" && MidPointReached)
        {
            MidPointReached = false;
            MidPointNumber++;
        }

        if (other.name == "EndPoint")
        {
            EnemyReachedEndPoint = true;

            // Integer Random.Range excludes its max, so each offset is a whole number from -5 to
            // 4.
            float RandomX = Random.Range(-5, 5);
            float RandomZ = Random.Range(-5, 5);
            
            gameObject.transform.FindChild("EnemyPathCollider").GetComponent<CapsuleCollider>().enabled = false;

            CustomizedEndPoint.position = EndPoint.position + new Vector3(RandomX, 0, RandomZ);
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
        yield return new WaitForSeconds(1f);
        MidPointReached = true;
    }
}
