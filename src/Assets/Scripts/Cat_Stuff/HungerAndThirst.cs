using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the spawn hunger and thirst values (0 to 100), drives both bars, and sends the cat to the
/// exit unsatisfied once the bars run out.
/// </summary>
public class HungerAndThirst : MonoBehaviour
{
    [Header("Satisfaction value")]
    
    public float hunger; //0 - 100, 100 being full 0 being empty
    public float thirst; // how theyre measured is how much bowl they emptied outside of the bars
    public CatMovement catMovement;
    /// <summary>
    /// Candidate spawn values; 100 or more means already full. If it is empty, Start does nothing
    /// and the cat never picks a destination.
    /// </summary>
    public float[] randomRange;
    private int randomIndex;

    public bool starveAndThirst;
    public bool unsatisfied;

    [Header("Eating/drinking")]
    public float TimeTaken; //How long cat will eat for. 
    public float MaxTimeTaken = 5.0f; // maximum time that the cats can spend eating, a full cat to a 100% empty cat
    private float Timer;
    public bool ConsumingFood;
    public bool ConsumingWater;

    [Header("How quickly they starve/get thirsty")]
    [SerializeField]
    private float hungerRate = 1f;
    [SerializeField]
    private float thirstRate = 1f;
    [SerializeField]
    private float timeToEmptyFoodOrThirstBar = 40f;

    [Header("Hunger/Thirst bar")]
    public Image thirstImage;
    public Image hungerImage;
    private float currentFillAmount;    //the fillamount of food when the eating starts, which will lerp towards the full amount after eating
    float timeCheck = 0;

    [SerializeField]
    private bool tutorialActive;
    void Start()
    {
        //allocate first value for the random static hunger and thrist bars
        if (randomRange.Length != 0)
        {
            randomIndex = UnityEngine.Random.Range(0, randomRange.Length);
            hunger = randomRange[randomIndex];
            randomIndex = UnityEngine.Random.Range(0, randomRange.Length);
            thirst = randomRange[randomIndex];

            //do another random search for oen of the random numbers if both numbers are over 100, just so that the cats arent full all the time away from the scene
            while (thirst >= 100 && hunger >= 100)
            {
                randomIndex = UnityEngine.Random.Range(0, randomRange.Length);
                hunger = randomRange[randomIndex];
                randomIndex = UnityEngine.Random.Range(0, randomRange.Length);
                thirst = randomRange[randomIndex];
            }
            //if thirst rng number is greater than 100. that means they are full and do not want to drink the water
            if (thirst >= 100) { catMovement.hasCatDrank = true; }
            if (hunger >= 100) { catMovement.hasCatAte = true; }

            //adjust the fill amounts of the hunger and thist rbars correspinding to the rng random numbers
            thirstImage.fillAmount = thirst / 100 * 1; //1 is max fill, 0 is no fill
            hungerImage.fillAmount = hunger / 100 * 1;

            if (!tutorialActive)
            {
                catMovement.ChooseDestination();
            }
        }
    }

    void Update()
    {
        CheckEatingDrinking();
        DecreaseHungerThirst();
    }
    private void DepleteHungerBar(Image image)
    {
        float currentFill = image.fillAmount;
        // A full bar empties in timeToEmptyFoodOrThirstBar / rate seconds: 40 s at rate 1, 20 s at
        // rate 2.
        float fillRate = 1f / timeToEmptyFoodOrThirstBar;
        float newFillAmount = Mathf.Clamp01(currentFill - fillRate * Time.deltaTime * hungerRate);
        image.fillAmount = newFillAmount;
        
    }

    private void DepleteThirstBar(Image image)
    {
        float currentFill = image.fillAmount;
        float fillRate = 1f / timeToEmptyFoodOrThirstBar;
        float newFillAmount = Mathf.Clamp01(currentFill - fillRate * Time.deltaTime * thirstRate);
        image.fillAmount = newFillAmount;
        timeCheck += Time.deltaTime;
    }

    public float getEatingDuration()
    {
        currentFillAmount = hungerImage.fillAmount;
        // Uses the spawn value, not the current bar. Hunger 40 with MaxTimeTaken 5 gives 5 * 0.6 =
        // 3 s; hunger of 100 or more gives 0 or less.
        TimeTaken = MaxTimeTaken * (1 - (hunger / 100)); //taken direct from the 0 - 100 value, no lerping value involved
        ConsumingFood = true;
        return TimeTaken;
    }

    public float getDrinkingDuration()
    {
        currentFillAmount = thirstImage.fillAmount;
        TimeTaken = MaxTimeTaken * (1 - (thirst / 100)); //taken direct from the 0 - 100 value, no lerping value involved
        ConsumingWater = true;
        return TimeTaken;
    }

    /// <summary>
    /// Lerps the bar from its fill at the start of the meal up to full over TimeTaken. Food and
    /// water share one Timer, and food is handled first.
    /// </summary>
    private void CheckEatingDrinking()
    {
        //eating situation
        if (ConsumingFood)
        {
            Timer += Time.deltaTime;
            float normalizedTime = Mathf.Clamp01(Timer / TimeTaken);
            float newFillAmount = Mathf.Lerp(currentFillAmount, 1f, normalizedTime);
            hungerImage.fillAmount = newFillAmount;
            //if the normalized time is at the limit of 1 (complete), then we know the timer has completed
            if (normalizedTime >= 1f)
            {
                ConsumingFood = false;
                Timer = 0f;
            }
        }
        //drinking situation
        else if (ConsumingWater)
        {
            Timer += Time.deltaTime;
            float normalizedTime = Mathf.Clamp01(Timer / TimeTaken);
            float newFillAmount = Mathf.Lerp(currentFillAmount, 1f, normalizedTime);
            thirstImage.fillAmount = newFillAmount;
            //if the normalized time is at the limit of 1 (complete), then we know the timer has completed
            if (normalizedTime >= 1f)
            {
                ConsumingWater = false;
                Timer = 0f;
            }
        }
    }

    /// <summary>
    /// Runs only while ChooseDestination has left the cat idle, and never in the tutorial. A bar
    /// that is exactly full is left untouched.
    /// </summary>
    private void DecreaseHungerThirst()
    {
        if (starveAndThirst)
        {
            if(!tutorialActive)
            {
                if (hungerImage.fillAmount < 1f)
                {
                    DepleteHungerBar(hungerImage);
                }

                if (thirstImage.fillAmount < 1f)
                {
                    DepleteThirstBar(thirstImage);
                }

                //if the hunger, thirst, or if only one has eaten but is starving or thirsty(or vice versa), then the cat leaves unsatisfied
                if ((hungerImage.fillAmount <= 0 && thirstImage.fillAmount <= 0) ||
                    (catMovement.hasCatAte == true && thirstImage.fillAmount <= 0 ||
                    catMovement.hasCatDrank == true && hungerImage.fillAmount <= 0))
                {
                    starveAndThirst = false;
                    catMovement.LocationSecured = true;
                    catMovement.destination = catMovement.exit;
                    catMovement.aiSetter.target = catMovement.destination;
                    unsatisfied = true;
                    catMovement.catAnimator.SetBool("Idle", false);
                }
            }
        }
    }
}
