using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    static LevelManagerAndTutorial Manager(string scene = "MainMenu")
    {
        SceneManager.LoadScene(scene);
        var manager = new GameObject("LevelManager").AddComponent<LevelManagerAndTutorial>();
        manager.Tutorial = new GameObject("Help");
        manager.Tutorial.SetActive(false);
        return manager;
    }

    static List<string> Loads(System.Action<LevelManagerAndTutorial> act, string scene = "MainMenu")
    {
        LevelManagerAndTutorial manager = Manager(scene);
        var loaded = new List<string>();
        System.Action<Scene> record = scene => loaded.Add(scene.name);
        SceneManager.sceneLoaded += record;
        act(manager);
        SceneManager.sceneLoaded -= record;
        return loaded;
    }

    [Fact]
    public void LevelSelectOpensALevelOnlyWithEnoughStars()
    {
        PlayerPrefs.SetInt("Stars", 9);
        for (int level = 0; level < 4; level++)
        {
            Assert.Equal(new[] { new[] { "TutorialLvl", "CleaningLvl", "PestLvl", "PedestrianLvl" }[level] }, Loads(m => m.ToGameLevel(level)));
        }

        PlayerPrefs.SetInt("Stars", 5);
        Assert.Empty(Loads(m => m.ToGameLevel(2)));

        PlayerPrefs.SetInt("Stars", 12);
        var log = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        Assert.Empty(Loads(m => m.ToGameLevel(4)));
        System.Console.SetOut(console);
        Assert.Contains("Error: Unknown level ID: 4", log.ToString());
    }

    [Fact]
    public void RetryReloadsTheLevelAndMenuRestartsTime()
    {
        Assert.Equal(new[] { "PestLvl" }, Loads(m => m.Retry(), "PestLvl"));
        Assert.Equal(new[] { "MainMenu" }, Loads(m => { Time.timeScale = 0; m.BackToMenu(); }, "PestLvl"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HelpPanelPausesAndPagesThroughPictures()
    {
        LevelManagerAndTutorial manager = Manager();
        var pages = manager.Tutorial.AddComponent<NavigateTutorial>();
        pages.TutorialImages = new[] { new Sprite { name = "Page0" }, new Sprite { name = "Page1" }, new Sprite { name = "Page2" } };
        pages.TutorialDisplay = new GameObject("Picture").AddComponent<Image>();
        pages.BackButton = new GameObject("Back");
        pages.NextButton = new GameObject("Next");

        manager.ToggleTutorial();
        Assert.True(manager.Tutorial.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(manager.gameObject, manager.listofActiveMenus);
        Engine.Frame(0.02f);
        Assert.False(pages.BackButton.activeSelf);
        Assert.True(pages.NextButton.activeSelf);

        pages.Next();
        Assert.Equal("Page1", pages.TutorialDisplay.sprite.name);
        pages.Next();
        pages.Next();
        Engine.Frame(0.02f);
        Assert.Equal("Page2", pages.TutorialDisplay.sprite.name);
        Assert.False(pages.NextButton.activeSelf);
        Assert.True(pages.BackButton.activeSelf);

        pages.Back();
        pages.Back();
        pages.Back();
        Engine.Frame(0.02f);
        Assert.Equal("Page0", pages.TutorialDisplay.sprite.name);
        Assert.False(pages.BackButton.activeSelf);

        manager.ToggleTutorial();
        Assert.False(manager.Tutorial.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }
}
