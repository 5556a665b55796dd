using System.Linq;
using UnityEngine;
using Xunit;

public class CatTests
{
    // Cats come in from the left only, each 60 hungry and 60 thirsty.
    static Level Tutorial(System.Action<Level> setup = null) => Play.Load("TutorialLvl", l =>
    {
        l.Spawner.spawnLocations = l.Spawner.spawnLocations.Take(1).ToArray();
        l.Cat.GetComponent<HungerAndThirst>().randomRange = new float[] { 60 };
        setup?.Invoke(l);
    });

    [Fact]
    public void CatEatsAtTheNearestBowlDrinksAndLeavesFed()
    {
        Level level = Tutorial(l =>
        {
            l.Spawner.numOfCatsToFeed = 1;
            l.Cat.GetComponent<CatMovement>().Odds = 0;
            l.Cat.GetComponent<CatMovement>().waterOdds = 5;
        });
        GameObject near = Play.Bowl("FoodBowlButton", -4, 0), far = Play.Bowl("FoodBowlButton", 4, 0), water = Play.Bowl("WaterBowlButton", 0, -3);
        Play.Do("press Food", "click -4 0", "press Food", "click 4 0", "wait 5", "press Water", "click 0 -3");
        CatMovement cat = GameObject.FindGameObjectWithTag("Cat").GetComponent<CatMovement>();
        Assert.Same(near.transform.Find("Left"), cat.destination);
        Assert.Equal(LayerMask.NameToLayer("selected"), near.layer);

        Play.Do("wait 4");
        Assert.Equal(2, cat.hungerAndthirst.TimeTaken, 3);
        Play.Do("wait 12");
        Assert.Equal("EmptyFoodBowl", Play.Sprite(near));
        Assert.True(near.GetComponent<MoveUnfilled>().enabled);
        Assert.Equal("filledFoodBowls", far.tag);
        Assert.Equal("HalfWaterBowl", Play.Sprite(water));
        Assert.Equal("filledWaterBowls", water.tag);
        Assert.Null(GameObject.FindGameObjectWithTag("Cat"));
        Assert.Equal(1, level.Spawner.catsFed);
        Assert.True(level.Spawner.catsHaveBeenFed);
        Assert.Equal(100, level.Bar.Score);
        Assert.True(level.Result.GameWinScreen.activeSelf);
    }

    [Fact]
    public void CatWithNoBowlStarvesAndLeavesUnsatisfied()
    {
        Level level = Play.Load("CleaningLvl");
        Play.Do("wait 3.1");
        HungerAndThirst cat = GameObject.FindGameObjectWithTag("Cat").GetComponent<HungerAndThirst>();
        Assert.True(cat.starveAndThirst);
        float hunger = cat.hungerImage.fillAmount, thirst = cat.thirstImage.fillAmount;
        Play.Do("wait 1");
        Assert.True(cat.hungerImage.fillAmount < hunger && cat.thirstImage.fillAmount < thirst);

        Play.Do("wait 90");
        Assert.True(cat.unsatisfied);
        Assert.Null(GameObject.FindGameObjectWithTag("Cat"));
        Assert.Equal(-100, level.Bar.Score);
        Assert.Equal(0, level.Spawner.catsFed);
        Assert.Equal(4, level.Spawner.numOfCatsToSpawn);
    }

    [Fact]
    public void CatsSkipWhatTheyHadAndWhatIsReservedAndEmptyAHalfBowl()
    {
        Tutorial(l => l.Cat.GetComponent<CatMovement>().waterOdds = 5);
        Play.Do("wait 10.1");
        CatMovement[] cats = GameObject.FindGameObjectsWithTag("Cat").Select(c => c.GetComponent<CatMovement>()).ToArray();
        cats[0].hasCatAte = true;
        GameObject food = Play.Bowl("FoodBowlButton", -6, 0), water = Play.Bowl("WaterBowlButton", 6, 0);
        Play.Do("press Food", "click -6 0");
        Assert.Null(cats[0].destination);
        Assert.Same(food.transform, cats[1].destination.parent);

        Play.Do("press Water", "click 6 0");
        water.GetComponent<SpriteRenderer>().sprite = GlobalSpriteStorage.halfEmptyWaterBowl;
        Assert.Same(water.transform, cats[0].destination.parent);
        Play.Do("wait 5");
        Assert.True(cats[1].hasCatAte);
        Assert.Null(cats[1].destination);
        Assert.True(cats[1].hungerAndthirst.starveAndThirst);

        Play.Do("wait 10");
        Assert.Equal("EmptyWaterBowl", Play.Sprite(water));
        Assert.Equal("WaterBowl", water.tag);
        Assert.True(water.GetComponent<MoveUnfilled>().enabled);
    }
}
