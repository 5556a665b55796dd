using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share Console.Out, Time.timeScale, PlayerPrefs and Scenes.Current, so the assembly
/// runs them one at a time.
/// </summary>
public class MenuTests
{
    static string Active => SceneManager.GetActiveScene().name;

    [Fact]
    public void LevelSelectOpensALevelOnlyWithEnoughStars()
    {
        string[] levels = { "TutorialLvl", "CleaningLvl", "PestLvl", "PedestrianLvl" };
        // Nine stars open all four levels; five do not open Level2.
        PlayerPrefs.SetInt("Stars", 9);
        for (int i = 0; i < 4; i++)
        {
            Play.Load("MainMenu");
            Play.Do("press Level" + i);
            Assert.Equal(levels[i], Active);
        }

        PlayerPrefs.SetInt("Stars", 5);
        Play.Load("MainMenu");
        Play.Do("press Level2");
        Assert.Equal("MainMenu", Active);

        PlayerPrefs.SetInt("Stars", 12);
        Level menu = Play.Load("MainMenu");
        // The error is read from the console, and the menu scene stays current.
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        menu.Manager.ToGameLevel(4);
        Assert.Contains("Error: Unknown level ID: 4", log.ToString());
        Assert.Same(menu, Scenes.Current);
    }

    [Fact]
    public void RetryReloadsTheLevelAndMenuRestartsTime()
    {
        Level first = Play.Load("PestLvl");
        Play.Do("press Retry");
        Assert.Equal("PestLvl", Active);
        Assert.NotSame(first, Scenes.Current);

        // Time is stopped first, so returning to the menu has to restart it.
        Time.timeScale = 0;
        Play.Do("press Menu");
        Assert.Equal("MainMenu", Active);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HelpPanelPausesAndPagesThroughPictures()
    {
        Level menu = Play.Load("MainMenu");
        Play.Do("press HelpButton");
        Assert.True(menu.Manager.Tutorial.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(menu.Manager.gameObject, menu.Manager.listofActiveMenus);
        // Do returns the console output, where pressing an inactive button is logged.
        Assert.Contains("Back is not active", Play.Do("press Back"));

        // Three pages: the third Next fails on HelpPage3, and on the first page Back is hidden.
        Assert.Contains("Next is not active", Play.Do("press Next", "press Next", "press Next"));
        Assert.Equal("HelpPage3", GameObject.Find("HelpPicture").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Play.Do("press Back", "press Back");
        Assert.Equal("HelpPage1", GameObject.Find("HelpPicture").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Null(GameObject.Find("Back"));

        Play.Do("press HelpButton");
        Assert.False(menu.Manager.Tutorial.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }
}
