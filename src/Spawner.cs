using UnityEngine;
using System.Collections;

/// <summary>
/// Sends the level's units in waves from its own position. The next wave starts once every unit
/// of the current one has been removed.
/// </summary>
public class Spawner : MonoBehaviour {

    //DECLARATIONS
    //Units
    public GameObject[] unitList;
    public int totalUnits = 3;
    public int totalWaves = 1;
    public int LevelNumber;
    public float SpawnInterval = 3;

    //Waves
    private int UnitsAlive;
    private Gc_GuiController Gc_GuiControllerScript;

    void Awake()
    {
        Gc_GuiControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<Gc_GuiController>();
    }

    void Start()
    {
        StartCoroutine(SpawnWaves());
    }

    public void RemoveUnit()
    {
        UnitsAlive--;
    }

    void FncSpawnUnit()
    {
        int randomUnit = Random.Range(0, unitList.Length);
        Instantiate(unitList[randomUnit], transform.position, transform.rotation);
        UnitsAlive++;
    }

    IEnumerator SpawnWaves()
    {
        int unitsSpawned = 0;
        // Gc_LevelController sets the totals in its Start, so they are read from the next frame on.
        yield return null;

        for (int wave = 1; wave <= totalWaves; wave++)
        {
            // The wave before must be gone. An air strike may remove one unit twice, so the count
            // can drop below 0.
            while (UnitsAlive > 0)
            {
                yield return null;
            }
            UnitsAlive = 0;

            // Each wave spawns up to its share of the total: 9 units in 2 waves gives 4, then 5.
            while (unitsSpawned < totalUnits * wave / totalWaves)
            {
                yield return new WaitForSeconds(SpawnInterval);
                FncSpawnUnit();
                unitsSpawned++;
            }
        }

        Gc_GuiControllerScript.SpawningComplete = true;
    }
}
