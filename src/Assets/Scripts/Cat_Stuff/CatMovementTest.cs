using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Cat that walks to the nearest filled bowl it still needs, eats or drinks, then walks to the exit
/// and despawns, adjusting the score on the way out. The destination and exit fields are inherited
/// from MovementBase.
/// </summary>
public class CatMovementTest : MovementBase
{
    [Header("Satisfied conditions")]
    public bool hasCatAte;
    public bool hasCatDrank;

    [Header("Where to go and how")]
    public GameObject[] filledFoodBowls;
    public GameObject[] filledWaterBowls;
    public bool LocationSecured;
    Vector3 direction;
    public Pathfinding.AIDestinationSetter aiSetter;

    [Header("Contamination")]
    public GameObject contamination;
    public bool pooped;
    [SerializeField]
    int maxPoopCount = 1;
    [SerializeField]
    int poopCount;
    float timer = 0;    //timer before poop check happens
    public float randomInterval = 2;   //random value determining length of time  cat waits before poop chance check
    /// <summary>
    /// Eat rolls Random.Range(0, Odds) and contaminates the bowl only on Odds - 1, so the chance is
    /// 1 in Odds; with Odds = 4 that is 25%.
    /// </summary>
    public int Odds;
    bool Overlapping;

    [Header("Misc")]
    public BeserkCat beserkCat;
    public HungerAndThirst hungerAndthirst;
    public Animator catAnimator;
    [SerializeField]
    private CleanlinessBar cleaninessBar;
    [SerializeField]
    private CatCountAndSpawner catCount;
    [SerializeField]
    public bool catPaused;
    /// <summary>
    /// Drink rolls 0 to 5 and leaves water behind when the roll is at most waterOdds; with 3 that
    /// is 4 of 6 outcomes, about 67%.
    /// </summary>
    public int waterOdds = 3;
    /// <summary>
    /// The scene must contain objects named "Cleanliness Score" and "EventManager", or the
    /// GetComponent calls below throw. If "CatExit" is missing, exit keeps its previous value.
    /// </summary>
    protected override void Start()
    {

        //due to the exit being destroyed. we need to find the new exit when the scene is recreated
        GameObject exitObj = GameObject.Find("CatExit");

        if (exitObj != null)
        {
            exit = exitObj.transform;
        }

        GameObject scoreObj = GameObject.Find("Cleanliness Score");
        cleaninessBar = scoreObj.GetComponent<CleanlinessBar>();
        GameObject eventManagerObj = GameObject.Find("EventManager");
        catCount = eventManagerObj.GetComponent<CatCountAndSpawner>();
        catAnimator.SetBool("Idle", true);
    }

    /// <summary>
    /// Cats only act while a destination is locked in. Otherwise the poop timer restarts, so the
    /// wait begins again after every stop.
    /// </summary>
    protected override void FixedUpdate()
    {
        if (LocationSecured && destination != null)
        {
            direction = destination.position - transform.position;
            UpdateSpriteDirection();
            PoopIfEaten();
            EatAndDrinkIfAtBowl();
            DespawnWhenOutOfScene();
        }
        else
        {
            timer = 0.0f;
        }
    }

    /// <summary>
    /// A poop check only runs once the cat has eaten, isn't touching any trigger, and is heading to
    /// the exit more than 1 unit away. Random.Range(1, 8) returns 1 to 7, so each check has a 1 in
    /// 7 chance. The pooped flag allows at most one poop per cat.
    /// </summary>
    public void PoopIfEaten()
    {
        timer += Time.deltaTime;    //creates a timer that adds the time of a tick seince the last time this script was run.
        if (timer >= randomInterval && pooped == false && hasCatAte && !Overlapping) //ensures the countdown starts when the cat has eaten, poop has not occurred
        {
            // Resetting here makes checks happen once per randomInterval seconds rather than on
            // every physics step.
            timer = 0;
            //cat will poop with a 1/7 chance after cat has eaten and if the cat is not at the exit )
            //the randomInterval ensures there will not be as many instances where the cat will have a poop next to its feet as soon as it has eaten its food
            if (UnityEngine.Random.Range(1, 8) == 1 && Vector2.Distance(transform.position, destination.position) > 1.0f && destination == exit) 
            {
                poopCount += 1;
                //once the maxPoopCount is reached, create the poop
                if (poopCount >= maxPoopCount)
                {
                    Instantiate(contamination, transform.position, Quaternion.identity);
                    pooped = true;
                }
            }
        }
    }

    /// <summary>
    /// The destination is the Left or Right child of a bowl, so its parent is the bowl itself.
    /// Retagging the bowl takes it out of every cat's FindGameObjectsWithTag search until it is
    /// refilled. Clearing LocationSecured stops FixedUpdate from starting the coroutine a second
    /// time.
    /// </summary>
    public void EatAndDrinkIfAtBowl()
    {
        //conditions cat must meet before it can start its eat/drink coroutine
        if (Vector2.Distance(transform.position, destination.position) <= 0.30f && destination != exit)
        {
            GameObject bowlColliding = destination.gameObject.transform.parent.gameObject; //get parent of selected abstract cat collider object
            if (bowlColliding.CompareTag("filledFoodBowls")) // if the parent tag is FoodBowl means its the right object and not the exit
            {
                if (hasCatAte == false)
                {
                    LocationSecured = false; //prevent other destinations from being locked in when carrying out coroutines
                    //prevent other bowls from being locked when eating/drinking to prevent cat from moving
                    bowlColliding.tag = "FoodBowl"; //temporarily untag the bowl
                    transform.position = destination.position;  //set cat at bowl instead
                    StartCoroutine(Eat());
                }
            }
            else if (bowlColliding.CompareTag("filledWaterBowls")) //the same but for water bowl
            {
                if (hasCatDrank == false)
                {
                    LocationSecured = false;
                    bowlColliding.tag = "WaterBowl";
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

    /// <summary>
    /// Within 0.2 units of the exit the cat is always destroyed. A satisfied cat counts as fed and
    /// adds score. An unsatisfied cat reduces score and queues one more spawn through the catCount
    /// cached in Start. The error branch is only reached when the counter has no script and the cat
    /// is satisfied.
    /// </summary>
    public void DespawnWhenOutOfScene()
    {
        if (Vector2.Distance(transform.position, destination.position) < 0.2f && destination == exit) //when near exit and ready to leave, despawn
        {
            GameObject catCounter = GameObject.FindGameObjectWithTag("catCounter"); //get the catCounter gameobject to access its script
            if (catCounter != null)
            {
                CatCountAndSpawner catCountScript = catCounter.GetComponent<CatCountAndSpawner>();
                //as long as they are not unsatisfied, the cat can count as a fed cat cause they were served last time.
                if (catCountScript != null && hungerAndthirst.unsatisfied != true)
                {
                    catCountScript.catsFed += 1;
                    catCountScript.UpdateCatCount();
                    cleaninessBar.AddScore();
                }
                else if (hungerAndthirst.unsatisfied)
                {
                    cleaninessBar.ReduceScore();
                    catCount.numOfCatsToSpawn += 1;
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
            Destroy(gameObject); //despawn
                                 //if cat is unsatisfied, that means a cat was starved(resulting in instant game over) or refused to get served(then next cat is spawned right away)
        }
    }

    /// <summary>
    /// Called from HungerAndThirst.Start and after each meal or drink. starveAndThirst is cleared
    /// first and set again only if the cat ends up with no destination, so the bars drain only
    /// while the cat waits.
    /// </summary>
    public void ChooseDestination()
    {
        Debug.Log("d");
        hungerAndthirst.starveAndThirst = false;
        if (hasCatAte == false || hasCatDrank == false)
        {
            filledFoodBowls = GameObject.FindGameObjectsWithTag("filledFoodBowls");
            // create destination for water
            filledWaterBowls = GameObject.FindGameObjectsWithTag("filledWaterBowls");

            // combine both arrays
            GameObject[] filledBowls = new GameObject[filledFoodBowls.Length + filledWaterBowls.Length];
            Array.Copy(filledFoodBowls, filledBowls, filledFoodBowls.Length);
            Array.Copy(filledWaterBowls, 0, filledBowls, filledFoodBowls.Length, filledWaterBowls.Length);

            Debug.Log("filledBowls array length is: " + filledBowls.Length);

            //if cat sees no filled bowl s avavilable, remains not moving
            if (filledBowls.Length == 0 || filledBowls == null)
            {
                LocationSecured = false;
                Debug.LogWarning("No filledBowls found");
                return;
            }
            else
            {
                //initial default value for comparison
                destination = filledBowls[0].transform;
                float minDistance = float.MaxValue;
                //find the closest bowl to the cat
                foreach (GameObject destinationObject in filledBowls)
                {
                    // Reserved bowls sit on the "selected" layer, so other cats skip them here.
                    if (destinationObject.layer == LayerMask.NameToLayer("Default"))
                    {
                        float distance = Vector2.Distance(transform.position, destinationObject.transform.position);
                        if (distance < minDistance)
                        {
                            // Only bowl types the cat still needs can win.
                            if ((destinationObject.tag == "filledFoodBowls" && hasCatAte == false) || (destinationObject.tag == "filledWaterBowls" && hasCatDrank == false))
                            {
                                destination = destinationObject.transform;
                                minDistance = distance;
                            }
                        }
                    }
                }
                //ensures the cat doesnt move if all bowls are selected, or the stand-in bowls are avaliable for some reason. 
                if (destination.gameObject.name != "StandInFoodBowl" && destination.gameObject.name != "StandInWaterBowl")
                {
                    //if the closest bowl is selected already, disregard it. else, select it and reserve it for itself
                    if (destination.gameObject.layer == LayerMask.NameToLayer("Default"))
                    {
                        // This reserves the bowl. Eat and Drink later put it back on Default, or
                        // on Contamination.
                        destination.gameObject.layer = LayerMask.NameToLayer("selected");

                        LocationSecured = true;
                        //get the left and right for child of chosen bowl
                        Transform leftChildDest = destination.gameObject.transform.Find("Left");
                        Transform rightChildDest = destination.gameObject.transform.Find("Right");

                        // Calculate the distance between the GameObject and each child
                        float distanceToLeft = Vector3.Distance(transform.position, leftChildDest.position);
                        float distanceToRight = Vector3.Distance(transform.position, rightChildDest.position);

                        // Check which child position is closer
                        if (distanceToLeft < distanceToRight)
                        {
                            destination = leftChildDest;
                        }
                        else
                        {
                            destination = rightChildDest;
                        }
                        // constrainWalkability makes GetNearest return only walkable nodes.
                        // IsPathPossible only checks that the two nodes are connected. If they
                        // aren't, the target stays unset while the bowl stays reserved.
                        Pathfinding.NNConstraint walkableConstraint = Pathfinding.NNConstraint.Default;
                        walkableConstraint.constrainWalkability = true;

                        //find fastest path between start and destination
                        Pathfinding.GraphNode startNode = AstarPath.active.GetNearest(transform.position, walkableConstraint).node;
                        Pathfinding.GraphNode destinationNode = AstarPath.active.GetNearest(destination.position, walkableConstraint).node;

                        //set destinations
                        if (Pathfinding.PathUtilities.IsPathPossible(startNode, destinationNode) == true)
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
        }
        else if (hasCatAte && hasCatDrank && catPaused != true)
        {
            destination = exit;
            LocationSecured = true;
            //find fastest path between start and destination
            Pathfinding.NNConstraint walkableConstraint = Pathfinding.NNConstraint.Default;
            walkableConstraint.constrainWalkability = true;
            Pathfinding.GraphNode startNode = AstarPath.active.GetNearest(transform.position, walkableConstraint).node;
            Pathfinding.GraphNode destinationNode = AstarPath.active.GetNearest(destination.position, walkableConstraint).node;

            //set destinations
            if (Pathfinding.PathUtilities.IsPathPossible(startNode, destinationNode) == true)
            {
                aiSetter.target = destination;
            }
        }
        else
        {
            catAnimator.SetBool("Idle", true);
        }
        // Null here means the cat is idle with nothing to reach, so hunger and thirst start
        // draining. The early return when no filled bowls exist skips this step.
        if (destination == null)
        {
            hungerAndthirst.starveAndThirst = true;
        }
    }
    private void OnPathComplete(Pathfinding.Path path)
    {
        if (path != null && !path.error)
        {
            // A valid path was found from startPoint to destinationPoint
            // Set the AI destination to the destination point
            Debug.Log("gp");
            aiSetter.target = destination;
        }
        else
        {
            // No valid path found, handle the situation accordingly (e.g., display a message)
            Debug.LogWarning("No valid path found between the starting position and the destination.");
        }
    }

    /// <summary>
    /// Any trigger contact suspends poop checks. OnTriggerExit2D clears the flag whenever any
    /// collider leaves.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        Overlapping = true;
        if (collision.gameObject.tag == "Person") // cat will collide into person if set near person
        {
            // Only a berserk cat touching a Person ends the game; it is then frozen by clearing
            // LocationSecured.
            if (beserkCat.isBeserk == true) //check if the cat is beserk.
            {
                Debug.Log("Collision with person: Game Over");
                catAnimator.SetBool("Collision", true);
                GameObject.Find("Ui").GetComponent<WinOrLose>().Lose();
                LocationSecured = false; //freeze cat
            }
        }
        else
        {
            Debug.Log("unknown object collision");
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Overlapping = false;
    }

    /// <summary>
    /// The meal lasts a time based on the spawn hunger value. Afterwards the bowl (destination's
    /// parent) either becomes contamination that starts the PestAttraction countdown, or returns to
    /// Default as an empty bowl with MoveUnfilled enabled.
    /// </summary>
    public IEnumerator Eat() // pauses code while the cat eats, duration is based on how hungry theyre
    {

        //use getEatingDuration to get how how empty bowl. this can be the seconds the cat is eating for
        float eatingDuration = hungerAndthirst.getEatingDuration();
        Debug.Log(eatingDuration);
        catAnimator.SetBool("Eating", true);
        yield return new WaitForSeconds(eatingDuration);
        catAnimator.SetBool("Eating", false);
        //set boolean now that theyve eaten
        hasCatAte = true;

        //random odds of contamination of the bowl
        int randomNumber = UnityEngine.Random.Range(0, Odds);
        // Get the SpriteRenderer component
        SpriteRenderer spriteRenderer = destination.transform.parent.GetComponent<SpriteRenderer>();
        if (randomNumber == Odds - 1)
        {
            destination.transform.parent.gameObject.layer = LayerMask.NameToLayer("Contamination");
            spriteRenderer.sprite = GlobalSpriteStorage.contaminatedFoodBowl;
            destination.transform.parent.gameObject.GetComponent<PestAttraction>().pestArrival = true;
        }
        else
        {
            destination.transform.parent.gameObject.layer = LayerMask.NameToLayer("Default");
            spriteRenderer.sprite = GlobalSpriteStorage.emptyFoodBowl;
            destination.parent.gameObject.GetComponent<MoveUnfilled>().enabled = true;
        }
        // Cleared before ChooseDestination, so a cat with nothing left to reach ends with a null
        // destination and starts starving.
        destination = null;
        ChooseDestination();
    }
    /// <summary>
    /// Resetting the layer releases the reservation in every case. A full bowl can drop to half and
    /// be retagged filledWaterBowls, which offers it to cats again. A half bowl, or a failed roll,
    /// empties it.
    /// </summary>
    public IEnumerator Drink() // pauses code while the cat drinks, duration is based on how thirsty theyre
    {
        //use getDrinkingDuration to get how how empty bowl. this can be the seconds the cat is drinking for
        float drinkingDuration = hungerAndthirst.getDrinkingDuration();
        catAnimator.SetBool("Drinking", true);
        yield return new WaitForSeconds(drinkingDuration);
        //set boolean now that theyve drank
        catAnimator.SetBool("Drinking", false);
        hasCatDrank = true;
        int randomNumber = UnityEngine.Random.Range(0, 6);
        SpriteRenderer spriteRenderer = destination.transform.parent.GetComponent<SpriteRenderer>();
        destination.transform.parent.gameObject.layer = LayerMask.NameToLayer("Default");
        if (randomNumber <= waterOdds)
        {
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
            spriteRenderer.sprite = GlobalSpriteStorage.emptyWaterBowl;
            destination.parent.gameObject.GetComponent<MoveUnfilled>().enabled = true;
        }
        destination = null;
        ChooseDestination();
    }
}
