/*
 * Spawns a person at a random spawn point every interval seconds, parents it under that point, and
 * tells its PersonMovement where it started.
 */
using UnityEngine;

public class PeopleSpawner : MonoBehaviour
{
    public float interval;
    private float timer;
    public Transform[] spawnLocations;
    public GameObject person;
    private float CurrentPeopleSpawned = 0;
    public float MaxPeopleSpawned = 1f;

    void Update()
    {
        timer += Time.deltaTime;

        // The timer resets to zero, so any time past the interval is dropped. Random.Range with
        // ints excludes the upper bound, so the index stays below Length.
        if (timer >= interval)
        {
            // Reset the timer
            timer = 0f;

            //random spawn location
            int randomSpawnIndex = Random.Range(0, spawnLocations.Length);
            Transform selectedSpawnLocation = spawnLocations[randomSpawnIndex];

            GameObject newcat = Instantiate(person, selectedSpawnLocation.position, Quaternion.identity);
            newcat.transform.parent = selectedSpawnLocation.transform;
            newcat.GetComponent<PersonMovement>().currentSpawn = selectedSpawnLocation;

            CurrentPeopleSpawned += 1;
        }
    }
}
