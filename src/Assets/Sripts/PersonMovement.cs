using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Walks straight to a random PersonSpawn child, without pathfinding, and destroys itself within
/// 0.2 units.
/// </summary>
public class PersonMovement : MonoBehaviour
{
    public float speed = 3f;
    public Transform[] spawnLocations;
    public Transform currentSpawn;
    public Transform destination;
    public bool readyToMove = false;

    void Start()
    {
        // Order matters: SetSpriteDirection needs the destination chosen here.
        RetreiveSpawnLocations();
        SetSpriteDirection();
    }

    void FixedUpdate()
    {
        MoveToDestination();
    }

    void MoveToDestination()
    {
        if (readyToMove)
        {
            // Move the object towards the destination
            transform.position = Vector3.MoveTowards(transform.position, destination.position, speed * Time.deltaTime);

            // Check if the object has reached the destination
            if (Vector3.Distance(transform.position, destination.position) <= 0.2f)
            {
                Destroy(gameObject);
            }
        }
    }

    void SetSpriteDirection()
    {
        //flip sprite
        if (destination != null && transform.position.x > 0f)
        {
        
            // Flips based on starting right of world x = 0, not on where the destination lies.
            Vector3 flipped = transform.localScale;
            flipped.x *= -1f; // Flip the sprite horizontally
            transform.localScale = flipped;
        }
    }

    void RetreiveSpawnLocations()
    {
        // Find the parent object based on the specified tag
        Transform catSpawn = GameObject.FindGameObjectWithTag("PersonSpawn").transform;

        if (catSpawn != null)
        {
            // Create an array to store the child transforms
            spawnLocations = new Transform[catSpawn.childCount];

            // Iterate through the children and store their transforms
            for (int i = 0; i < catSpawn.childCount; i++)
            {
                spawnLocations[i] = catSpawn.GetChild(i).gameObject.transform;
            }
        }
        else
        {
            Debug.LogError("Specified parent not found!");
        }

        //random spawn location
        int randomSpawnIndex = Random.Range(0, spawnLocations.Length);
        destination = spawnLocations[randomSpawnIndex];

        // Re-rolls until the destination differs from the start point. PersonSpawn needs a child
        // other than currentSpawn, or this never ends.
        while (destination == currentSpawn)
        {
            randomSpawnIndex = Random.Range(0, spawnLocations.Length);
            destination = spawnLocations[randomSpawnIndex];
        }

        readyToMove = true;
    }
}
