/*
 * Runs a toolbar where a button loads an item by id (0 foodbag, 1 waterbottle, 2 bowl, 3 water, 4
 * trashcan) that then follows the cursor until a click resolves it. Update drags the held item
 * and, on a left click while clicked is set, calls PlaceItem, which raycasts at the cursor and
 * applies the rule for itemId. Food and water are poured into matching empty bowls, bowls are set
 * down on free space, and the trashcan deletes what it is clicked on. A refused placement is
 * logged and the item stays held. Pouring animates at the bowl's FillSpace child, marks the bowl
 * filled and calls GetCatsToCome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToolBarNew : MonoBehaviour
{
    public GameObject bowl;
    public GameObject water;
    public GameObject waterbottle;
    public GameObject foodbag;
    public GameObject trashcan;
    /// <summary>
    /// Id of the last item LoadItem created; a different new id, or an item still held, makes
    /// LoadItem destroy selectedItem first.
    /// </summary>
    public int check;

    public GameObject selectedItem;
    public string hold;
    public GameObject childObjects;
    public GameObject listOfCats;

    public bool placed;
    /// <summary>
    /// True while an item is held; Update drags the item and handles clicks only while it is set.
    /// </summary>
    public bool clicked;

    public int itemId;

    void Update()
    {
        // The body of MoveItem runs before its first yield, inside StartCoroutine, so the drag
        // happens this frame ahead of the click check.
        StartCoroutine(MoveItem());

        if (Input.GetMouseButtonDown(0) && clicked)
        {
            PlaceItem();
        }
    }

    public IEnumerator MoveItem()
    {
        if (clicked && selectedItem != null)
        {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            selectedItem.transform.position = mousePos;
            yield return null;
        }
    }

    public IEnumerator PlayAnim(GameObject selectedItem, GameObject hold)
    {
        selectedItem.transform.position = hold.transform.Find("FillSpace").position;
        // StartCoroutine runs this far before returning to PlaceItem, so dragging stops at once
        // and the item stays at the bowl's FillSpace while it animates for 1.5 seconds.
        clicked = false;
        selectedItem.GetComponent<Animator>().SetBool("AnimActive", true);
        yield return new WaitForSeconds(1.5f);
        Destroy(selectedItem);

    }

    public void SwitchItem()
    {
        Destroy(selectedItem);
    }


    public void PlaceItem()
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);

        switch (itemId)
        {
            case 0:
                // Food is accepted only by an object still tagged FoodBowl on the Default layer;
                // because the carried item's collider is disabled, the raycast reaches the bowl
                // beneath it.
                if (hit.collider != null && hit.collider.gameObject.tag == "FoodBowl" && hit.collider.gameObject.layer == LayerMask.NameToLayer("Default"))
                {
                    GameObject interactedObject = hit.collider.gameObject;
                    // Disabling MoveUnfilled means the filled bowl can no longer be picked up.
                    interactedObject.GetComponent<MoveUnfilled>().enabled = false;

                    StartCoroutine(PlayAnim(selectedItem, interactedObject));
                    interactedObject.GetComponent<SpriteRenderer>().sprite = GlobalSpriteStorage.fullFoodBowl;
                    // Retagging stops a second pour, since this case only matches FoodBowl.
                    interactedObject.tag = "filledFoodBowls";
                    GetCatsToCome();
                }
                else
                {
                    Debug.Log("Cannot place at this location");
                }
                break;

            case 1:
                if (hit.collider != null && hit.collider.gameObject.tag == "WaterBowl" && hit.collider.gameObject.layer == LayerMask.NameToLayer("Default"))
                {

                    GameObject interactedObject = hit.collider.gameObject;
                    interactedObject.GetComponent<MoveUnfilled>().enabled = false;

                    StartCoroutine(PlayAnim(selectedItem, interactedObject));
                    interactedObject.GetComponent<SpriteRenderer>().sprite = GlobalSpriteStorage.fullWaterBowl;
                    interactedObject.tag = "filledWaterBowls";
                    GetCatsToCome();
                }
                else
                {
                    Debug.Log("Cannot place at this location");
                }
                break;

            case 2:
                // A bowl is set down only on empty space or on an object tagged Screen; anything
                // else is refused and the bowl stays on the cursor.
                if (hit.collider == null || hit.collider.gameObject.tag == "Screen")
                {
                    // Re-enabling the collider and MoveUnfilled lets the bowl be clicked and
                    // carried again, and nulling selectedItem keeps a later LoadItem from
                    // destroying it.
                    selectedItem.GetComponent<BoxCollider2D>().enabled = true;
                    selectedItem.GetComponent<MoveUnfilled>().enabled = true;
                    selectedItem = null;
                    clicked = false;
                }
                else
                {
                    Debug.Log("Cannot place at this location");
                }
                break;

            case 3:
                if (hit.collider == null || hit.collider.gameObject.tag == "Screen")
                {
                    selectedItem.GetComponent<BoxCollider2D>().enabled = true;
                    selectedItem.GetComponent<MoveUnfilled>().enabled = true;
                    selectedItem = null;
                    clicked = false;
                }
                else
                {
                    Debug.Log("Cannot place at this location");
                }
                break;

            case 4:
                // Trashcan cases: an empty spot or an Immortal object discards the trashcan. An
                // object on the selected layer, or on Contamination without the Pests tag, leaves
                // everything as it was. Any other hit destroys both the object and the trashcan.
                if(hit.collider != null && hit.collider.gameObject.layer != LayerMask.NameToLayer("Immortal"))
                {
                    if (hit.collider.gameObject.layer != LayerMask.NameToLayer("selected") && (hit.collider.gameObject.layer != LayerMask.NameToLayer("Contamination") || (hit.collider.gameObject.layer == LayerMask.NameToLayer("Contamination") && hit.collider.CompareTag("Pests"))))
                    {
                        Destroy(hit.collider.gameObject);
                        Destroy(selectedItem);
                        clicked = false;
                    }
                } else
                {
                    Destroy(selectedItem);
                    clicked = false;

                }



                break;
        }
    }

    public void LoadItem(int id)
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        itemId = id;

        // Destroying the old item when the tool changes or one is still held keeps a single item
        // on the cursor. Reloading the same id after a finished placement skips this.
        if (check != itemId || clicked)
        {
            SwitchItem();
        }

        // An id outside 0 to 4 spawns nothing, though itemId already holds it.
        switch (id)
        {
            case 0:
                selectedItem = Instantiate(foodbag, mousePos, Quaternion.identity);
                selectedItem.GetComponent<BoxCollider2D>().enabled = false;
                clicked = true;
                check = 0;
                break;

            case 1:
                selectedItem = Instantiate(waterbottle, mousePos, Quaternion.identity);
                selectedItem.GetComponent<BoxCollider2D>().enabled = false;
                clicked = true;
                check = 1;
                break;

            case 2:
                selectedItem = Instantiate(bowl, mousePos, Quaternion.identity);
                selectedItem.GetComponent<BoxCollider2D>().enabled = false;
                // MoveUnfilled is off while carried so the bowl's own click handler stays idle;
                // PlaceItem turns it back on when the bowl is set down.
                selectedItem.GetComponent<MoveUnfilled>().enabled = false;
                clicked = true;
                check = 2;
                break;

            case 3:
                selectedItem = Instantiate(water, mousePos, Quaternion.identity);
                selectedItem.GetComponent<BoxCollider2D>().enabled = false;
                selectedItem.GetComponent<MoveUnfilled>().enabled = false;
                clicked = true;
                check = 3;
                break;

            case 4:
                selectedItem = Instantiate(trashcan, mousePos, Quaternion.identity);
                selectedItem.GetComponent<BoxCollider2D>().enabled = false;
                clicked = true;
                check = 4;
                break;
        }
    }

    public void GetCatsToCome()
    {
        // GetComponentsInChildren returns the parent's Transform and every deeper descendant, so
        // the list object is skipped and children without CatMovement are ignored.
        foreach (Transform catPos in listOfCats.GetComponentsInChildren<Transform>())
        {
            if (catPos.gameObject != listOfCats)
            {
                CatMovement catMove = catPos.gameObject.GetComponent<CatMovement>();
                // Any object with CatMovement is expected to carry HungerAndThirst too, since its
                // flags are read without a null check.
                HungerAndThirst catHunger = catPos.gameObject.GetComponent<HungerAndThirst>();

                if (catMove != null)
                {
                    // checking purposes
                    if (catMove.destination != null)
                    {
                        Debug.Log(catMove.LocationSecured + " " + catMove.destination.gameObject.name);

                    }
                    if (!catHunger.ConsumingFood && !catHunger.ConsumingWater)
                    {
                        // With && binding tighter than ||, a cat re-chooses when it has no secured
                        // spot, or when its secured destination is named StandInFoodBowl or
                        // StandInWaterBowl; those tests read destination, so it must be set.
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
