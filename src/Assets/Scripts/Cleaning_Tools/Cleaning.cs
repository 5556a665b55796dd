using Pathfinding.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tool IDs: 0 broom for food bowls, 1 poop, 2 drain for water bowls. 99 turns the tool off, and
/// 100 (set after a use) matches no tool.
/// </summary>
public class Cleaning : MonoBehaviour
{
    public bool CleaningToolSelected;
    public int ActiveToolID;
    Vector3 startLinePos;
    public ToolBar toolbar;
    [SerializeField]
    GameObject selectedObject;
    [SerializeField]
    public bool btnOff;
    [SerializeField]
    private CleanlinessBar cleaningBar;

    void Update()
    {
        // A toolbar click deselects the cleaning tool. The remembered button is only cleared when
        // it has an Image.
        if (toolbar.clicked == true)
        {
            CleaningToolSelected = false;
            if (selectedObject != null)
            {
                Image objectImage = selectedObject.GetComponent<Image>();
                if (objectImage != null)
                {
                    objectImage.color = Color.white;
                    Debug.Log("white");
                    selectedObject = null;
                }
            }
        }
        if (Input.GetMouseButtonDown(0) && CleaningToolSelected)
        {
            Debug.Log("trigger");
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero); //object underneath mouse

            //if the object has triggered a boolean that is mean to become active by its tag, and the object hit isnt null, get translated to the clickable behaviours
            if (hit.collider != null && hit.collider.gameObject.layer == LayerMask.NameToLayer("Contamination"))
            {
                GameObject obj = hit.collider.gameObject;
                string name = hit.collider.gameObject.name;
                switch (ActiveToolID)
                {
                    case 0:
                        if(name.Contains("FoodBowl"))
                        {
                            // Objects tagged Pests can't be cleaned, but the click still uses up
                            // the selected tool below.
                            if (hit.collider.CompareTag("Pests") != true)
                            {
                                StartCoroutine(BroomCleaning(obj));
                                //once the food bowl object has been clicked, remove the layer and changer the sprite to indicate the food bowl is now empty/clean
                                obj.layer = LayerMask.NameToLayer("Default");
                                SpriteRenderer objRenderer = obj.GetComponent<SpriteRenderer>();
                                objRenderer.sprite = GlobalSpriteStorage.emptyFoodBowl;
                                obj.tag = "FoodBowl";
                                //if pest script is active, dont want score to be decreased by pest and cleaning, so get this script and cancel the pest container
                                PestAttraction pestAttr = obj.GetComponent<PestAttraction>();
                                if (pestAttr != null)
                                {
                                    // Stops PestAttraction from later taking a second penalty for
                                    // a bowl already cleaned.
                                    pestAttr.pestArrival = false;
                                }
                                //only add score here if the bowl clicked is a contaminated food bowl
                                cleaningBar.AddScore();
                            }
                            //if the contamination has pests on it, then you cannot get rid of it but the bowl is still up for grabs of if thats why its uncleanable
                        }
                        break;
                    case 1:
                        if (name.Contains("Poop"))
                        {
                            if (hit.collider.CompareTag("Pests") != true)
                            {
                                // The coroutine reads the poop's position before its first yield,
                                // so destroying the poop right after is fine.
                                StartCoroutine(PoopCleaning(obj));
                                Destroy(hit.collider.gameObject);
                                //only add score here if it is contaminated poop clicked
                                cleaningBar.AddScore();
                            }
                        }
                        break;
                    case 2:
                        if (name.Contains("WaterBowl"))
                        {
                            if (hit.collider.CompareTag("Pests") != true)
                            {
                                // DrainCleaning hides the bowl for 1 s. It runs on this component,
                                // so deactivating the bowl doesn't stop it.
                                StartCoroutine(DrainCleaning(obj));
                                obj.layer = LayerMask.NameToLayer("Default");
                                SpriteRenderer objRenderer = obj.GetComponent<SpriteRenderer>();
                                objRenderer.sprite = GlobalSpriteStorage.emptyWaterBowl;
                                obj.tag = "WaterBowl";
                                //if pest script is active, dont want score to be decreased by pest and cleaning, so get this script and cancel the pest container
                                WaterStagnation pestAttr = obj.GetComponent<WaterStagnation>();
                                if (pestAttr != null)
                                {
                                    pestAttr.pestArrival = false;
                                }
                                //only add score here if the bowl clicked is a contaminated water bowl
                                cleaningBar.AddScore();
                            }
                            //if the contamination has pests on it, then you cannot get rid of it but the bowl is still up for grabs of if thats why its uncleanable
                        }
                        break;
                }
                Debug.Log("Clicked on object with 'Contamination' layer");
                // Any click on contamination consumes the selection, even when the tool didn't
                // match. This assumes a button was recorded in selectedObject.
                CleaningToolSelected = false;
                Image objectImage = selectedObject.GetComponent<Image>();
                if (objectImage != null)
                {
                    objectImage.color = Color.white;
                    Debug.Log("white");
                    selectedObject = null;
                    // 100 matches no tool, so the next button press selects instead of toggling
                    // off.
                    ActiveToolID = 100;
                }
            }
        }
    }
    //if the cleaning tools are avaliable, if button activated, set button colour to look active and allow clicks on tools
    public void CleaningToolActive(int id)
    {
        CleaningToolSelected = true;
        if (selectedObject != null)
        {
            Image objectImage = selectedObject.GetComponent<Image>();
            if (objectImage != null)
            {
                objectImage.color = Color.white;
                Debug.Log("white");
            }
        }

        //button behaviour. if you iterate through the same tool button twice it will switch it on and off
        if ((id == ActiveToolID && btnOff == false) || (id == 99 && btnOff == false))
        {
            //first time is the same tool, change bool = false, but second iteration change bool = true
            CleaningToolSelected = false;
            btnOff = true;
        }
        else if (CleaningToolSelected == false && id == ActiveToolID && btnOff == true) //then ultimate check to see if the last button clicked is off and theyve clicked the same tool consecutively. assume they want it back on
        {
            CleaningToolSelected = true;
            btnOff = false;
        }
        ActiveToolID = id;
        if (CleaningToolSelected == true)
        {
            // The pressed button is read from the EventSystem's current selection, so this must be
            // triggered by a UI click.
            selectedObject = EventSystem.current.currentSelectedGameObject;
            Image objectImage = selectedObject.GetComponent<Image>();
            if (objectImage != null)
            {
                // Grey marks the active tool; white restores it.
                Color color = new Color(0.5f, 0.5f, 0.5f); // RGB values between 0 and 1
                objectImage.color = color;
                btnOff = false; //once the buttons been turned on, it can be switched off on the second press
            }
        }
        else //undo
        {
            if (selectedObject != null)
            {
                Image objectImage = selectedObject.GetComponent<Image>();
                if (objectImage != null)
                {
                    objectImage.color = Color.white;
                    Debug.Log("white");
                    selectedObject = null;
                }
            }
        }
    }

    //cleaning interactions
    public IEnumerator BroomCleaning(GameObject bowl) //shows the broom for a second
    {
        GameObject broomPrefab = GlobalSpriteStorage.Broom;
        //spawns broom sprite above the dirty bowl, but will be slightly forwards(closer to you) than it while it spawns
        GameObject newBroom = Instantiate(broomPrefab, bowl.transform.position + (Vector3.up / 2), Quaternion.identity);
        
        yield return new WaitForSeconds(1f);

        Destroy(newBroom);
    }
    public IEnumerator PoopCleaning(GameObject poop) //shows the broom for a second
    {
        GameObject broomPrefab = GlobalSpriteStorage.BroomPoop;
        //spawns broom sprite above the dirty poop
        GameObject newBroom = Instantiate(broomPrefab, poop.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(1f);

        Destroy(newBroom);
    }
    public IEnumerator DrainCleaning(GameObject stagnentWater) //shows the drain for a second
    {
        stagnentWater.SetActive(false);
        GameObject drainPrefab = GlobalSpriteStorage.Drain;
        //spawns drain sprite above the dirty bowl
        Vector3 SpawnDecider = new Vector3(stagnentWater.transform.position.x, stagnentWater.transform.position.y + 1, stagnentWater.transform.position.z);
        GameObject newDrain = Instantiate(drainPrefab, SpawnDecider, Quaternion.identity);
        yield return new WaitForSeconds(1f);
        Destroy(newDrain);
        //setting the stagnent bowl back to active once the drain has been removed
        stagnentWater.SetActive(true);
    }
}
