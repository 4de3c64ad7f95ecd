/*
 * Tag strings compared with GameObject tags. gameController locates the controller object, and
 * bulletEnemy marks collisions that cost the player armor or health.
 */
using UnityEngine;

public class Tags : MonoBehaviour
{
    public const string gameController = "GameController";
    public const string player = "Player";
    public const string enemy = "Enemy";
    public const string enemyVehicle = "EnemyVehicle";
    public const string spawnPoint = "SpawnPoint";
    public const string soldierPath = "SoldierPath";
    public const string endPoint = "EndPoint";
    public const string bulletPlayer = "BulletPlayer";
    public const string bulletEnemy = "BulletEnemy";

}
