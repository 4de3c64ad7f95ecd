using UnityEngine;

/// <summary>
/// Applies the Music and Sound menu settings when the scene loads.
/// </summary>
public class Gc_AudioControl : MonoBehaviour {

    //Declarations
    private Spawner SpawnerScript;
    private GameObject[] Enemies;
    private AudioSource[] EnemyAudios;
    private GameObject GameController;
    private GameObject Player;

    void Awake()
    {
        SpawnerScript = GameObject.Find("Spawner").GetComponent<Spawner>();
        GameController = GameObject.FindGameObjectWithTag("GameController");
        Player = GameObject.FindGameObjectWithTag("Player");

        // Takes the spawner's unit array as it stands at Awake time.
        Enemies = SpawnerScript.unitList;


        foreach (GameObject enemy in Enemies)
        {
            // Each pass overwrites the array, so only the last enemy's audio sources remain.
            EnemyAudios = enemy.GetComponentsInChildren<AudioSource>();
        }

        //PLAY AUDIO AS PLAYER HAS SET IN MENU
        switch (PlayerPrefs.GetInt("Music"))
        {
            case 0:
                GameController.GetComponent<AudioSource>().enabled = false;
                break;
            case 1:
                GameController.GetComponent<AudioSource>().enabled = true;
            break;
        }

        // Sound is muted by the listener's volume, which the music ignores, so the music setting
        // still holds.
        switch (PlayerPrefs.GetInt("Sound"))
        {
            case 0:
                GameController.GetComponent<AudioSource>().ignoreListenerVolume = true;
                AudioListener.volume = 0;
                break;
            case 1:
                Player.GetComponentInChildren<AudioListener>().enabled = true;
            break;
        }
    }

    // The listener's volume outlasts the scene, so the menus get their sound back.
    void OnDestroy()
    {
        AudioListener.volume = 1;
    }
}
