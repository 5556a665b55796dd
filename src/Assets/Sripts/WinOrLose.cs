/*
 * Ends a level. Lose and Win both freeze the game by setting the time scale to 0 and then show
 * their screen. Win also scores stars from the cleanliness fill and adds them to a total kept in
 * PlayerPrefs. Update declares a win as soon as all cats are fed and everything is clean.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WinOrLose : MonoBehaviour
{
    public CatCountAndSpawner catCount;
    public CleanlinessBar cleaninessBar;
    public GameObject GameWinScreen;
    public GameObject GameLoseScreen;
    public GameObject stars;
    public Image cleaninessLevel;
    private int starsObtained;
    private const string StarsKey = "Stars"; 
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(catCount.catsHaveBeenFed && cleaninessBar.everythingIsClean)
        {
            Win();
        }
    }

    public void Lose()
    {
        Time.timeScale = 0f;
        GameLoseScreen.SetActive(true);
    }

    public void Win()
    {
        // Win can be called every frame, both from this class and from Clock. Returning once the
        // screen is up stops stars from being added again.
        if(GameWinScreen.activeSelf)
        {
            return;
        }
        UpdateStars();
        Time.timeScale = 0f;
        GameWinScreen.SetActive(true);
    }

    private void UpdateStars()
    {
        float cleanperc = cleaninessLevel.fillAmount;
        Image[] starimg = stars.GetComponentsInChildren<Image>();

        foreach(Image star in starimg)
        {
            star.color = Color.black;
        }

        // Example: a fill of 0.8 lights the first two stars and adds 2, while a fill below 0.5
        // leaves every star black.
        if(cleanperc>= 0.5f && cleanperc < 0.75f)
        {
            starimg[0].color = Color.white;
            starsObtained = 1;
        }
        else if(cleanperc>= 0.75f && cleanperc < 1f)
        {
            starimg[0].color = Color.white;
            starimg[1].color = Color.white;
            starsObtained = 2;
        }
        else if(cleanperc>= 1f)
        {
            foreach(Image star in starimg)
            {
                star.color = Color.white;
                starsObtained = 3;
            }
        }

        // The key holds a running total; for example, 4 saved stars plus 2 becomes 6.
        PlayerPrefs.SetInt(StarsKey, PlayerPrefs.GetInt(StarsKey, 0) + starsObtained);
    }
}
