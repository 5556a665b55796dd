using UnityEngine;
using Xunit;

public class CleaningTests
{
    /// <summary>
    /// Layer index compared against bowl.layer, both for dirty bowls and for bowls left dirty after
    /// a failed cleaning.
    /// </summary>
    static readonly int Contamination = LayerMask.NameToLayer("Contamination");

    // As a cat leaves it: filled, so no longer movable, then dirty.
    static GameObject Contaminated(GameObject bowl, Sprite sprite, string tag = null)
    {
        bowl.GetComponent<MoveUnfilled>().enabled = false;
        bowl.layer = Contamination;
        bowl.GetComponent<SpriteRenderer>().sprite = sprite;
        // A null tag keeps the bowl's current tag.
        bowl.tag = tag ?? bowl.tag;
        // One short wait lets the host see the new layer before the score is read.
        Play.Do("wait 0.1");
        return bowl;
    }

    [Fact]
    public void ToolsToggleAndCleanBowlsPoopAndWater()
    {
        Level level = Play.Load("TutorialLvl");
        Cleaning cleaning = GameObject.Find("Cleaning").GetComponent<Cleaning>();
        Play.Do("press Broom");
        // Broom toggles: the first press selects it and greys the button, the second deselects it.
        Assert.True(cleaning.CleaningToolSelected && Play.Grey("Broom"));
        Play.Do("press Broom");
        Assert.False(cleaning.CleaningToolSelected || Play.Grey("Broom"));

        GameObject food = Contaminated(Play.Bowl("FoodBowlButton", -3, 0), GlobalSpriteStorage.contaminatedFoodBowl);
        food.GetComponent<PestAttraction>().pestArrival = true;
        GameObject poop = Play.Make(level.Poop, 2, 2);
        GameObject water = Contaminated(Play.Bowl("WaterBowlButton", 3, -2), GlobalSpriteStorage.stagnentWaterBowl, "filledWaterBowls");
        // Three contaminations at 100 each: food, poop and water.
        Assert.Equal(-300, level.Bar.Score);

        Play.Do("press Broom", "click -3 0");
        // Cleaning restores layer 0, the empty sprite and the plain bowl tag, and calls the pests
        // off.
        Assert.Equal((0, "EmptyFoodBowl", "FoodBowl"), (food.layer, Play.Sprite(food), food.tag));
        Assert.False(food.GetComponent<PestAttraction>().pestArrival);
        Assert.NotNull(GameObject.Find("Broom(Clone)"));
        Assert.False(Play.Grey("Broom"));

        // Each cleaning gives its 100 back, so -300 returns to 0.
        Play.Do("press Scoop", "click 2 2", "press Drain", "click 3 -2");
        Assert.True(poop == null);
        // The drained bowl is hidden for a moment and is back within 1.1 s, by which time the
        // broom clone is gone too.
        Assert.False(water.activeSelf);
        Assert.Equal((0, "EmptyWaterBowl", "WaterBowl"), (water.layer, Play.Sprite(water), water.tag));
        Assert.Equal(0, level.Bar.Score);
        Play.Do("wait 1.1");
        Assert.True(water.activeSelf);
        Assert.Null(GameObject.Find("Broom(Clone)"));
    }

    [Fact]
    public void ToolIsDroppedOnAWrongOrPestRiddenTargetAndByTheToolbar()
    {
        Level level = Play.Load("TutorialLvl");
        Cleaning cleaning = GameObject.Find("Cleaning").GetComponent<Cleaning>();
        GameObject pests = Contaminated(Play.Bowl("FoodBowlButton", -3, 0), GlobalSpriteStorage.FoodBowlWithPests, "Pests");
        GameObject poop = Play.Make(level.Poop, 2, 2);
        // A click on empty ground keeps the tool.
        Play.Do("wait 0.1", "press Broom", "click 5 3");
        Assert.True(cleaning.CleaningToolSelected);

        // The broom does nothing to a pest-ridden bowl, and poop needs the scoop, so both stay and
        // only -200 is counted.
        Play.Do("click -3 0");
        Assert.Equal(("PestsFoodBowl", "Pests", Contamination), (Play.Sprite(pests), pests.tag, pests.layer));
        Play.Do("press Broom", "click 2 2");
        Assert.False(poop == null);
        Assert.False(cleaning.CleaningToolSelected || Play.Grey("Broom"));
        Assert.Equal(-200, level.Bar.Score);

        // Pressing another toolbar button drops the selected tool.
        Play.Do("press Scoop", "press Food");
        Assert.False(cleaning.CleaningToolSelected || Play.Grey("Scoop"));
    }

    [Fact]
    public void StandingWaterAndDirtyBowlsDrawPests()
    {
        Level level = Play.Load("TutorialLvl");
        GameObject water = Play.Bowl("WaterBowlButton", 3, -2);
        Play.Do("press Water", "click 3 -2");
        GameObject food = Contaminated(Play.Bowl("FoodBowlButton", -3, 0), GlobalSpriteStorage.contaminatedFoodBowl);
        food.GetComponent<PestAttraction>().pestArrival = true;

        // Water stagnates by 20 s (-200), food draws pests by 30 s (-300), and stagnant water
        // draws pests by 50 s (-400), each step costing 100.
        Play.Do("wait 20");
        Assert.Equal((Contamination, "StagnantWaterBowl"), (water.layer, Play.Sprite(water)));
        Assert.Equal(-200, level.Bar.Score);
        Play.Do("wait 10");
        Assert.Equal(("PestsFoodBowl", "Pests"), (Play.Sprite(food), food.tag));
        Assert.Equal(-300, level.Bar.Score);
        Play.Do("wait 20");
        Assert.Equal(("PestsWaterBowl", "Pests"), (Play.Sprite(water), water.tag));
        Assert.Equal(-400, level.Bar.Score);
    }

    [Fact]
    public void TrashTakesPestsAndPlainThingsButNotImmortalReservedOrCleanable()
    {
        Level level = Play.Load("TutorialLvl");
        GameObject pests = Contaminated(Play.Bowl("FoodBowlButton", -6, 0), GlobalSpriteStorage.FoodBowlWithPests, "Pests");
        GameObject plain = Play.Bowl("FoodBowlButton", -3, 0);
        GameObject immortal = Play.Bowl("FoodBowlButton", 0, 0);
        immortal.layer = LayerMask.NameToLayer("Immortal");
        GameObject reserved = Play.Bowl("FoodBowlButton", 3, 0);
        reserved.layer = LayerMask.NameToLayer("selected");
        GameObject dirty = Contaminated(Play.Bowl("FoodBowlButton", 6, 0), GlobalSpriteStorage.contaminatedFoodBowl);

        // Reserved and dirty bowls refuse the trash and the tool stays; the immortal bowl refuses
        // it too, but that click drops the tool.
        Play.Do("press Trash", "click 3 0", "click 6 0");
        Assert.True(level.Toolbar.clicked);
        Assert.False(reserved == null || dirty == null);
        Play.Do("click 0 0");
        Assert.False(level.Toolbar.clicked || immortal == null);

        // Each throw needs its own press, and no can is left behind.
        Play.Do("press Trash", "click -6 0", "press Trash", "click -3 0");
        Assert.True(pests == null && plain == null);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "TrashCan(Clone)");
    }

    [Fact]
    public void BarCountsEachContaminationOnceAndScoreTextStepsToTheScore()
    {
        Level level = Play.Load("TutorialLvl");
        Play.Make(level.Poop, 2, 2);
        // The text steps toward the score: -10 after 0.02 s, and the full -100 after 0.5 s.
        Play.Do("wait 0.02");
        Assert.Equal("-10", level.Bar.ScoreCount.text);
        Play.Do("wait 0.5");
        Assert.Equal((-100, "-100"), (level.Bar.Score, level.Bar.ScoreCount.text));
        // The fill drops a tenth per 100 lost: -100 gives 0.9, -200 gives 0.8.
        Assert.Equal(0.9f, level.Bar.cleanlinessImage.fillAmount, 3);

        Play.Make(level.Poop, -2, 2);
        Play.Do("wait 0.5");
        Assert.Equal((-200, "-200"), (level.Bar.Score, level.Bar.ScoreCount.text));
        Assert.Equal(0.8f, level.Bar.cleanlinessImage.fillAmount, 3);
    }
}
