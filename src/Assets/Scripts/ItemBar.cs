/*
 * Lets the player carry an item chosen from a UI button and use it in the world. Each frame the
 * cursor becomes a world point and a zero-length 2D raycast, and both go to OnObjectClick. With
 * nothing selected, OnObjectClick reads the EventSystem's selected button and spawns the matching
 * prefab at the cursor. While something is selected, the spawned item follows the cursor, and a
 * left click either pours food or water into a matching empty bowl or drops a carried bowl.
 * Pouring runs PlayAnim, which blocks input through clicked for 1.5 seconds and then clears the
 * selection, and GetCatsToCome sends idle cats toward the bowl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemBar : MonoBehaviour
{
    public GameObject bowl;
    public GameObject water;
    public GameObject waterbottle;
    public GameObject foodbag;
    /// <summary>
    /// The UI button whose tag chose the carried item; while it is non-null, OnObjectClick moves
    /// selectedItem instead of reading a new selection.
    /// </summary>
    public GameObject selectedObject;
    /// <summary>
    /// The button that last spawned an item; a selected button equal to it spawns nothing, and
    /// resetting this to null lets the same button spawn again.
    /// </summary>
    public GameObject check;

    public GameObject selectedItem;
    public string hold;
    public GameObject childObjects;
    public GameObject listOfCats;

    public bool placed;
    /// <summary>
    /// True while PlayAnim runs; OnObjectClick returns early, so the item stays where the animation
    /// started.
    /// </summary>
    public bool clicked;

    public Destroy Destruction;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {
        Vector2 mousePos =
        Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A raycast with a zero direction only reports the collider under the cursor point, so it
        // works as a point query.
        RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);
        OnObjectClick(hit, mousePos);
    }

    /// <summary>
    /// The parameter shadows the field of the same name, so the object destroyed is the one passed
    /// in, even if the field changes during the wait.
    /// </summary>
    public IEnumerator PlayAnim(GameObject selectedItem)
    {
        clicked = true;
        selectedItem.transform.position += Vector3.up / 2;
        selectedItem.GetComponent<Animator>().SetBool("AnimActive", true);
        yield return new WaitForSeconds(1.5f);
        // Clearing selectedObject and check after the wait puts OnObjectClick back to reading the
        // UI selection on the next frame.
        selectedObject = null;
        Destroy(selectedItem);
        check = null;
        clicked = false;
    }
    public void OnObjectClick(RaycastHit2D hit, Vector2 raycastOrigin)
    {

        if (selectedObject != null)
        {
            if (clicked)
            {
                return;
            }
            // The carried item tracks the cursor every frame until a click resolves it.
            selectedItem.transform.position = raycastOrigin;
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log("Clicking");
                // Food only counts when it is dropped onto an object still tagged FoodBowl. The
                // foodbag's collider was disabled at spawn, so the raycast finds the bowl under
                // it.
                if (selectedObject.tag == "Food" && hit.collider != null && hit.collider.gameObject.tag == "FoodBowl")
                {
                    GameObject interactedObject = hit.collider.gameObject;
                    if (hit.collider.gameObject.tag == "FoodBowl")
                    {
                        StartCoroutine(PlayAnim(selectedItem));
                        interactedObject.GetComponent<SpriteRenderer>().sprite = GlobalSpriteStorage.fullFoodBowl;
                        // Retagging stops a filled bowl from being filled again, because the test
                        // above only matches FoodBowl.
                        interactedObject.tag = "filledFoodBowls";
                        GetCatsToCome();
                    }
                }      
                else if (selectedObject.tag == "Water" && hit.collider != null && hit.collider.gameObject.tag == "WaterBowl")
                {
                    GameObject interactedObject = hit.collider.gameObject;
                    if (hit.collider.gameObject.tag == "WaterBowl")
                    {
                        StartCoroutine(PlayAnim(selectedItem));
                        interactedObject.GetComponent<SpriteRenderer>().sprite = GlobalSpriteStorage.fullWaterBowl;
                        interactedObject.tag = "filledWaterBowls";
                        GetCatsToCome();
                    }

                } else if(selectedObject.tag == "CatBowlUI" || selectedObject.tag == "WaterBowlUI") 
                {
                    // A carried bowl is set down by any left click: the selection clears, but
                    // selectedItem stays where the cursor left it.
                    selectedObject = null;
                    check = null;
                    clicked = false;
                }

            }

        }

        else
        {
            // Outside carrying mode, the EventSystem's selected object is read fresh each frame.
            selectedObject =
    UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            // Skipping the button stored in check stops a button that is still selected from
            // spawning a new copy every frame.
            if (selectedObject != null && selectedObject != check)
            {
                if (selectedObject.tag == "WaterBowlUI")
                {
                    selectedItem = Instantiate(water, raycastOrigin, Quaternion.identity);
                    check = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                    clicked = false;
                }
                else if (selectedObject.tag == "CatBowlUI")
                {
                    selectedItem = Instantiate(bowl, raycastOrigin, Quaternion.identity);
                    check = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                    clicked = false;
                }
                else if (selectedObject.tag == "Food")
                {
                    selectedItem = Instantiate(foodbag, raycastOrigin, Quaternion.identity);
                    // Disabling the collider stops the raycast from hitting the held foodbag
                    // instead of the bowl under it.
                    selectedItem.GetComponent<BoxCollider2D>().enabled = false;
                    check = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                    clicked = false;
                }
                else if (selectedObject.tag == "Water")
                {
                    selectedItem = Instantiate(waterbottle, raycastOrigin, Quaternion.identity);
                    selectedItem.GetComponent<BoxCollider2D>().enabled = false;
                    check = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                    clicked = false;
                }
                else
                {
                    // A selection with none of the known tags is dropped, so carrying mode stays
                    // off.
                    selectedObject = null;
                }
            }
        }
    }

    void GetCatsToCome()
    {
        // GetComponentsInChildren includes the parent's own Transform and all deeper descendants.
        // That is why the list object itself is skipped and objects without CatMovement are passed
        // over.
        foreach (Transform catPos in listOfCats.GetComponentsInChildren<Transform>())
        {
            if(catPos.gameObject != listOfCats)
            {
                CatMovement catMove = catPos.gameObject.GetComponent<CatMovement>();
                // Every object with CatMovement is expected to also carry HungerAndThirst, because
                // its flags are read below without a null check.
                HungerAndThirst catHunger = catPos.gameObject.GetComponent<HungerAndThirst>();
                BeserkCat isCatBeserk = catPos.gameObject.GetComponent<BeserkCat>();

                if (catMove != null)
                {
                    // checking purposes
                    if (catMove.destination != null)
                    {
                        Debug.Log(catMove.LocationSecured + " " + catMove.destination.gameObject.name);

                    }
                    if (!catHunger.ConsumingFood && !catHunger.ConsumingWater)
                    {
                        // Since && binds tighter than ||, a cat is redirected when it has no
                        // secured spot, or when its secured destination is named StandInFoodBowl
                        // or StandInWaterBowl; those two tests read destination, so it must be
                        // set.
                        if (!catMove.LocationSecured || catMove.LocationSecured && catMove.destination.gameObject.name == "StandInFoodBowl" || catMove.LocationSecured && catMove.destination.gameObject.name == "StandInWaterBowl")
                        {
                            catMove.ChooseDestination();
                        }
                    }
                }
            }
        }
    }
}
