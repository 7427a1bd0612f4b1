/*
 * Spawns randomly chosen enemy prefabs ahead on the path, at an interval that depends on the speed
 * reported by the Distance component. Start finds the path and distance components by tag.
 * FixedUpdate sorts the speed into one of four bands and reschedules the repeating Spawn call only
 * when the band changes. Spawn places one prefab at a random sideways offset at the path's current
 * z position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CompleteProject
{

    public class EnemyManager : MonoBehaviour
    {
        /// <summary>
        /// Band the spawn schedule was last set for. It starts at 0, so the first band reached
        /// always schedules Spawn.
        /// </summary>
        private int speedLevel;
        public ObjectPathCS ObPathCS;
        public Distance distance;
        public SpeedManager speed;
        public GameObject[] enemy;                      // Array of different enemies
        public Transform spawnPoints;                   // Drag the child SpawnPoint's Transform in the Inspector.
        public Transform TargetSpawn;                   // Temp Spawn object    
        public int randomName;
        private Vector3 spawnPosition;
        private Vector3 targetSpawnPosition;            // Temp Spawn Target to Spawn Obstacle
        private float spawnTime = 10f;
        private Transform SpawnObstacle;
        private NavMeshAgent nav;

        public int carCount;
        private int LapNumber;

        void Start()
        {
            LapNumber = 0;

            // Both lookups need objects tagged MainCamera and DistanceScript in the scene, and
            // they replace whatever was assigned to these fields in the Inspector.
            ObPathCS = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ObjectPathCS>();
            distance = GameObject.FindGameObjectWithTag("DistanceScript").GetComponent<Distance>();
        }

        void FixedUpdate()
        {
            // This is recomputed every step but only takes effect when the band changes. For
            // example, entering band 2 at speed 50 gives 5 - 0.5 = 4.5 s, and that interval stays
            // until the speed reaches 75.
            spawnTime = 5 - (distance.currentSpeedForEnemySpawn / 100f);
            // If speed is 1 - 50
            if (distance.currentSpeedForEnemySpawn > 1 && distance.currentSpeedForEnemySpawn < 50 && speedLevel != 1)
            {
                speedLevel = 1;

                // Cancelling first leaves a single repeating Spawn schedule. At speed 1 or below
                // no band matches, so nothing is scheduled.
                CancelInvoke("Spawn");
                // Then call spawn every spawnTime seconds
                InvokeRepeating("Spawn", spawnTime, spawnTime);
            }
            // If speed is 50 - 75
            if (distance.currentSpeedForEnemySpawn >= 50 && distance.currentSpeedForEnemySpawn < 75 && speedLevel != 2)
            {
                speedLevel = 2;

                CancelInvoke("Spawn");
                InvokeRepeating("Spawn", spawnTime, spawnTime);
            }
            // If speed is 75 - 100
            if (distance.currentSpeedForEnemySpawn >= 75 && distance.currentSpeedForEnemySpawn < 100 && speedLevel != 3)
            {

                speedLevel = 3;
                CancelInvoke("Spawn");
                InvokeRepeating("Spawn", spawnTime, spawnTime);
            }
            // If speed is 100++
            if (distance.currentSpeedForEnemySpawn >= 100 && speedLevel != 4)
            {
                speedLevel = 4;
                CancelInvoke("Spawn");
                InvokeRepeating("Spawn", spawnTime, spawnTime);
            }
        }

        void Spawn()
        {
            // No enemies appear until the player has covered at least one unit.
            if (distance.distanceTravelled < 1f)
            {
                return;
            }
            // The integer Range excludes its upper bound, so the index runs from 0 to enemy.Length
            // - 1.
            int cCar = UnityEngine.Random.Range(0, enemy.Length);

            float XRandom = UnityEngine.Random.Range(-5f, 5f);
            spawnPosition = new Vector3(XRandom, 1, ObPathCS.zPathPostion);
            // The shared TargetSpawn transform is moved to the spawn point, one unit above
            // spawnPosition, and the prefab is created there.
            TargetSpawn.transform.position = new Vector3(XRandom, 2, ObPathCS.zPathPostion);
            Instantiate(enemy[cCar], TargetSpawn.transform.position, Quaternion.identity);
            Debug.Log("Car Created............................... >>>>>>>>>> : ");
        }

        /// <summary>
        /// Coroutine that spawns a single car with the same placement as Spawn, then waits 0.1 s
        /// before it finishes.
        /// </summary>
        IEnumerator SpawnCar()
        {
            spawnTime = 5 - (distance.currentSpeedForEnemySpawn / 100f);
            int cCar = UnityEngine.Random.Range(0, enemy.Length);

            Debug.Log(">>>>>>>>>>>>> C A R >>>>>>>>>>>>>>>>>>>>>>>>");
            float XRandom = UnityEngine.Random.Range(-5f, 5f);
            spawnPosition = new Vector3(XRandom, 1, ObPathCS.zPathPostion);
            TargetSpawn.transform.position = new Vector3(XRandom, 2, ObPathCS.zPathPostion);
            Instantiate(enemy[cCar], TargetSpawn.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
