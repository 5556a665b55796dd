/*
 * Runs an endless mode in rounds. Cats spawn faster as difficulty rises, and once the round's
 * quota of cats has spawned, spawning is held back until every cat is fed. A fade transition then
 * removes contamination, moves to the next background, rescans the pathfinding graph and raises
 * the quota by 10 before spawning resumes. A cleanliness score of -1000 or lower ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class EndlessLevel : MonoBehaviour
{

    public CleanlinessBar cleaninessBar;
    public WinOrLose gameEnd;
    public CatCountAndSpawner catCountAndSpawner;
    public float Difficulty = 0;
    [SerializeField] private int numberOfCatsSpawned;
    private float initialInterval;
    [SerializeField] private GameObject blackScreen;
    [SerializeField] public float maxDifficulty = 100f; // Maximum difficulty
    [SerializeField] private float difficultyIncreaseRate = 0.1f; // How quickly difficulty increases
    [SerializeField] private int CurrentBackground = 0;
    [SerializeField] private GameObject[] backgrounds;
    [SerializeField] private float minInterval = 3f;
    public string contaminationLayerName = "Contamination";
    private float intervalStore;
    [SerializeField] private AstarPath astarPath;
    private bool transition = false;

    void Start()
    {
        Difficulty = 0f;
        initialInterval = catCountAndSpawner.interval;
    }

    void Update()
    {
        if (cleaninessBar.Score <= -1000)
        {
            gameEnd.Lose();
        }
        // A 99999 second interval effectively halts spawning while the round finishes. The
        // transition flag stops the fade coroutine from starting again on later frames.
        if (catCountAndSpawner.CurrentCatsSpawned >= numberOfCatsSpawned)
        {
            intervalStore = catCountAndSpawner.interval;
            catCountAndSpawner.interval = 99999;
            if (catCountAndSpawner.catsFed >= numberOfCatsSpawned && !transition)
            {
                transition = true;

                StartCoroutine(ChangeBackground());
            }
        }
        if (catCountAndSpawner.CurrentCatsSpawned < numberOfCatsSpawned)
        {
            IncreaseDifficultyOverTime();
        }
    }
    IEnumerator ChangeBackground()
    {
        blackScreen.SetActive(true);
        blackScreen.GetComponent<Animator>().SetTrigger("fadeout");
        yield return new WaitForSeconds(1);
        DeleteContaminatedObjects();
        yield return new WaitForSeconds(1);
        backgrounds[CurrentBackground].SetActive(false);
        CurrentBackground++;
        // Backgrounds cycle in order and wrap back to the first after the last.
        if (CurrentBackground >= backgrounds.Length)
        {
            CurrentBackground = 0;
        }
        backgrounds[CurrentBackground].SetActive(true);
        blackScreen.GetComponent<Animator>().SetTrigger("fadein");
        yield return new WaitForSeconds(2);
        catCountAndSpawner.interval = intervalStore;
        blackScreen.SetActive(false);
        numberOfCatsSpawned += 10;
        // Rebuilds the A* pathfinding graph so that paths match the newly active background.
        astarPath.Scan();
        transition = false;
    }

    /// <summary>
    /// Difficulty grows by difficultyIncreaseRate per second and maps linearly onto the spawn
    /// interval. For example, initialInterval 10, minInterval 3 and Difficulty 50 of 100 give 10 -
    /// 0.5 * 7 = 6.5 seconds. Mathf.Max keeps the interval at minInterval if the last frame pushes
    /// Difficulty past the maximum.
    /// </summary>
    private void IncreaseDifficultyOverTime()
    {
        if (Difficulty < maxDifficulty)
        {
            Difficulty += difficultyIncreaseRate * Time.deltaTime;
        }

        float newInterval = initialInterval - (Difficulty / maxDifficulty) * (initialInterval - minInterval);
        catCountAndSpawner.interval = Mathf.Max(newInterval, minInterval);
    }

    void DeleteContaminatedObjects()
    {
        int contaminationLayer = LayerMask.NameToLayer(contaminationLayerName);
        // Turns the layer index into a one-bit mask, so layer 8 gives 256 and the overlap test
        // returns only colliders on that layer. The unbounded radius covers the whole scene.
        int layerMask = 1 << contaminationLayer;

        // Perform a physics check to find all colliders on the specified layer
        Collider2D[] contaminatedObjects = Physics2D.OverlapCircleAll(transform.position, float.MaxValue, layerMask);

        foreach (var contaminatedObject in contaminatedObjects)
        {
            Destroy(contaminatedObject.gameObject);
        }
    }
}
