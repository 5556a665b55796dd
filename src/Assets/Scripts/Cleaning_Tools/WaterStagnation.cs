using UnityEngine;

/// <summary>
/// A filled water bowl that no cat has reserved turns into contamination after timeUntilStagnation
/// seconds. It then gets pests after timeUntilPestArrive more, using the same timer for both
/// stages.
/// </summary>
public class WaterStagnation : MonoBehaviour
{
    public float timeUntilStagnation;
    public float timeUntilPestArrive;
    [SerializeField]
    float timer;
    public bool pestArrival;
    public SpriteRenderer Renderer;
    // Start is called before the first frame update
    void Start()
    {
        Renderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!pestArrival)
        {
            BecomeStagnent();
        }
        else
        {
            AttractPests();
        }
    }

    private void BecomeStagnent()
    {
        // A reserved or retagged bowl keeps its timer at zero, so only idle filled bowls stagnate.
        if (GetComponent<WaterStagnation>().tag == "filledWaterBowls" && GetComponent<WaterStagnation>().gameObject.layer != LayerMask.NameToLayer("selected"))
        {
            timer += Time.deltaTime;    //creates a timer that adds the time of a tick seince the last time this script was run.
            if (timer >= timeUntilStagnation)
            {
                timer = 0;
                GetComponent<WaterStagnation>().gameObject.layer = LayerMask.NameToLayer("Contamination");
                Renderer.sprite = GlobalSpriteStorage.stagnentWaterBowl;
                // Switches Update over to AttractPests, with the timer already reset.
                pestArrival = true;
            }
        }
        else
        {
            timer = 0;
        }
    }

    private void AttractPests()
    {
        timer += Time.deltaTime;    //creates a timer that adds the time of a tick seince the last time this script was run.
        if (timer >= timeUntilPestArrive)
        {
            timer = 0;
            Renderer.sprite = GlobalSpriteStorage.WaterBowlWithPests;
            CleanlinessBar cleanlinessBar = GameObject.Find("Cleanliness Score").GetComponent<CleanlinessBar>();
            if (cleanlinessBar != null)
            {
                // Call the ReduceScore() method from the CleanlinessBar script
                cleanlinessBar.ReduceScore();
                GetComponent<WaterStagnation>().tag = "Pests";
            }
            // Back in BecomeStagnent, the Pests tag no longer matches, so the timer just stays at
            // zero.
            pestArrival = false;
        }
    }
}
