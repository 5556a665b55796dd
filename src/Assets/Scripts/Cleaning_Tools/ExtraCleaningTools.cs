/*
 * Toggles the toolbar Animator's "Swap" parameter on each SwapBars call, keeping Swapped in step
 * so alternate calls set it true, then false.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExtraCleaningTools : MonoBehaviour
{
    /// <summary>
    /// Mirrors the last value written to "Swap"; if it starts false, the first call swaps the bars.
    /// </summary>
    public bool Swapped;
    public Animator toolbarAnim;
    // Start is called before the first frame update
    void Start()
    {

    }
    public void SwapBars()
    {
        if (Swapped == false)
        {
            toolbarAnim.SetBool("Swap", true);
            Swapped = true;
        }
        else
        {
            toolbarAnim.SetBool("Swap", false);
            Swapped = false;
        }
    }
}
