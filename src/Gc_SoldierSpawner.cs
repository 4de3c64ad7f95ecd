using System.Collections;
using UnityEngine;

/// <summary>
/// Only the first entry of SoldiersType, NumberOfWaves and NumberOfTroopsForType is used.
/// </summary>
public class Gc_SoldierSpawner : MonoBehaviour
{

    public GameObject[] SoldiersType;
    public int[] NumberOfWaves;
    public int[] NumberOfTroopsForType;
    public float SpawnGap = 0.2f;

    private Transform SpawnPoint;
    public GameObject[] SoldierPaths;
    public GameObject ChosenSoldierPath;
    private int SoldiersRemaining;
    private int WaveId;
    private int TroopNumber;
    private bool SoldiersCanSpawn;
    void Awake()
    {
    }
    void Start()
    {
        SoldiersRemaining = GameObject.FindGameObjectsWithTag(Tags.enemy).Length;
    }
    // Update is called once per frame
    void Update()
    {

        // get a reading on how many enemies are still alive
        SoldiersRemaining = GameObject.FindGameObjectsWithTag(Tags.enemy).Length;
        // If all enemies are dead allow new troop spawn
        if (SoldiersRemaining <= 1)
        {
            SoldiersCanSpawn = true;
        }
        //If enemies not dead stop troop spawn 
        if (SoldiersRemaining >= NumberOfTroopsForType[0])
        {
            SoldiersCanSpawn = false;
        }

        if (SoldiersCanSpawn)
        {
        }
    }
    void FncSoldiersCanSpawn()
    {
        Debug.Log("Soldiers Remaining: " + SoldiersRemaining);
        Debug.Log("WaveId: " + WaveId);
        Debug.Log("Troop Number: " + TroopNumber + " & Number Of Soldiers To be spawned: " + NumberOfTroopsForType[0]);
        // check trop number 
        if (WaveId <= NumberOfWaves[0])
        {
            if (TroopNumber <= NumberOfTroopsForType[0])
            {
                StartCoroutine(SpawnNewSoldier());
            }
            StartCoroutine(SpawnNewWave());
        }
    }

    void FncSpawnSoldier()
    {
        //choose a random path
        int randomChoice = Random.Range(0, SoldierPaths.Length);
        ChosenSoldierPath = SoldierPaths[randomChoice];
        //set start point as spawn point
        SpawnPoint = ChosenSoldierPath.transform.FindChild("StartPoint");
        //spawn soldier
        Instantiate(SoldiersType[0], SpawnPoint.position, SpawnPoint.rotation);
        TroopNumber++;
    }

    IEnumerator SpawnNewWave()
    {
        yield return new WaitForSeconds(1);
        WaveId++;
    }
    IEnumerator SpawnNewSoldier()
    {
        yield return new WaitForSeconds(3);
        FncSpawnSoldier();
    }
}
