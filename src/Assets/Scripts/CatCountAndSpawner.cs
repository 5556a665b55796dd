using TMPro;
using UnityEngine;

public class CatCountAndSpawner : MonoBehaviour
{
    public TextMeshProUGUI numOfCatsFed;
    //interval for when to spawn cat
    public float interval;
    
    //is the current time since the last cat was spawned
    private float timer;
    [SerializeField]
    private AudioSource source;
    [SerializeField]
    private AudioClip[] spawnSounds;
    public GameObject parentObject;

    [Header("Cat spawn details")]
    public Transform[] spawnLocations;
    public float CurrentCatsSpawned;
    public int numOfCatsToFeed;
    public int numOfCatsToSpawn;
    public GameObject catToSpawn;
    
    [Header("Win condition trigger")]
    public bool catsHaveBeenFed;
    public int catsFed;
    
    [Header("Misc")]
    [SerializeField]
    private EndlessLevel endless;

    private void Start()
    {
        UpdateCatCount();
        // The spawn quota starts at the feeding target. CatMovement adds one for every cat that
        // leaves unsatisfied, so a replacement cat gets spawned.
        numOfCatsToSpawn = numOfCatsToFeed; 
    }
    
   private void Update()
    {
        //update the timer every frame
        timer += Time.deltaTime;

        //check if it's time to spawn a new cat
        if (timer >= interval && CurrentCatsSpawned < numOfCatsToSpawn)
        {
            //reset the timer and spawn a new cat
            timer = 0f;
            SpawnCat();
        }
    }

    public void SpawnCat()
    {
        // Select a random spawn location from the array
        int randomSpawnLocationIndex = Random.Range(0, spawnLocations.Length);
        Transform randomSpawnLocation = spawnLocations[randomSpawnLocationIndex];

        // Create a new cat object at the random spawn location
        GameObject newCat = Instantiate(catToSpawn, randomSpawnLocation.position, Quaternion.identity);
        if (endless != null)
        {
            CatMovement catMovement = newCat.GetComponent<CatMovement>();
            // Worked numbers: a progress of 0 gives odds 5, 0.5 gives 3, and 1 gives 1. Max keeps
            // the odds at least 1 if progress goes past 1. CatMovement.Eat contaminates the bowl
            // with a 1 in Odds chance, so higher difficulty means more poisoned bowls.
            float progress = endless.Difficulty / endless.maxDifficulty;
            int newOdds = Mathf.RoundToInt(5 - (progress * 4));
            catMovement.Odds = Mathf.Max(newOdds, 1);
        }
        newCat.transform.parent = parentObject.transform;

        // Increment the count of spawned cats
        CurrentCatsSpawned++;
        PlayRandomSpawnSound();
    }
    public void UpdateCatCount()
    {
        numOfCatsFed.text = string.Format("{0}/{1}", catsFed, numOfCatsToFeed);
        // catsHaveBeenFed is only ever set to true here, never cleared.
        if (catsFed >= numOfCatsToFeed)
        {
            Debug.Log("u win");
            catsHaveBeenFed = true;
        }
    }
    public void PlayRandomSpawnSound()
    {
        if (spawnSounds.Length > 0)
        {
            int randomIndex = Random.Range(0, spawnSounds.Length);
            source.PlayOneShot(spawnSounds[randomIndex]);
        }
        else
        {
            Debug.LogWarning("No spawn sounds assigned.");
        }
    }
}
