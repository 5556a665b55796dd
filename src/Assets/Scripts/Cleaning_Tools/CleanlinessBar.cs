using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Penalises each newly contaminated collider once, and animates the displayed score toward Score.
/// </summary>
public class CleanlinessBar : MonoBehaviour
{
    public LayerMask contaminationLayer;
    public Image cleanlinessImage; //image variable for the green bar in hierarchy
    public float reductionAmount = 0.1f; // Adjust the amount of reduction in the cleanliness bar
    public float recoveryAmount = 0.1f; // Adjust the amount of recovery for each action
    public bool everythingIsClean;
    //used to store object already processed from the contamination list
    public List<Collider2D> processedObjects = new List<Collider2D>();
    //score count
    public int Score;
    public TextMeshProUGUI ScoreCount; //text for meshpro object inthe hierarchy
    public int ScoreIncreaseRate; //unit of change from current to updateto

    void Start()
    {
        if (cleanlinessImage == null)
        {
            Debug.LogError("CleanlinessBar script requires an Image component.");
            return;
        }
    }
    void Update()
    {
        //draw circle around a collider using overlap, max float to get all objects in the scene
        //if obejct is not null and list doesnt contidn one of the objects iterated, process the method. when everything good to go, add it to the list of processed objeccts
        foreach (var collider in Physics2D.OverlapCircleAll(transform.position, float.MaxValue, contaminationLayer))
        {
            // A collider already in the list isn't penalised again. It leaves the list when it is
            // destroyed or leaves the layer, so recontamination counts again.
            if (collider != null && !processedObjects.Contains(collider))
            {
                processedObjects.Add(collider);
                if (IsObjectOnContaminationLayer(collider))
                {
                    ReduceScore();
                }
            }
        }

       
        //for every object in the list that is null or no longer has contamination, remove it
        for (int i = processedObjects.Count - 1; i >= 0; i--)
        {
            if (processedObjects[i] == null || !IsObjectOnContaminationLayer(processedObjects[i]))
            {
                processedObjects.RemoveAt(i);
            }
        }

        if (cleanlinessImage.fillAmount < 1f)
        {
            everythingIsClean = false;
        }
        else
        {
            everythingIsClean = true;
        }

        // ScoreCount.text must parse as an int. It steps by ScoreIncreaseRate per frame, and Score
        // moves in 100s, so the rate must divide 100: at 30 the display goes 90, 120, 90 and never
        // settles.
        if (int.Parse(ScoreCount.text) < Score /*current score in visuals < updated score*/ || int.Parse(ScoreCount.text) > Score)
        {
            //kickstart the interpolation from current to updated score using a function
            UpdateScore();
        }
    }

    //if the current score is smaller than the actual score, increase micro countdonw by certain amount
    //if current score is larger than the actual score, descrease micro countdown by a certain amount
    void UpdateScore() 
    {
        if (int.Parse(ScoreCount.text) < Score)
        {
            ScoreCount.text = (int.Parse(ScoreCount.text) + ScoreIncreaseRate).ToString();
        }
        else { ScoreCount.text = (int.Parse(ScoreCount.text) - ScoreIncreaseRate).ToString(); }
    }

    //reductions to the bar and the engagement score. maths
    public void ReduceScore()
    {
        // Reduce the cleanliness bar amount
        cleanlinessImage.fillAmount = Mathf.Max(0f, cleanlinessImage.fillAmount - reductionAmount);
        Score -= 100; // Adjust the score amount as needed
    }

    public void AddScore()
    {
        // Increase the cleanliness bar amount
        cleanlinessImage.fillAmount = Mathf.Min(1f, cleanlinessImage.fillAmount + recoveryAmount);
        Score += 100; // Adjust the score amount as needed
    }

    private bool IsObjectOnContaminationLayer(Collider2D obj)
    {
        // Layer 8, for example, tests bit 256 of the mask.
        return (contaminationLayer.value & (1 << obj.gameObject.layer)) != 0;
    }
}
