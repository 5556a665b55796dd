/*
 * Pages through tutorial images with Back and Next, hiding whichever button would step past either
 * end.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavigateTutorial : MonoBehaviour
{
    [Header("Visual tutorial")]
    public Sprite[] TutorialImages;
    public Image TutorialDisplay;
    [Header("Navigation")]
    public GameObject BackButton;
    [Header("Navigation")]
    public GameObject NextButton;
    int index;
    int maxIndex;

    // Start is called before the first frame update
    void Start()
    {
        index = 0;
        // At least one image is expected; maxIndex is the last valid index, so with 5 images it is
        // 4.
        maxIndex = TutorialImages.Length - 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (index == 0)
        {
            BackButton.SetActive(false);
        }
        else
        {
            BackButton.SetActive(true);
        }

        if (index == maxIndex)
        {
            NextButton.SetActive(false);
        }
        else
        {
            NextButton.SetActive(true);
        }
    }

    public void Back()
    {
        if (index == 0)
        {
            return;
        }
        index--;
        // The display sprite only changes on navigation, so page 0 shows whatever TutorialDisplay
        // holds at start.
        TutorialDisplay.sprite = TutorialImages[index];
    }

    public void Next()
    {
        if (index == maxIndex)
        {
            return;
        }
        index++;
        TutorialDisplay.sprite = TutorialImages[index];
    }
}
