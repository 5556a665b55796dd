/*
 * Turns a cat into a berserk chaser. While the cat has no secured location, is not eating or
 * drinking, has neither eaten nor drunk, and either the hunger or thirst fill is at zero, a
 * countdown runs. When the countdown runs out, a coroutine waits for any object tagged Person and
 * points the cat's CatMovement at it. Any other state resets the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeserkCat : MonoBehaviour
{
    public HungerAndThirst hungerAndThirst;
    private SpriteRenderer catSpriteRenderer;
    private CatMovement catMovement;
    public Animator anim;
    private GameObject target;

    [Header("Beserk Conditions")]
    public float timeUntilBeserk;
    /// <summary>
    /// Copied from timeUntilBeserk in Start, so the countdown can be restored each time the cat
    /// stops qualifying.
    /// </summary>
    private float beserkDelay; //the countdown's starting value
    public bool isBeserk; //if the cat is berserk

    private void Start()
    {
        catSpriteRenderer = GetComponent<SpriteRenderer>();
        catMovement = GetComponent<CatMovement>();
        beserkDelay = timeUntilBeserk;
    }
    private void Update()
    {
        // Only an idle cat that has neither eaten nor drunk counts down. For example, with
        // timeUntilBeserk at 5, five seconds of such frames with an empty bar trigger the search.
        if (catMovement.LocationSecured == false && isBeserk == false && anim.GetBool("Eating") == false && anim.GetBool("Drinking") == false && !catMovement.hasCatAte && !catMovement.hasCatDrank)
        {
            if (hungerAndThirst.thirstImage.fillAmount <= 0 || hungerAndThirst.hungerImage.fillAmount <= 0)
            {
                timeUntilBeserk -= Time.deltaTime;
                if (timeUntilBeserk <= 0)
                {
                    StartCoroutine(FindAndBerserk());
                }
            }
            
        }
        else
        {
            timeUntilBeserk = beserkDelay;
        }
        // Once berserk, a lost target, such as a destroyed person, starts the search again.
        if(isBeserk == true && target == null)
        {
            StartCoroutine(FindAndBerserk());
        }
    }
    private IEnumerator FindAndBerserk() //it searches for a person and then berserks
    {
        // Stopping CatMovement's coroutines halts any pending Eat or Drink, so it cannot later
        // overwrite the new destination.
        catMovement.StopAllCoroutines();
        
        target = GameObject.FindGameObjectWithTag("Person"); // Set the person as the destination
        // Polls every half second until a Person exists.
        while (target == null)
        {
            yield return new WaitForSeconds(0.5f);
            target = GameObject.FindGameObjectWithTag("Person");
        }
        anim.SetBool("Idle", false);
        anim.SetBool("Berserk", true);
        catSpriteRenderer.sprite = GlobalSpriteStorage.beserkingCat;
        catMovement.destination = target.transform;
        catMovement.aiSetter.target = target.transform;
        catMovement.speed = 1f;
        // Setting LocationSecured lets CatMovement's FixedUpdate steer toward the person, and it
        // keeps Update's countdown branch off.
        catMovement.LocationSecured = true;
        isBeserk = true;
    }
}
