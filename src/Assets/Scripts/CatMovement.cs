/*
 * Drives one cat's visit. ChooseDestination picks the nearest unclaimed filled bowl the cat still
 * needs, or the exit once it has eaten and drunk, hands it to the A* AIDestinationSetter and sets
 * LocationSecured. While LocationSecured holds, FixedUpdate sets facing, rolls for dropping
 * contamination, starts Eat or Drink on arrival, and scores the cat at the exit. Eat and Drink
 * update the bowl's tag, layer and sprite, then call ChooseDestination again, so the cat goes from
 * bowl to bowl until it leaves. Cats share bowl availability through the filled tags and the
 * Default and selected layers.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class CatMovement : MonoBehaviour
{
    public float speed = 100f;

    [Header("Satisfied conditions")]
    public bool hasCatAte;
    public bool hasCatDrank;

    [Header("Where to go and how")]
    public Transform destination; // The destination the cat is going to, dependent on params
    public GameObject[] filledFoodBowls; // Food bowls (for cats that have eaten)
    public GameObject[] filledWaterBowls; //water bowls (for cats that have drank)
    public Transform exit; // Exit for the cat (for cats that have eaten and drank)
    /// <summary>
    /// Gate for FixedUpdate: the cat steers, rolls for poop, eats or exits only while this is true.
    /// ChooseDestination and BeserkCat set it, and arriving at a bowl clears it.
    /// </summary>
    public bool LocationSecured; //Has the cat found a place to leave?
    private Vector3 direction;
    public AIDestinationSetter aiSetter; //using the a* library to make sure cats don't collide with each other
    [SerializeField]
    private Seeker seeker;

    [Header("Contamination")]
    public GameObject contamination;
    public bool pooped;
    [SerializeField]
    private int maxPoopCount = 1;
    [SerializeField]
    private int poopCount;

    //for pooping
    private float timer;
    /// <summary>
    /// Seconds between poop rolls, measured by timer, which FixedUpdate zeroes whenever the cat has
    /// no secured destination.
    /// </summary>
    public float randomInterval = 2f;

    //to see if the cat is about to eat the poisoned food
    public int Odds;

    /// <summary>
    /// Set by any trigger overlap and cleared on exit. While it is set, no poop roll happens.
    /// </summary>
    private bool Overlapping;
   

    [Header("Misc")]

    public BeserkCat beserkCat;
    public HungerAndThirst hungerAndthirst;

    /// <summary>
    /// Drink rolls 0 to 5, and a roll at or below this value takes only half the water. With the
    /// default of 3, that is 4 of 6 outcomes.
    /// </summary>
    public int waterOdds = 3;

    public Animator catAnimator;
    [SerializeField]
    private CleanlinessBar cleaninessBar;
    [SerializeField]
    private CatCountAndSpawner catCount;
    [SerializeField]
    public bool catPaused = false;

    private void Start()
    {

        // Cats spawned right of the origin start mirrored.
        if (transform.position.x > 0)
        {
            Vector3 newScale = transform.localScale;
            newScale.x *= -1; // Flip the scale
            transform.localScale = newScale;
        }


        // Looked up by object name; if CatExit is absent, exit keeps whatever value it already
        // had.
        GameObject exitObject = GameObject.Find("CatExit");

        if (exitObject != null)
        {
            exit = exitObject.transform;
        }

        // The cleanliness bar and spawner are found by object name on each spawn rather than
        // assigned.
        GameObject cleanlinessScore = GameObject.Find("Cleanliness Score");
        cleaninessBar = cleanlinessScore.GetComponent<CleanlinessBar>();

        GameObject eventManger = GameObject.Find("EventManager");
        catCount = eventManger.GetComponent<CatCountAndSpawner>();


        catAnimator.SetBool("Idle", true);

        seeker = GetComponent<Seeker>();
    }
    private void FixedUpdate()
    {
        // destination is null between the end of Eat or Drink and the next successful choice.
        if (LocationSecured == true && destination != null)
        {

            // Only the sign of direction.x is used, by FlipSpriteDirection.
            direction = (destination.position - transform.position);
            FlipSpriteDirection();
            PoopIfEaten();
            EatAndDrink();
            WalkOutOfScene();
            

        }
        else
        {
            timer = 0f;
        }
    }
    public void FlipSpriteDirection()
    {
        
        // Alignment points named Left or Right fix the facing whatever the approach. Otherwise
        // facing follows the x direction of travel, and a zero x leaves the scale unchanged.
        if(destination.name == "Left")
        {
            transform.localScale = new Vector3(16, transform.localScale.y, transform.localScale.z);
        }
        else if(destination.name == "Right")
        {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
        else if (direction.x < 0)
        {
            //set the local scale to the left
            Vector3 scale = transform.localScale;
            scale.x = -16;
            transform.localScale = scale;
        }
        else if (direction.x > 0)
        {
            //sets the local scale to the right
            Vector3 scale = transform.localScale;
            scale.x = 16;
            transform.localScale = scale;
        }
    }
    public void PoopIfEaten() //cat has a 1 out of 7 chance to poop
    {
        
        // timer accumulates only while FixedUpdate has a secured destination.
        timer += Time.deltaTime;
        if (timer >= randomInterval && pooped == false && hasCatAte && !Overlapping)
        {
            timer = 0f;
            // Random.Range(1,8) yields 1 to 7, so each check has a 1 in 7 chance. It only counts
            // on the way to the exit and while more than 1 unit from it.
            if (Random.Range(1,8) == 1 && Vector2.Distance(transform.position, destination.position) > 1f && destination == exit)
            {
                // With maxPoopCount at 1, the first successful roll drops contamination, and
                // pooped then blocks further rolls.
                poopCount++;
                if(poopCount >= maxPoopCount)
                {
                    Instantiate(contamination, transform.position, Quaternion.identity);
                    pooped = true;
                }
                
            }
        }
    }
    
    public void EatAndDrink()
    {
        // Within 0.3 units of a bowl's Left or Right child counts as arrival, so the child's
        // parent is the bowl itself.
        if (Vector2.Distance(transform.position, destination.position) <= 0.3f && destination != exit)
        {
            GameObject destinationParent = destination.gameObject.transform.parent.gameObject;

            if (destinationParent.CompareTag("filledFoodBowls"))
            {
                if (!hasCatAte)
                {
                    // Clearing LocationSecured stops FixedUpdate from re-entering this branch
                    // while Eat runs. Retagging removes the bowl from other cats' filledFoodBowls
                    // searches.
                    LocationSecured = false;
                    destinationParent.tag = "FoodBowl";
                    transform.position = destination.position;
                    StartCoroutine(Eat()); // The food bowl is now empty
                }

            }
            else if (destinationParent.CompareTag("filledWaterBowls"))
            {
                if (!hasCatDrank)
                {
                    LocationSecured = false;
                    destinationParent.tag = "WaterBowl";
                    transform.position = destination.position;
                    StartCoroutine(Drink());
                }

            }
            else
            {
                Debug.Log("Unknown object collision");
            }
        }
        
    }
    public void WalkOutOfScene()
    {
        // The tighter 0.2 threshold applies only when heading to the exit.
        if (Vector2.Distance(transform.position, destination.position) < 0.2f && destination == exit) //the cat shouldn't do weird stuff when its running towards the exit
        {
            //Find the GameObject with the "catCounter" tag
            GameObject catCounter = GameObject.FindGameObjectWithTag("catCounter");

            //Check if the GameObject was found
            if (catCounter != null)
            {
                //Get the CatCountAndSpawner component from the catCounter GameObject
                CatCountAndSpawner spawner = catCounter.GetComponent<CatCountAndSpawner>();

                // A satisfied cat raises the fed count and cleanliness. An unsatisfied one lowers
                // cleanliness and adds one more cat to spawn through the spawner found in Start.
                if (spawner != null && hungerAndthirst.unsatisfied == false)
                {
                    spawner.catsFed++;
                    spawner.UpdateCatCount();
                    cleaninessBar.AddScore();
                }
                else if (hungerAndthirst.unsatisfied == true)
                {
                    cleaninessBar.ReduceScore();
                    catCount.numOfCatsToSpawn++;
                }
                else
                {
                    Debug.LogError("CatCountAndSpawner script not found on the object with tag 'catCounter'.");
                }
            }
            else
            {
                Debug.LogError("GameObject with tag 'catCounter' not found.");
            }
            // The cat is destroyed whether or not scoring succeeded.
            Destroy(gameObject);
        }
    }
    public void ChooseDestination()
    {
        Debug.Log("d");
        // starveAndThirst is cleared here and set again at the end when no destination results.
        hungerAndthirst.starveAndThirst = false;

        // Cats haven't eaten and drank
        if (!hasCatAte || !hasCatDrank)
        {
            filledFoodBowls = GameObject.FindGameObjectsWithTag("filledFoodBowls");
            filledWaterBowls = GameObject.FindGameObjectsWithTag("filledWaterBowls");
            

            // Food bowls fill the front of the combined array and water bowls the rest. For
            // example, 2 food and 3 water bowls give length 5, with water at indices 2 to 4.
            GameObject[] filledBowls = new GameObject[filledFoodBowls.Length + filledWaterBowls.Length];
            System.Array.Copy(filledFoodBowls, filledBowls, filledFoodBowls.Length);
            System.Array.Copy(filledWaterBowls, 0, filledBowls, filledFoodBowls.Length, filledWaterBowls.Length);
            Debug.Log("filledBowls array length is: " + filledBowls.Length);
            if (filledBowls.Length == 0 || filledBowls == null)
            {
                LocationSecured = false;
                Debug.LogWarning("No filledBowls found");
                return;
            }

            // Starts from the first bowl; the loop replaces it with the nearest qualifying one.
            destination = filledBowls[0].transform;
            float closestDistance = float.MaxValue;

            // Find the closest food bowl ++ Check if the cat has eaten or drank or both first before deciding where to go
            
            foreach (GameObject bowl in filledBowls)
            {
                // Bowls on the selected layer are claimed by another cat and are skipped. Only
                // bowl types the cat still needs can win.
                if (bowl.layer == LayerMask.NameToLayer("Default"))
                {
                    float distance = Vector2.Distance(transform.position, bowl.transform.position);
                    if (distance < closestDistance)
                    {
                        if (bowl.tag == "filledFoodBowls" && !hasCatAte || bowl.tag == "filledWaterBowls" && !hasCatDrank)
                        {
                            destination = bowl.transform;
                            closestDistance = distance;
                            
                        }
                    }
                }
            }
            // Bowls with these two names are never walked to. Picking one leaves the cat idle with
            // no destination, which sets starveAndThirst below.
            if (destination.gameObject.name != "StandInFoodBowl" && destination.gameObject.name != "StandInWaterBowl")
            {
                // Moving the bowl to the selected layer claims it so other cats' loops skip it.
                // Eat or Drink later resets the layer.
                if (destination.gameObject.layer == LayerMask.NameToLayer("Default"))
                {
                    // Set the layer of the destination bowl to "selected"
                    destination.gameObject.layer = LayerMask.NameToLayer("selected");

                    LocationSecured = true;
                    // Rotate the cat to face the destination
                    Transform leftAlignment = destination.gameObject.transform.Find("Left");
                    Transform rightAlignment = destination.gameObject.transform.Find("Right");

                    // Calculate the distance between the cat and each point
                    float distanceLeft = Vector3.Distance(transform.position, leftAlignment.position);
                    float distanceRight = Vector3.Distance(transform.position, rightAlignment.position);

                    // The cat heads to whichever side child is nearer, and FlipSpriteDirection
                    // uses that child's name for facing.
                    if (distanceLeft < distanceRight)
                    {
                        destination = leftAlignment;
                    }
                    else
                    {
                        destination = rightAlignment;
                    }

                    // Checks graph connectivity between the walkable nodes nearest the cat and the
                    // target. Only a reachable target is handed to aiSetter and switches off Idle.
                    var walkableConstraint = NNConstraint.Default;
                    walkableConstraint.constrainWalkability = true;

                    var startNode = AstarPath.active.GetNearest(transform.position, walkableConstraint).node;
                    var endNode = AstarPath.active.GetNearest(destination.position, walkableConstraint).node;

                    if (PathUtilities.IsPathPossible(startNode, endNode))
                    {
                        aiSetter.target = destination;
                        catAnimator.SetBool("Idle", false);
                    }
                }
            }
            else
            {
                catAnimator.SetBool("Idle", true);
                destination = null;
                LocationSecured = false;
            }

        }
        // Cats have eaten and drank
        else if (hasCatAte && hasCatDrank && catPaused != true)
        {
            // This branch runs only when the cat is not paused. The exit is checked for
            // reachability the same way as a bowl.
            destination = exit.transform;
            LocationSecured = true;
            var walkableConstraint = NNConstraint.Default;
            walkableConstraint.constrainWalkability = true;

            var startNode = AstarPath.active.GetNearest(transform.position, walkableConstraint).node;
            var endNode = AstarPath.active.GetNearest(destination.position, walkableConstraint).node;

            if (PathUtilities.IsPathPossible(startNode, endNode))
            {
                aiSetter.target = destination;
                catAnimator.SetBool("Idle", false);
            }

        }
        else
        {
            // Reached when the cat has eaten and drunk but is paused.
            catAnimator.SetBool("Idle", true);
        }
        if (destination == null)
        {
            hungerAndthirst.starveAndThirst = true;
        }
    }


    /// <summary>
    /// Seeker path callback: on success it re-applies the current destination as the AI target.
    /// </summary>
    private void OnPathComplete(Path path)
    {
        if (path != null && !path.error)
        {
            Debug.Log("gp");
            aiSetter.target = destination;
        }
        else
        {
            Debug.LogWarning("No valid path found between the starting position and the destination.");
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Any trigger contact suppresses pooping via PoopIfEaten.
        Overlapping = true;
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        Overlapping = false;
    }
    public IEnumerator Eat()
    {
        // Set the cat's eating animation & duration
        float eatingDuration = hungerAndthirst.getEatingDuration();
        // Duration comes from HungerAndThirst, so it can vary per cat.
        Debug.Log(eatingDuration);
        catAnimator.SetBool("Eating", true);
        yield return new WaitForSeconds(eatingDuration);
        catAnimator.SetBool("Eating", false);
        hasCatAte = true;
        // Random.Range(0, Odds) returns 0 to Odds-1 and only the top value contaminates, a 1 in
        // Odds chance. Odds 5 gives 1 in 5, and at Odds 1, which endless mode can reach, every
        // meal contaminates.
        int randomChance = Random.Range(0, Odds);
        // Update the food bowl to empty
        SpriteRenderer spriteRenderer = destination.transform.parent.GetComponent<SpriteRenderer>();

        if (randomChance == Odds - 1)
        {
            // On the Contamination layer, the bowl no longer passes ChooseDestination's
            // Default-layer check.
            destination.transform.parent.gameObject.layer = LayerMask.NameToLayer("Contamination");
            spriteRenderer.sprite = GlobalSpriteStorage.contaminatedFoodBowl;
            destination.transform.parent.gameObject.GetComponent<PestAttraction>().pestArrival = true;
        }
        else
        {
            // The bowl is back on Default but tagged FoodBowl, so no cat's search finds it until
            // it is tagged filledFoodBowls again.
            destination.transform.parent.gameObject.layer = LayerMask.NameToLayer("Default");
            spriteRenderer.sprite = GlobalSpriteStorage.emptyFoodBowl;
            destination.parent.gameObject.GetComponent<MoveUnfilled>().enabled = true;
        }
        // Clearing destination first means a search that finds no bowls leaves the cat without
        // one, so FixedUpdate stays idle.
        destination = null;
        ChooseDestination(); // Choose the cat's next destination
    }

    //same as above
    public IEnumerator Drink()
    {
        // Set the cat's drinking animation & duration
        float drinkingDuration = hungerAndthirst.getDrinkingDuration();
        catAnimator.SetBool("Drinking", true);
        yield return new WaitForSeconds(drinkingDuration);
        catAnimator.SetBool("Drinking", false);
        hasCatDrank = true;
        // Yields 0 to 5 and is compared against waterOdds below.
        int randomChance = Random.Range(0, 6);

        // Update the water bowl to empty
        SpriteRenderer spriteRenderer = destination.transform.parent.GetComponent<SpriteRenderer>();
        // Releases the selected claim so the bowl can be found again if it stays tagged filled.
        destination.transform.parent.gameObject.layer = LayerMask.NameToLayer("Default");

        // A full bowl becomes half-empty and is retagged filledWaterBowls so another cat can drink
        // the rest. A half-empty bowl becomes empty.
        if (randomChance <= waterOdds)
        {
            //remove the water from the bowl
            if (spriteRenderer.sprite == GlobalSpriteStorage.halfEmptyWaterBowl)
            {
                spriteRenderer.sprite = GlobalSpriteStorage.emptyWaterBowl;
                destination.parent.gameObject.GetComponent<MoveUnfilled>().enabled = true;
            }
            else
            {
                spriteRenderer.sprite = GlobalSpriteStorage.halfEmptyWaterBowl;
                destination.transform.parent.gameObject.tag = "filledWaterBowls";
            }
        }

        else
        {
            // A high roll empties the bowl at once, even from full.
            spriteRenderer.sprite = GlobalSpriteStorage.emptyWaterBowl;
            destination.parent.gameObject.GetComponent<MoveUnfilled>().enabled = true;
        }
        // As in Eat, destination is cleared so a failed search leaves the cat with none.
        destination = null;
        ChooseDestination(); // Choose the cat's next destination

    }
}
