using UnityEngine;

/// <summary>
/// Once pestArrival is set, after timeUntilPestArrive seconds the bowl shows pests, costs score
/// once, and is tagged Pests, which blocks cleaning.
/// </summary>
public class PestAttraction : MonoBehaviour
{
    public float timeUntilPestArrive;
    float timer;
    public bool pestArrival;
    SpriteRenderer Renderer;
    // Start is called before the first frame update
    void Start()
    {
        Renderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        AttractPests();
    }

    private void AttractPests()
    {
        if(pestArrival)
        {
            timer += Time.deltaTime;    //creates a timer that adds the time of a tick seince the last time this script was run.
            if (timer >= timeUntilPestArrive)
            {
                timer = 0;
                Renderer.sprite = GlobalSpriteStorage.FoodBowlWithPests;
                CleanlinessBar cleanlinessBar = GameObject.Find("Cleanliness Score").GetComponent<CleanlinessBar>();
                if (cleanlinessBar != null)
                {
                    // Call the ReduceScore() method from the CleanlinessBar script
                    cleanlinessBar.ReduceScore();
                    GetComponent<PestAttraction>().tag = "Pests";
                }
                // One-shot: the countdown won't run again unless pestArrival is set anew.
                pestArrival = false;
            }
        }
        else
        {
            // Cleaning clears pestArrival, which cancels and resets the countdown.
            timer = 0;
        }
    }
}
