using System.Linq;
using UnityEngine;
using Xunit;

public class ServingTests
{
    [Fact]
    public void CatsArriveEachIntervalUntilAllAreSpawned()
    {
        Level level = Play.Load("TutorialLvl");
        // The tutorial asks for two cats.
        Assert.Equal("0/2", GameObject.Find("CatsFed").GetComponent<TMPro.TextMeshProUGUI>().text);
        string sounds = Play.Do("wait 5");
        Assert.Matches("Sound: (Meow|Purr)", sounds);
        GameObject[] cats = GameObject.FindGameObjectsWithTag("Cat");
        Assert.Single(cats);
        Assert.Same(level.Spawner.parentObject.transform, cats[0].transform.parent);
        // Cats come in from either side, at x = -10 or 10.
        Assert.Contains(cats[0].transform.position.x, new[] { -10f, 10f });

        // Fifteen more seconds add only one cat, since spawning stops at two.
        Play.Do("wait 5", "wait 10");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Cat").Length);
        Assert.Equal(2, level.Spawner.CurrentCatsSpawned);
    }

    [Fact]
    public void BowlsArePlacedFilledMovedAndItemsDropped()
    {
        Level level = Play.Load("TutorialLvl");
        Play.Do("wait 5");
        GameObject bowl = Play.Bowl("FoodBowlButton", 0, 0);
        Assert.Equal("FoodBowl", bowl.tag);
        // Placing the bowl uses up the tool.
        Assert.False(level.Toolbar.clicked);

        // An unfilled bowl can be picked up and moved.
        Play.Do("click 0 0", "move 2 -2");
        Assert.Equal(new Vector3(2, -2), bowl.transform.position);
        // A click away from any bowl keeps the food selected and leaves the bowl unfilled.
        Play.Do("click 2 -2", "press Food", "click 6 3");
        Assert.Equal("FoodBowl", bowl.tag);
        Assert.True(level.Toolbar.clicked);

        // Filling changes tag and sprite, fixes the bowl in place, and sends the cat to a point
        // under the bowl.
        Play.Do("click 2 -2");
        Assert.Equal("filledFoodBowls", bowl.tag);
        Assert.Equal("FullFoodBowl", Play.Sprite(bowl));
        Assert.False(bowl.GetComponent<MoveUnfilled>().enabled);
        CatMovement cat = GameObject.FindGameObjectWithTag("Cat").GetComponent<CatMovement>();
        Assert.Same(bowl.transform, cat.destination.parent);
        Assert.Same(cat.destination, cat.aiSetter.target);

        Play.Do("wait 2", "click 2 -2", "move 5 1");
        Assert.Equal(new Vector3(2, -2), bowl.transform.position);

        // A second press and Cancel leave no tool selected and no bottle behind.
        Play.Do("press Water", "press Water", "press Cancel");
        Assert.False(level.Toolbar.clicked);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "WaterBottle(Clone)");
    }

    [Fact]
    public void ItemsOnlyGoWhereTheyFit()
    {
        Level level = Play.Load("TutorialLvl");
        GameObject food = Play.Bowl("FoodBowlButton", -3, 0), water = Play.Bowl("WaterBowlButton", 3, 0);
        // Items on the wrong bowl are refused, and only the last item picked stays out.
        Play.Do("press Food", "click 3 0", "press Water", "click -3 0");
        Assert.Equal(("FoodBowl", "WaterBowl"), (food.tag, water.tag));
        Assert.Single(Engine.Objects, g => g.name == "FoodBag(Clone)" || g.name == "WaterBottle(Clone)");

        // A bowl on the selected layer refuses food.
        food.layer = LayerMask.NameToLayer("selected");
        Play.Do("press Food", "click -3 0");
        Assert.Equal("FoodBowl", food.tag);

        // A bowl cannot be placed over another; the tool stays until an empty spot is clicked.
        Play.Do("press FoodBowlButton", "click 3 0");
        Assert.True(level.Toolbar.clicked);
        Assert.Same(water, Play.At(3, 0));
        Play.Do("click 0 3");
        Assert.NotNull(Play.At(0, 3));
        Assert.False(level.Toolbar.clicked);
    }
}
