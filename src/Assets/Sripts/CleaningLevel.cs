/*
 * Runs a step-by-step feeding and cleaning tutorial as a state machine, where whichever prompt
 * object is active is the current step. Each step method hides the current prompt, shows the next
 * one and changes which toolbar buttons can be pressed. Update polls the scene every frame for the
 * condition that ends the active step. The timed steps share one timer: Wait sets waitOver after a
 * delay, and the running flag stops a second timer from starting while one is pending.
 * StartTutorial opens the first step, and gameStart leaves the tutorial by unlocking every button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CleaningLevel : MonoBehaviour
{
    /// <summary>
    /// The indices are fixed step numbers: promptList[n] is shown during step n, and the buttonList
    /// and clickList entries are tied to particular steps, so reordering any list in the inspector
    /// changes which step uses which object.
    /// </summary>
    [SerializeField] private List<GameObject> promptList = new List<GameObject>();
    [SerializeField] private List<Button> buttonList = new List<Button>();
    [SerializeField] private List<GameObject> clickList = new List<GameObject>();
    [SerializeField] private CatCountAndSpawner catSpawner;
    [SerializeField] private ToolBar toolBar;
    [SerializeField] private CatMovement catMovement;
    
    [SerializeField] private ExtraCleaningTools extraCleaningTools;
    [SerializeField] private GameObject poop;
    [SerializeField] private GameObject cat;
    [SerializeField] private GameObject screen;
    [SerializeField] private GameObject poopHold;

    /// <summary>
    /// waitOver and running are shared by every timed step. Only one prompt is active at a time, so
    /// one pair is enough, but each step must clear both flags before the next step's timer can
    /// start.
    /// </summary>
    [SerializeField] private bool waitOver = false;
    [SerializeField] private bool running = false;

    void Start()
    {
        StartCoroutine(StartTutorial());
    }

    void Update()
    {
        // Step 1 ends once any FoodBowl-tagged object exists and the toolbar is not mid-click.
        // PlaceFoodBowl, which opens step 1, is public and is not called from here.
        if(promptList[1].activeSelf && (GameObject.FindGameObjectsWithTag("FoodBowl")).Length != 0 && !toolBar.clicked)
        {
            PlaceFood();
        }

        // Step 2 needs at least two filled food bowls. The cats are called every frame while the 3
        // second timer runs, and the tutorial then moves on to cleaning.
        if(promptList[2].activeSelf && (GameObject.FindGameObjectsWithTag("filledFoodBowls")).Length > 1 && !toolBar.clicked)
        {
            toolBar.GetCatsToCome();
            // The timer starts only when neither flag is set, so only one Wait coroutine runs at a
            // time instead of one per frame.
            if(!waitOver && !running)
            {
                StartCoroutine(Wait(3f));
                running = true;
            }
            
            if(waitOver)
            {
                waitOver = false;
                running = false;
                swapToClean();
            }
        }

        // The poop is spawned at the position of the first Cat-tagged object and kept in poopHold.
        // cleanPoop hides prompt 3 in the same frame, so the poop spawns only once.
        if(promptList[3].activeSelf && extraCleaningTools.Swapped)
        {
            cat = GameObject.FindGameObjectWithTag("Cat");
            poopHold = Instantiate(poop, cat.transform.position, Quaternion.identity);
            cleanPoop();
        }

        // Once the spawned object is destroyed, poopHold compares equal to null. This step
        // therefore waits for the player to clean it up, then waits 3 more seconds.
        if(promptList[4].activeSelf && poopHold == null)
        {
            if(!waitOver && !running)
            {
                running = true;
                StartCoroutine(Wait(3f));
            }
            
            if(waitOver)
            {
                waitOver = false;
                running = false;
                cleanMess();
            }
        }

        if(promptList[5].activeSelf)
        {
            if(!waitOver && !running)
            {
                running = true;
                StartCoroutine(Wait(3f));
            }
            
            // Here waitOver stays true until the first FoodBowl leaves the Contamination layer.
            // The check repeats every frame without restarting the timer, because a true waitOver
            // blocks a new Wait.
            if(waitOver)
            {
                running = false;
                    if(GameObject.FindGameObjectsWithTag("FoodBowl")[0].gameObject.layer != LayerMask.NameToLayer("Contamination"))
                    {
                        waitOver = false;
                        swapToBowls();
                    }
            }
        }

        // Step 6 waits until the extra cleaning tool is swapped back before it starts its 3 second
        // timer.
        if(promptList[6].activeSelf && !extraCleaningTools.Swapped)
        {
            if(!waitOver && !running)
            {
                running = true;
                StartCoroutine(Wait(3f));
            }
            
            if(waitOver)
            {
                waitOver = false;
                running = false;
                placeWaterBowl();
            }
        }

        if(promptList[7].activeSelf && (GameObject.FindGameObjectsWithTag("WaterBowl")).Length != 0 && !toolBar.clicked)
        {
            placeWaterBottle();
        }

        if(promptList[8].activeSelf && (GameObject.FindGameObjectsWithTag("filledWaterBowls")).Length > 1 && !toolBar.clicked)
        {
            toolBar.GetCatsToCome();
            // The cat object stored in step 3 is paused during the stagnant-water steps, and step
            // 10 unpauses it.
            cat.GetComponent<CatMovement>().catPaused = true;
            if(!waitOver && !running)
            {
                running = true;
                StartCoroutine(Wait(3f));
            }
            
            if(waitOver)
            {
                running = false;
                waitOver = false;
                swapToClean2();
            }
        }

        if(promptList[9].activeSelf && extraCleaningTools.Swapped)
        {
            cleanStagnant();
        }

        if(promptList[10].activeSelf)
        {
            if(!waitOver && !running)
            {
                running = true;
                StartCoroutine(Wait(3f));
            }
            
            if(waitOver)
            {
                running = false;
                // This follows the same pattern as step 5. The tutorial ends only after the first
                // filledWaterBowls object is off the Contamination layer; the cat is then released
                // and picks a new destination.
                if(GameObject.FindGameObjectsWithTag("filledWaterBowls")[0].gameObject.layer != LayerMask.NameToLayer("Contamination"))
                    {
                        cat.GetComponent<CatMovement>().catPaused = false;
                        cat.GetComponent<CatMovement>().ChooseDestination();
                        waitOver = false;
                        endTutorial();
                    }
            }
        }
    }

    /// <summary>
    /// Waits 3 seconds before spawning the first cat and showing the first prompt.
    /// </summary>
    IEnumerator StartTutorial()
    {
        yield return new WaitForSeconds(3);
        catSpawner.SpawnCat();
        promptList[0].SetActive(true);
    }

    /// <summary>
    /// Sets waitOver after the given number of seconds. Callers clear both flags themselves once
    /// they act on it.
    /// </summary>
    IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        waitOver = true;
    }

    /// <summary>
    /// Public entry into step 1. Each step method below swaps one prompt for the next and moves
    /// button access; for example, PlaceFood turns off buttonList[2] and turns on buttonList[0].
    /// </summary>
    public void PlaceFoodBowl()
    {
        promptList[0].SetActive(false);
        buttonList[2].interactable = true;
        promptList[1].SetActive(true);
        clickList[0].SetActive(true);
    }

    public void PlaceFood()
    {
        promptList[1].SetActive(false);
        buttonList[2].interactable = false;
        promptList[2].SetActive(true);
        buttonList[0].interactable = true;
    }

    public void swapToClean()
    {
        clickList[0].SetActive(false);
        promptList[2].SetActive(false);
        buttonList[0].interactable = false;
        promptList[3].SetActive(true);
        buttonList[4].interactable = true;
    }

    /// <summary>
    /// clickList[1] stays visible through steps 4 and 5 and is hidden again by swapToBowls.
    /// </summary>
    public void cleanPoop()
    {
        promptList[3].SetActive(false);
        buttonList[4].interactable = false;
        promptList[4].SetActive(true);
        buttonList[6].interactable = true;
        clickList[1].SetActive(true);
    }

    public void cleanMess()
    {
        promptList[4].SetActive(false);
        buttonList[6].interactable = false;
        promptList[5].SetActive(true);
        buttonList[5].interactable = true;
    }

    private void swapToBowls()
    {
        clickList[1].SetActive(false);
        promptList[5].SetActive(false);
        buttonList[5].interactable = false;
        promptList[6].SetActive(true);
        buttonList[9].interactable = true;
    }

    private void placeWaterBowl()
    {
        clickList[2].SetActive(true);
        promptList[6].SetActive(false);
        buttonList[9].interactable = false;
        promptList[7].SetActive(true);
        buttonList[3].interactable = true;
    }

    public void placeWaterBottle()
    {
        promptList[7].SetActive(false);
        buttonList[3].interactable = false;
        promptList[8].SetActive(true);
        buttonList[1].interactable = true;
    }

    public void swapToClean2()
    {
        clickList[2].SetActive(false);
        promptList[8].SetActive(false);
        buttonList[1].interactable = false;
        promptList[9].SetActive(true);
        buttonList[4].interactable = true;
    }

    public void cleanStagnant()
    {
        clickList[3].SetActive(true);
        promptList[9].SetActive(false);
        buttonList[4].interactable = false;
        promptList[10].SetActive(true);
        buttonList[8].interactable = true;
    }

    /// <summary>
    /// Shows the final prompt, which only gameStart hides.
    /// </summary>
    public void endTutorial()
    {
        buttonList[8].interactable = false;
        clickList[3].SetActive(false);
        promptList[10].SetActive(false);
        promptList[11].SetActive(true);
    }

    /// <summary>
    /// Leaves tutorial mode: it hides the overlay screen and the final prompt, sets the cat spawn
    /// interval to 5, and makes every button interactable, including those the steps turned off.
    /// </summary>
    public void gameStart()
    {
        screen.SetActive(false);
        promptList[11].SetActive(false);
        catSpawner.interval = 5f;
        for(int x = 0; x < buttonList.Count; x++)
        {
            buttonList[x].interactable = true;
        }
    }
}
