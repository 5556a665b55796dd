/*
 * Builds each scene's objects in code whenever the scene-loaded event fires, and records the parts
 * that the host reads in a fresh Level kept in Current. Register hooks Build to
 * SceneManager.sceneLoaded once. Build resets Current and the sprite cache, then builds either the
 * menu or the shared gameplay rig from Common, followed by a step for the particular level that
 * adjusts it. Those level steps find objects that Common made by their names and fill private
 * fields through reflection, so they have to run after Common. Small helpers create named,
 * positioned objects, images, texts and buttons, and their sprites come from a per-scene cache
 * keyed by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The parts of a built scene that the host and its status line read.
public class Level
{
    /// <summary>
    /// Seconds of simulated play in this scene, summed by the host each frame. Every build makes a
    /// new Level, so this starts at zero.
    /// </summary>
    public float Time;
    public LevelManagerAndTutorial Manager;
    /// <summary>
    /// Stays null in the main menu, and the status line uses that to tell the menu from a level.
    /// </summary>
    public CatCountAndSpawner Spawner;
    public CleanlinessBar Bar;
    public WinOrLose Result;
    public ToolBar Toolbar;
    /// <summary>
    /// Stays null in the endless level, which is built without a clock.
    /// </summary>
    public Clock Clock;
    public AstarPath Astar;
    public GameObject Cat;
    public GameObject Poop;
}

// What the Unity editor's scene files hold, built in code: the floor runs from -8 to 8 across and -4 to 4 up.
public static class Scenes
{
    /// <summary>
    /// The accepted scene names, with one Build case for each. A name outside this list would leave
    /// Current as an empty Level with nothing built.
    /// </summary>
    public static readonly string[] Names = { "MainMenu", "TutorialLvl", "CleaningLvl", "PestLvl", "PedestrianLvl", "EndlessLvl" };
    public static Level Current;
    /// <summary>
    /// Sprite cache keyed by name and cleared on each build. Within one scene the same name always
    /// gives the same Sprite object.
    /// </summary>
    static readonly Dictionary<string, Sprite> art = new Dictionary<string, Sprite>();
    /// <summary>
    /// Keeps Build from being subscribed twice, which would build each scene twice per load.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (!registered)
        {
            // Each load replaces Current and builds that scene's objects.
            SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
            registered = true;
        }
    }

    static void Build(string name)
    {
        // A new Level on every build, so nothing from the previous scene carries over. Common
        // fills this same object.
        Current = new Level();
        art.Clear();
        switch (name)
        {
            case "MainMenu":
                MainMenu();
                break;
            case "TutorialLvl":
                // The tutorial is the shared rig with 2 cats to feed, a 5-second spawn interval
                // and a clock. It also sets the private tutorialActive flag on the cat prefab's
                // hunger component.
                Set(Common(2, 5, true).Cat.GetComponent<HungerAndThirst>(), "tutorialActive", true);
                break;
            case "CleaningLvl":
                CleaningLvl(Common(3, 99999, true));
                break;
            case "PestLvl":
                PestLvl(Common(3, 5, true));
                break;
            case "PedestrianLvl":
                PedestrianLvl(Common(3, 5, true));
                break;
            case "EndlessLvl":
                // The endless level asks for a million cats, with an 8-second interval and no
                // clock.
                EndlessLvl(Common(1000000, 8, false));
                break;
        }
    }

    static void MainMenu()
    {
        Basics();
        LevelManagerAndTutorial manager = Manager();
        // Buttons Level0 to Level3 each call ToGameLevel with their own index.
        for (int i = 0; i < 4; i++)
        {
            // A per-iteration copy is needed because a lambda that captured i itself would see 4
            // for every button once the loop ends.
            int level = i;
            Button("Level" + i, manager.gameObject, () => manager.ToGameLevel(level));
        }
    }

    static Level Common(int catsToFeed, float interval, bool withClock)
    {
        // Works on the Level that Build has just put in Current, and returns it so that the level
        // steps can read its parts.
        Level level = Current;
        Basics();
        level.Astar = Make("A*").AddComponent<AstarPath>();

        GameObject storageObject = Make("GlobalSpriteStorage");
        GlobalSpriteStorage storage = storageObject.AddComponent<GlobalSpriteStorage>();
        storage.FoodBowl = Art("EmptyFoodBowl");
        storage.WaterBowl = Art("EmptyWaterBowl");
        storage.filledFoodBowl = Art("FullFoodBowl");
        storage.filledWaterBowl = Art("FullWaterBowl");
        storage.HalfWaterBowl = Art("HalfWaterBowl");
        storage.contaminatedPublicFoodBowl = Art("ContaminatedFoodBowl");
        storage.stagnentWater = Art("StagnantWaterBowl");
        storage.beserkCat = Art("BerserkCat");
        storage.PestsFoodBowl = Art("PestsFoodBowl");
        storage.PestsWaterBowl = Art("PestsWaterBowl");
        storage.broomItem = Prefab("Broom", "Broom");
        storage.broomPoopItem = Prefab("BroomPoop", "BroomPoop");
        storage.drainItem = Prefab("Drain", "Drain");

        // The poop template goes on the Contamination layer, the same layer whose bit becomes the
        // cleanliness bar's mask below.
        level.Poop = Prefab("Poop", "Poop", layer: LayerMask.NameToLayer("Contamination"));
        level.Poop.AddComponent<BoxCollider2D>();
        // The cat is built after the poop because its movement component holds the poop as its
        // contamination.
        level.Cat = CatPrefab(level.Poop);
        // Bowl ids 2 and 3 are the same numbers that the FoodBowlButton and WaterBowlButton
        // buttons pass to LoadItem below.
        GameObject foodBowl = BowlPrefab("FoodBowl", "EmptyFoodBowl", 2);
        foodBowl.AddComponent<PestAttraction>().timeUntilPestArrive = 30;
        GameObject waterBowl = BowlPrefab("WaterBowl", "EmptyWaterBowl", 3);
        WaterStagnation stagnation = waterBowl.AddComponent<WaterStagnation>();
        stagnation.timeUntilStagnation = 20;
        stagnation.timeUntilPestArrive = 30;

        GameObject cats = Make("Cats");
        // CatExit at (0, -6) and the spawn points at x = -10 and 10 all lie off the floor.
        Make("CatExit", null, 0, -6);
        Make("StandInFoodBowl", null, -50, 50, "filledFoodBowls");
        Make("StandInWaterBowl", null, 50, 50, "filledWaterBowls");
        GameObject ui = Make("Ui");

        GameObject events = Make("EventManager", tag: "catCounter");
        // The spawner lives on the object tagged catCounter.
        CatCountAndSpawner spawner = level.Spawner = events.AddComponent<CatCountAndSpawner>();
        spawner.numOfCatsFed = Text("CatsFed", ui, "0/0");
        spawner.interval = interval;
        spawner.parentObject = cats;
        spawner.spawnLocations = new[] { Make("CatSpawnLeft", events, -10, 0).transform, Make("CatSpawnRight", events, 10, 0).transform };
        spawner.numOfCatsToFeed = catsToFeed;
        spawner.catToSpawn = level.Cat;
        // source and spawnSounds are private fields, so they are filled through Set rather than by
        // plain assignment.
        Set(spawner, "source", events.AddComponent<AudioSource>());
        Set(spawner, "spawnSounds", new[] { new AudioClip { name = "Meow" }, new AudioClip { name = "Purr" } });

        GameObject scoreObject = Make("Cleanliness Score", ui);
        CleanlinessBar bar = level.Bar = scoreObject.AddComponent<CleanlinessBar>();
        // A mask with one bit. If Contamination were layer 8, the mask would be 1 << 8 = 256.
        bar.contaminationLayer = 1 << LayerMask.NameToLayer("Contamination");
        bar.cleanlinessImage = Picture("CleanlinessFill", scoreObject);
        bar.ScoreCount = Text("ScoreText", scoreObject, "0");
        bar.ScoreIncreaseRate = 10;

        GameObject toolbarObject = Make("Toolbar", ui);
        ToolBar toolbar = level.Toolbar = toolbarObject.AddComponent<ToolBar>();
        toolbar.foodbag = ItemPrefab("FoodBag");
        toolbar.waterbottle = ItemPrefab("WaterBottle");
        toolbar.bowl = foodBowl;
        toolbar.water = waterBowl;
        toolbar.trashcan = ItemPrefab("TrashCan");
        toolbar.listOfCats = cats;
        string[] items = { "Food", "Water", "FoodBowlButton", "WaterBowlButton", "Trash" };
        for (int i = 0; i < items.Length; i++)
        {
            // Copy of the loop counter, for the same capture reason as in the menu. The buttons
            // pass ids 0 to 4 in the order of items.
            int id = i;
            Button(items[i], toolbarObject, () => toolbar.LoadItem(id));
        }
        // The Cancel image gets a Destroy component, and that component's OnObjectClick becomes
        // the button's listener.
        Destroy cancel = Picture("Cancel", toolbarObject).gameObject.AddComponent<Destroy>();
        cancel.toolBar = toolbar;
        Button(cancel.gameObject, cancel.OnObjectClick);

        GameObject cleaningObject = Make("Cleaning", ui);
        Cleaning cleaning = cleaningObject.AddComponent<Cleaning>();
        cleaning.toolbar = toolbar;
        // The starting tool id is 100, outside the 0 to 2 that the Broom, Scoop and Drain buttons
        // pass.
        cleaning.ActiveToolID = 100;
        Set(cleaning, "cleaningBar", bar);
        string[] tools = { "Broom", "Scoop", "Drain" };
        for (int i = 0; i < tools.Length; i++)
        {
            int id = i;
            Button(tools[i], cleaningObject, () => cleaning.CleaningToolActive(id));
        }
        GameObject extraObject = Make("ExtraCleaningTools", ui);
        ExtraCleaningTools extra = extraObject.AddComponent<ExtraCleaningTools>();
        extra.toolbarAnim = extraObject.AddComponent<Animator>();
        // Swap and SwapBack both call SwapBars.
        Button("Swap", extraObject, extra.SwapBars);
        Button("SwapBack", extraObject, extra.SwapBars);

        // The result component sits on the Ui root and reads the same spawner, bar and fill image
        // as the clock.
        WinOrLose result = level.Result = ui.AddComponent<WinOrLose>();
        result.catCount = spawner;
        result.cleaninessBar = bar;
        result.cleaninessLevel = bar.cleanlinessImage;
        result.GameWinScreen = Picture("WinScreen", ui).gameObject;
        result.stars = Make("Stars", result.GameWinScreen);
        for (int i = 1; i <= 3; i++)
        {
            Picture("Star" + i, result.stars);
        }
        result.GameLoseScreen = Picture("LoseScreen", ui).gameObject;
        // Both end screens start hidden. The status line shows WIN or LOSE only once one of them
        // is active.
        result.GameWinScreen.SetActive(false);
        result.GameLoseScreen.SetActive(false);

        if (withClock)
        {
            Clock clock = level.Clock = Make("Clock", ui).AddComponent<Clock>();
            clock.winOrLose = result;
            clock.levelDuration = 4;
            clock.timerImage = clock.gameObject.AddComponent<Image>();
            clock.timerImage.fillAmount = 0;
            // The handle is created with a RectTransform, so the cast succeeds. The transform of a
            // plain new GameObject would not be a RectTransform.
            clock.clockHandle = (RectTransform)new GameObject("ClockHandle", typeof(RectTransform)).transform;
            clock.clockHandle.parent = clock.transform;
            clock.catCount = spawner;
            clock.cleaninessBar = bar;
        }

        // The manager comes last. Besides Retry and Menu it gets the Help panel and the HelpButton
        // and Quit buttons.
        LevelManagerAndTutorial manager = Manager();
        Button("Retry", manager.gameObject, manager.Retry);
        Button("Menu", manager.gameObject, manager.BackToMenu);
        return level;
    }

    static void CleaningLvl(Level level)
    {
        // The guided cat is hungry and thirsty, and leaves its food bowl contaminated for the broom step.
        level.Cat.GetComponent<CatMovement>().Odds = 1;
        // Narrows the prefab's four candidate values to 40 and 60.
        level.Cat.GetComponent<HungerAndThirst>().randomRange = new float[] { 40, 60 };
        // The Screen object covers the whole 16 by 8 floor with its collider.
        GameObject screen = Make("Screen", null, 0, 0, "Screen");
        Drawn(screen, "Screen");
        screen.AddComponent<BoxCollider2D>().size = new Vector2(16, 8);
        CleaningLevel tutorial = Make("CleaningLevel").AddComponent<CleaningLevel>();
        // Twelve hidden prompts. Only the first gets a button, PlaceFoodBowl, and only the last,
        // GameStart.
        List<GameObject> prompts = Prompts(tutorial.gameObject, 12);
        Button("PlaceFoodBowl", prompts[0], tutorial.PlaceFoodBowl);
        Button("GameStart", prompts[11], tutorial.gameStart);
        Set(tutorial, "promptList", prompts);
        // Every name here is a button that Common made. Locked disables them in this order, and
        // the tutorial receives them as a list.
        Set(tutorial, "buttonList", Locked("Food", "Water", "FoodBowlButton", "WaterBowlButton", "Swap", "Broom", "Scoop", "Trash", "Drain", "SwapBack"));
        Set(tutorial, "clickList", Enumerable.Range(0, 4).Select(i => Hidden(Picture("Click" + i, tutorial.gameObject).gameObject)).ToList());
        Set(tutorial, "catSpawner", level.Spawner);
        Set(tutorial, "toolBar", level.Toolbar);
        // Found by name because the Level keeps no reference to the extra tools.
        Set(tutorial, "extraCleaningTools", GameObject.Find("ExtraCleaningTools").GetComponent<ExtraCleaningTools>());
        Set(tutorial, "poop", level.Poop);
        Set(tutorial, "screen", screen);
    }

    static void PestLvl(Level level)
    {
        // The pest level starts with spawning and the clock both switched off.
        level.Spawner.enabled = false;
        level.Clock.enabled = false;
        // An active object named FoodBowl at (3, -1) with the Pests tag on the Contamination
        // layer. It shares its name with the inactive bowl prefab.
        GameObject pests = Make("FoodBowl", null, 3, -1, "Pests", LayerMask.NameToLayer("Contamination"));
        Drawn(pests, "PestsFoodBowl");
        pests.AddComponent<BoxCollider2D>();
        GameObject blackScreen = Picture("BlackScreen", null).gameObject;
        PestLevel tutorial = Make("PestLevel").AddComponent<PestLevel>();
        List<GameObject> prompts = Prompts(tutorial.gameObject, 4);
        Button("ProceedToCleaning", prompts[0], tutorial.ProceedToCleaning);
        Button("GameResume", prompts[3], tutorial.GameResume);
        Set(tutorial, "tutorialPrompts", prompts.ToArray());
        // ToArray is needed because this tutorial's fields are arrays while CleaningLevel's are
        // lists. Set does not convert, so the value's type has to be assignable to the field.
        Set(tutorial, "buttons", Locked("Swap", "Trash", "Food", "Water", "FoodBowlButton", "WaterBowlButton", "Broom", "Scoop", "Drain", "SwapBack").ToArray());
        Set(tutorial, "toolBar", level.Toolbar);
        Set(tutorial, "extraCleaningTools", GameObject.Find("ExtraCleaningTools").GetComponent<ExtraCleaningTools>());
        Set(tutorial, "catSpawner", level.Spawner);
        Set(tutorial, "blackScreen", blackScreen);
        Set(tutorial, "clock", level.Clock);
    }

    static void PedestrianLvl(Level level)
    {
        // Adds a second movement component to the cat prefab and wires it to the same parts as
        // CatMovement.
        CatMovementTest berserkCheck = level.Cat.AddComponent<CatMovementTest>();
        berserkCheck.aiSetter = level.Cat.GetComponent<AIDestinationSetter>();
        berserkCheck.beserkCat = level.Cat.GetComponent<BeserkCat>();
        berserkCheck.hungerAndthirst = level.Cat.GetComponent<HungerAndThirst>();
        berserkCheck.catAnimator = level.Cat.GetComponent<Animator>();
        berserkCheck.contamination = level.Poop;
        // Hunger and thirst empty in 30 seconds here instead of the prefab's 120.
        Set(level.Cat.GetComponent<HungerAndThirst>(), "timeToEmptyFoodOrThirstBar", 30f);

        // Pedestrians spawn from children of the PersonSpawn object, at (-10, 3) and (10, 3),
        // every 4 seconds.
        GameObject spawn = Make("PersonSpawn", tag: "PersonSpawn");
        GameObject person = Prefab("Person", "Person", "Person");
        person.AddComponent<BoxCollider2D>();
        person.AddComponent<PersonMovement>();
        PeopleSpawner people = Make("PeopleSpawner").AddComponent<PeopleSpawner>();
        people.interval = 4;
        people.spawnLocations = new[] { Make("LeftSpawn", spawn, -10, 3).transform, Make("RightSpawn", spawn, 10, 3).transform };
        people.person = person;
    }

    static void EndlessLvl(Level level)
    {
        EndlessLevel endless = Make("EndlessLevel").AddComponent<EndlessLevel>();
        endless.cleaninessBar = level.Bar;
        endless.gameEnd = level.Result;
        endless.catCountAndSpawner = level.Spawner;
        // The fade image starts hidden and gets an Animator.
        GameObject fade = Hidden(Picture("Fade", null).gameObject);
        fade.AddComponent<Animator>();
        Set(endless, "blackScreen", fade);
        // Three backgrounds are made, all active. The next two lines hide Background1 and
        // Background2, leaving Background0. Find only works on them because they are still active
        // at that point.
        Set(endless, "backgrounds", Enumerable.Range(0, 3).Select(i => Drawn(Make("Background" + i), "Background" + i).gameObject).ToArray());
        GameObject.Find("Background1").SetActive(false);
        GameObject.Find("Background2").SetActive(false);
        Set(endless, "numberOfCatsSpawned", 10);
        Set(endless, "difficultyIncreaseRate", 1f);
        Set(endless, "astarPath", level.Astar);
        // Gives the spawner a reference back to the endless controller through its private field.
        Set(level.Spawner, "endless", endless);
    }

    static void Basics()
    {
        // Each scene gets its own camera tagged MainCamera and an EventSystem for button
        // selection.
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        Make("EventSystem").AddComponent<EventSystem>();
    }

    static LevelManagerAndTutorial Manager()
    {
        // Also stores the manager in Current, so the menu and the levels both expose it.
        LevelManagerAndTutorial manager = Current.Manager = Make("LevelManager").AddComponent<LevelManagerAndTutorial>();
        manager.Tutorial = Make("Help", manager.gameObject);
        NavigateTutorial pages = manager.Tutorial.AddComponent<NavigateTutorial>();
        pages.TutorialImages = new[] { Art("HelpPage1"), Art("HelpPage2"), Art("HelpPage3") };
        pages.TutorialDisplay = Picture("HelpPicture", manager.Tutorial);
        // The help panel opens on the first of its three pages.
        pages.TutorialDisplay.sprite = pages.TutorialImages[0];
        pages.BackButton = Button("Back", manager.Tutorial, pages.Back).gameObject;
        pages.NextButton = Button("Next", manager.Tutorial, pages.Next).gameObject;
        // The help panel stays hidden until HelpButton toggles it.
        manager.Tutorial.SetActive(false);
        Button("HelpButton", manager.gameObject, manager.ToggleTutorial);
        Button("Quit", manager.gameObject, manager.Quit);
        return manager;
    }

    static GameObject CatPrefab(GameObject poop)
    {
        GameObject cat = Prefab("Cat", "Cat", "Cat");
        cat.AddComponent<BoxCollider2D>();
        Animator animator = cat.AddComponent<Animator>();
        cat.AddComponent<Seeker>();
        AIDestinationSetter setter = cat.AddComponent<AIDestinationSetter>();
        // The cat walks at 1.5 units per second.
        cat.AddComponent<AIPath>().maxSpeed = 1.5f;
        CatMovement movement = cat.AddComponent<CatMovement>();
        HungerAndThirst hunger = cat.AddComponent<HungerAndThirst>();
        BeserkCat berserk = cat.AddComponent<BeserkCat>();
        movement.contamination = poop;
        movement.aiSetter = setter;
        movement.beserkCat = berserk;
        movement.hungerAndthirst = hunger;
        movement.catAnimator = animator;
        // Odds is 4 on the prefab, and the cleaning level lowers it to 1.
        movement.Odds = 4;
        hunger.catMovement = movement;
        hunger.randomRange = new float[] { 40, 60, 80, 100 };
        hunger.hungerImage = Picture("HungerBar", cat);
        hunger.thirstImage = Picture("ThirstBar", cat);
        // A full bar takes 120 seconds to empty. The pedestrian level overrides this to 30.
        Set(hunger, "timeToEmptyFoodOrThirstBar", 120f);
        berserk.hungerAndThirst = hunger;
        berserk.anim = animator;
        berserk.timeUntilBeserk = 2;
        return cat;
    }

    static GameObject BowlPrefab(string name, string sprite, int id)
    {
        // The bowl's tag is its own name, FoodBowl or WaterBowl.
        GameObject bowl = Prefab(name, sprite, name);
        bowl.AddComponent<BoxCollider2D>();
        bowl.AddComponent<MoveUnfilled>().id = id;
        // The Left, Right and FillSpace children sit at (-1, 0), (1, 0) and (0, 0.5), offsets from
        // the bowl at the origin, and they are copied together with it.
        Make("Left", bowl, -1, 0);
        Make("Right", bowl, 1, 0);
        Make("FillSpace", bowl, 0, 0.5f);
        return bowl;
    }

    static GameObject ItemPrefab(string name)
    {
        GameObject item = Prefab(name, name);
        item.AddComponent<BoxCollider2D>();
        item.AddComponent<Animator>();
        return item;
    }

    // A prefab is an inactive object: it never runs and is never found.
    static GameObject Prefab(string name, string sprite, string tag = "Untagged", int layer = 0)
    {
        // Hidden before its sprite is added. Instantiate copies this inactive template and
        // activates the copy.
        GameObject prefab = Hidden(Make(name, null, 0, 0, tag, layer));
        Drawn(prefab, sprite);
        return prefab;
    }

    /// <summary>
    /// Prompt0 to Prompt(count-1), each an image and all hidden.
    /// </summary>
    static List<GameObject> Prompts(GameObject parent, int count) =>
        Enumerable.Range(0, count).Select(i => Hidden(Picture("Prompt" + i, parent).gameObject)).ToList();

    static List<Button> Locked(params string[] names)
    {
        // GameObject.Find gives null for a missing name, and GetComponent on null then throws.
        // Every listed button therefore has to exist and be active when the level step runs.
        List<Button> buttons = names.Select(n => GameObject.Find(n).GetComponent<Button>()).ToList();
        buttons.ForEach(b => b.interactable = false);
        return buttons;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", int layer = 0)
    {
        var made = new GameObject(name) { tag = tag, layer = layer };
        // The parent is set before the position, so x and y are world coordinates and not offsets
        // from the parent.
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y);
        return made;
    }

    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static Sprite Art(string name)
    {
        if (!art.TryGetValue(name, out Sprite sprite))
        {
            art[name] = sprite = new Sprite { name = name };
        }
        return sprite;
    }

    static SpriteRenderer Drawn(GameObject g, string sprite)
    {
        SpriteRenderer renderer = g.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite);
        return renderer;
    }

    static Image Picture(string name, GameObject parent)
    {
        // The image's sprite is named after its object, so look prints each UI image under its own
        // name.
        Image image = Make(name, parent).AddComponent<Image>();
        image.sprite = Art(name);
        return image;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text)
    {
        TextMeshProUGUI label = Make(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each button is an image named after it, with the given action as its listener.
    /// </summary>
    static Button Button(string name, GameObject parent, Action onClick) => Button(Picture(name, parent).gameObject, onClick);

    static Button Button(GameObject g, Action onClick)
    {
        Button button = g.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // Unity's serializer fills private [SerializeField] fields too.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
