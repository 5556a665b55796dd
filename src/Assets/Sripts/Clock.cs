/*
 * Counts level time each frame and shows progress as a rotating handle and a filling image. When
 * time runs out, it ends the level through WinOrLose.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Clock : MonoBehaviour
{
    public WinOrLose winOrLose;
    [Header("Gamelevel length")]public float levelDuration;
    [Header("Time passed and visual indicators")][SerializeField] private float timePassed;
    public Image timerImage;
    private float levelDurationSec;
    private bool timerStart;
    public RectTransform clockHandle;
    public CatCountAndSpawner catCount;
    public CleanlinessBar cleaninessBar;

    void Start()
    {
        // levelDuration is in minutes; for example, 2 becomes 120 seconds.
        levelDurationSec = levelDuration * 60f;
        timerStart = true;
    }

    void Update()
    {
        if(timerStart)
        {
            timePassed += Time.deltaTime;
            // Example: 60 s into a 120 s level gives 0.5, so the handle sits at -180 degrees and
            // the image is half filled. Clamping holds both at full once time is up.
            float timeRatio = Mathf.Clamp01(timePassed / levelDurationSec);
            float handleFill = Mathf.Lerp(0f, 1f, timeRatio);

            clockHandle.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(0, -360, timeRatio));

            timerImage.fillAmount = handleFill;

            // When time is up, unfed cats mean a loss. Fed cats with a cleanliness fill of at
            // least 0.5 mean a win, and anything else is a loss.
            if(timePassed >= levelDurationSec && !catCount.catsHaveBeenFed)
            {
                winOrLose.Lose();
            }
            else if(timePassed >= levelDurationSec && catCount.catsHaveBeenFed && cleaninessBar.cleanlinessImage.fillAmount >= 0.5f)
            {
                winOrLose.Win();
            }
            else if(timePassed >= levelDurationSec && cleaninessBar.cleanlinessImage.fillAmount < 0.5f || timePassed >= levelDurationSec && !catCount.catsHaveBeenFed)
            {
                winOrLose.Lose();
            }
        }
    }
}
