/*
 * Provides menu and level controls for UI buttons: pausing with the tutorial panel, showing and
 * hiding objects, loading levels behind a star total stored in PlayerPrefs, and restarting,
 * quitting or returning to the main menu. It builds on PauseSystem and uses its listofActiveMenus
 * list when the tutorial opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManagerAndTutorial : PauseSystem
{
    public bool TutorialActive;
    public GameObject Tutorial;



    // Start is called before the first frame update
    void Start()
    {
        // Resetting time scale on load means a scene entered after a pause does not start frozen.
        Time.timeScale = 1;
    }

    

    public void ToggleTutorial()
    {
        TutorialActive = !TutorialActive;
        Tutorial.SetActive(TutorialActive); 

        if(TutorialActive)
        {
            // Opening freezes game time and registers this object as an open menu; closing only
            // restores time scale.
            Time.timeScale = 0;
            listofActiveMenus.Add(this.gameObject);
        }
        else
        {

            Time.timeScale = 1;
        }
    }

    public void DisableObj(GameObject obj) 
    {
        obj.SetActive(false);
    }

    public void EnableObj(GameObject obj)
    {
        obj.SetActive(true);
    }
    
    public void ToGameLevel(int levelID)
    {
        print("Button Pressed");
        // Time scale is reset before the star check, so it is 1 whether or not a level loads.
        Time.timeScale = 1;
        if (checkNumberOfStarsForNextLevel(levelID))
        {
            switch (levelID)
            {
                case 0:
                    SceneManager.LoadScene("TutorialLvl");
                    break;
                case 1:
                    SceneManager.LoadScene("CleaningLvl");
                    break;
                case 2:
                    SceneManager.LoadScene("PestLvl");
                    break;
                case 3:
                    SceneManager.LoadScene("PedestrianLvl");
                    break;

                default:
                    Debug.LogError("Unknown level ID: " + levelID);
                    break;
            }
        }
    }

    private bool checkNumberOfStarsForNextLevel(int starsRequired)
    {
        //check total number of stars
        int totalStarsEarned = PlayerPrefs.GetInt("Stars", 0);
        Debug.Log("Total stars earned: " + totalStarsEarned);

        // Each level needs three stars per step of its ID, so level 2 needs 6 stars in total and
        // level 0 needs none. Negative IDs also pass and end in the default case.
        if(totalStarsEarned >= starsRequired * 3)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Retry()
    {
        // Reloads the scene by name; Start sets time scale back to 1 if this component is in the
        // reloaded scene.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void BackToMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
}
