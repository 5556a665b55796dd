/*
 * Runs a short pest tutorial. The first prompt appears after 8 seconds, and a public call moves on
 * to the cleaning prompt. Swapping to the extra cleaning tool advances again, and clearing every
 * Pests-tagged object shows the final prompt. GameResume then unlocks all buttons and enables the
 * cat spawner and clock components, so their frame updates start only from this point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PestLevel : MonoBehaviour
{
    [SerializeField] private GameObject[] tutorialPrompts;
    [SerializeField] private Button[] buttons;
    [SerializeField] private ToolBar toolBar;
    [SerializeField] private GameObject[] clickableSpace;
    [SerializeField] private ExtraCleaningTools extraCleaningTools;
    [SerializeField] private CatCountAndSpawner catSpawner;
    [SerializeField] private GameObject blackScreen;
    [SerializeField] private Clock clock;
    
    void Start()
    {
        StartCoroutine(StartTutorial());
    }

    void Update()
    {
        if(tutorialPrompts[1].activeSelf && extraCleaningTools.Swapped)
        {
            TrashContaminated();
        }

        // Checked every frame while prompt 2 is showing, so this step ends on the first frame with
        // no Pests left.
        if(tutorialPrompts[2].activeSelf && GameObject.FindGameObjectsWithTag("Pests").Length == 0)
        {
            TutorialOver();
        }
    }

    IEnumerator StartTutorial()
    {
        yield return new WaitForSeconds(8);
        tutorialPrompts[0].SetActive(true);
    }

    /// <summary>
    /// Public and not called here; it is the only way out of the first prompt.
    /// </summary>
    public void ProceedToCleaning()
    {
        tutorialPrompts[0].SetActive(false);
        buttons[0].interactable = true;
        tutorialPrompts[1].SetActive(true);
    }

    public void TrashContaminated()
    {
        tutorialPrompts[1].SetActive(false);
        buttons[1].interactable = true;
        tutorialPrompts[2].SetActive(true);
    }

    public void TutorialOver()
    {
        tutorialPrompts[2].SetActive(false);
        tutorialPrompts[3].SetActive(true);
    }

    public void GameResume()
    {
        tutorialPrompts[3].SetActive(false);
        for(int x = 0; x < buttons.Length; x++)
        {
            buttons[x].interactable = true;

        }
        catSpawner.enabled = true;
        blackScreen.SetActive(false);
        clock.enabled = true;
    }
}
