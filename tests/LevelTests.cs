using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static System.FormattableString;

public class LevelTests
{
    /// <summary>
    /// The first of Prompt0 to Prompt(count-1) now shown, or null when none is.
    /// </summary>
    static string Prompt(int count) => Enumerable.Range(0, count).Select(i => "Prompt" + i).FirstOrDefault(n => GameObject.Find(n) != null);

    /// <summary>
    /// Names of the interactable buttons, space-joined in the order given; GameObject.Find sees
    /// only active objects, so each button must be active.
    /// </summary>
    static string Open(params string[] buttons) => string.Join(" ", buttons.Where(b => GameObject.Find(b).GetComponent<Button>().interactable));

    [Fact]
    public void ClockEndsTheLevelLostUnlessFedAndWonStarsAreSaved()
    {
        // With no cat fed, the clock's end is a loss, and time stops.
        Level level = Play.Load("TutorialLvl", l => l.Clock.levelDuration = 0.05f);
        Play.Do("wait 3.1");
        Assert.True(level.Result.GameLoseScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);

        PlayerPrefs.SetInt("Stars", 0);
        // Stars start at 0 and each run's stars add to the total: 0+3=3, 3+2=5, 5+1=6, 6+0=6. More
        // poop means fewer stars, and six poops lose.
        foreach ((int poops, int stars, int total) in new[] { (0, 3, 3), (1, 2, 5), (3, 1, 6), (6, 0, 6) })
        {
            level = Play.Load("TutorialLvl", l =>
            {
                l.Clock.levelDuration = 0.05f;
                // No cats to feed, so only contamination decides the result.
                l.Spawner.numOfCatsToFeed = 0;
                Enumerable.Range(0, poops).ToList().ForEach(i => Play.Make(l.Poop, i, 2));
            });
            Play.Do("wait 3.1");
            Assert.Equal((stars > 0, stars == 0, total), (level.Result.GameWinScreen.activeSelf, level.Result.GameLoseScreen.activeSelf, PlayerPrefs.GetInt("Stars")));
            // Earned stars are the ones tinted white.
            Assert.Equal(stars, level.Result.GameWinScreen.activeSelf ? level.Result.stars.GetComponentsInChildren<Image>().Count(s => s.color.Equals(Color.white)) : 0);
        }
    }

    [Fact]
    public void CleaningTutorialGuidesEachStepWithItsOwnButton()
    {
        string[] buttons = { "Food", "Water", "FoodBowlButton", "WaterBowlButton", "Swap", "Broom", "Scoop", "Trash", "Drain", "SwapBack" };
        Level level = Play.Load("CleaningLvl");
        Play.Do("wait 3.1");
        Assert.Equal(("Prompt0", ""), (Prompt(12), Open(buttons)));
        (string[] commands, string prompt, string button)[] steps =
        {
            (new[] { "press PlaceFoodBowl" }, "Prompt1", "FoodBowlButton"),
            (new[] { "press FoodBowlButton", "click 0 0" }, "Prompt2", "Food"),
            (new[] { "press Food", "click 0 0", "wait 3.5" }, "Prompt3", "Swap"),
            (new[] { "press Swap" }, "Prompt4", "Scoop"),
            (null, "Prompt5", "Broom"),
            (new[] { "press Broom", "click 0 0", "wait 3.5" }, "Prompt6", "SwapBack"),
            (new[] { "press SwapBack", "wait 3.5" }, "Prompt7", "WaterBowlButton"),
            (new[] { "press WaterBowlButton", "click 7 -3" }, "Prompt8", "Water"),
            (new[] { "press Water", "click 7 -3", "wait 3.5" }, "Prompt9", "Swap"),
            (new[] { "press Swap" }, "Prompt10", "Drain"),
        };
        // Each step runs its commands, then expects the given prompt with that button as the only
        // one open.
        foreach ((string[] commands, string prompt, string button) in steps)
        {
            // The poop's spot is read before the step; it is zero when none exists.
            Vector3 poop = GameObject.Find("Poop(Clone)")?.transform.position ?? Vector3.zero;
            // Invariant keeps a dot as the decimal point in the click coordinates.
            Play.Do(commands ?? new[] { "press Scoop", Invariant($"click {poop.x} {poop.y}"), "wait 6" });
            Assert.Equal((prompt, button), (Prompt(12), Open(buttons)));
        }
        Play.Do("wait 3.5");
        Assert.Equal(("Prompt11", ""), (Prompt(12), Open(buttons)));
        Play.Do("press GameStart");
        // GameStart hides every prompt, opens every button, removes the screen and sets the spawn
        // interval to 5.
        Assert.Equal((null, string.Join(" ", buttons)), (Prompt(12), Open(buttons)));
        Assert.Null(GameObject.Find("Screen"));
        Assert.Equal(5, level.Spawner.interval);
    }

    [Fact]
    public void PestTutorialEndsOnceThePestsAreThrownOut()
    {
        Level level = Play.Load("PestLvl");
        Play.Do("wait 8.1");
        Assert.Equal("Prompt0", Prompt(4));
        // Swap takes the tutorial from Prompt0 to Prompt2, where only Swap and Trash are open.
        Play.Do("press ProceedToCleaning", "press Swap");
        Assert.Equal(("Prompt2", "Swap Trash"), (Prompt(4), Open("Swap", "Trash", "Food")));
        Play.Do("press Trash", "click 3 -1", "wait 0.1");
        Assert.Equal("Prompt3", Prompt(4));
        // Spawner and clock stay halted while the last prompt shows.
        Assert.False(level.Spawner.enabled || level.Clock.enabled);

        Play.Do("press GameResume", "wait 5");
        Assert.True(level.Spawner.enabled && level.Clock.enabled);
        Assert.Null(GameObject.Find("BlackScreen"));
        Assert.Equal("Food Broom SwapBack", Open("Food", "Broom", "SwapBack"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("Cat"));
    }

    [Fact]
    public void PeopleCrossAndABerserkCatThatTouchesOneLoses()
    {
        // A wide hunger range keeps the cats from going hungry during the test.
        Level level = Play.Load("PedestrianLvl", l => l.Cat.GetComponent<HungerAndThirst>().randomRange = new float[] { 40, 60 });
        Play.Do("wait 4.1");
        GameObject person = GameObject.FindGameObjectWithTag("Person");
        // A person walks toward a destination other than the object it spawned under, and is gone
        // by 7 s.
        Assert.NotEqual(person.transform.parent.name, person.GetComponent<PersonMovement>().destination.name);
        Play.Do("wait 7");
        Assert.True(person == null);

        Play.Do("wait 8");
        // Exactly one cat is berserk by now.
        BeserkCat cat = GameObject.FindGameObjectsWithTag("Cat").Select(c => c.GetComponent<BeserkCat>()).Single(c => c.isBeserk);
        Pathfinding.AIDestinationSetter path = cat.GetComponent<Pathfinding.AIDestinationSetter>();
        // With its target destroyed, the berserk cat picks a person within 1.5 s.
        Object.Destroy(path.target.gameObject);
        Play.Do("wait 1.5");
        Assert.Equal(GameObject.FindGameObjectWithTag("Person").transform, path.target);

        Play.Do("wait 60");
        Assert.True(level.Result.GameLoseScreen.activeSelf);
        Assert.Equal("BerserkCat", Play.Sprite(cat.gameObject));
    }

    [Fact]
    public void EndlessWavesSpeedUpClearUpGrowAndEndAtMinusThousand()
    {
        Level level = Play.Load("EndlessLvl");
        EndlessLevel endless = GameObject.Find("EndlessLevel").GetComponent<EndlessLevel>();
        Play.Do("wait 10");
        // After 10 s the spawn interval is 7.5 and new cats have odds 5; at maximum difficulty
        // these become 3 and 1.
        Assert.Equal(7.5f, level.Spawner.interval, 1);
        Assert.Equal(5, GameObject.FindGameObjectWithTag("Cat").GetComponent<CatMovement>().Odds);
        endless.Difficulty = endless.maxDifficulty;
        Play.Do("wait 3.1");
        Assert.Equal(3, level.Spawner.interval);
        Assert.Equal(1, GameObject.FindGameObjectsWithTag("Cat").Last().GetComponent<CatMovement>().Odds);

        // At ten cats fed, the wave clears the poop and holds spawning, then swaps the background
        // and sends the eleventh cat.
        level.Spawner.CurrentCatsSpawned = level.Spawner.catsFed = 10;
        GameObject poop = Play.Make(level.Poop, 2, 2);
        Play.Do("wait 1.5");
        Assert.True(poop == null);
        Assert.Equal(10, level.Spawner.CurrentCatsSpawned);
        Play.Do("wait 3");
        Assert.Equal((null, true), (GameObject.Find("Background0"), GameObject.Find("Background1").activeSelf));
        Assert.Equal(11, level.Spawner.CurrentCatsSpawned);

        // Ten poops at 100 each reach -1000, which loses at once.
        Enumerable.Range(0, 10).ToList().ForEach(i => Play.Make(level.Poop, i - 5, 3));
        Play.Do("wait 0.1");
        Assert.True(level.Result.GameLoseScreen.activeSelf);
    }
}
