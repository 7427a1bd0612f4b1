using UnityEngine;

/// <summary>
/// Measures the Player-tagged rider every frame: how far it has moved along z since it appeared,
/// and its speed in units per second.
/// </summary>
public class Distance : MonoBehaviour
{
    public float distanceTravelled;
    public float currentSpeedForEnemySpawn;

    GameObject Player;
    float startZ;
    float lastZ;

    void Update()
    {
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
            if (Player == null)
            {
                return;
            }
            startZ = Player.transform.position.z;
            lastZ = startZ;
        }
        float z = Player.transform.position.z;
        distanceTravelled = z - startZ;
        // A paused frame takes no time, so the last speed stands.
        if (Time.deltaTime > 0)
        {
            currentSpeedForEnemySpawn = (z - lastZ) / Time.deltaTime;
        }
        lastZ = z;
    }
}
