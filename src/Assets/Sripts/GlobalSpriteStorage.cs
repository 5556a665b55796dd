/*
 * Copies sprites and prefabs assigned in the inspector into static fields during Start. Other code
 * can then read them through the class without holding a reference to this component.
 */
using UnityEngine;

public class GlobalSpriteStorage : MonoBehaviour
{
    public Sprite FoodBowl;
    public Sprite WaterBowl;
    public Sprite filledFoodBowl;
    public Sprite filledWaterBowl;
    public Sprite HalfWaterBowl;
    public Sprite contaminatedPublicFoodBowl;
    public Sprite stagnentWater;
    public Sprite beserkCat;
    public GameObject broomItem;
    public GameObject broomPoopItem;
    public GameObject drainItem;
    //pestlevel
    public Sprite PestsFoodBowl;
    public Sprite PestsWaterBowl;
    
    /// <summary>
    /// These static fields stay null until this component's Start has run. A second instance would
    /// overwrite them with its own assignments.
    /// </summary>
    public static Sprite emptyFoodBowl;
    public static Sprite emptyWaterBowl;
    public static Sprite fullFoodBowl;
    public static Sprite fullWaterBowl;
    public static Sprite halfEmptyWaterBowl;
    public static Sprite contaminatedFoodBowl;
    public static Sprite stagnentWaterBowl;
    public static Sprite beserkingCat;
    public static GameObject Broom;
    public static GameObject BroomPoop;
    //pestlevel
    public static Sprite FoodBowlWithPests;
    public static Sprite WaterBowlWithPests;
    public static GameObject Drain;

    /// <summary>
    /// Each static is paired with one inspector field, so a new asset needs both fields and an
    /// assignment here.
    /// </summary>
    void Start()
    {
        emptyFoodBowl = FoodBowl;
        emptyWaterBowl = WaterBowl;
        contaminatedFoodBowl = contaminatedPublicFoodBowl;
        stagnentWaterBowl = stagnentWater;
        fullFoodBowl = filledFoodBowl;
        fullWaterBowl = filledWaterBowl;
        Broom = broomItem;
        BroomPoop = broomPoopItem;
        Drain = drainItem;
        beserkingCat = beserkCat;
        halfEmptyWaterBowl = HalfWaterBowl;
        FoodBowlWithPests = PestsFoodBowl;
        WaterBowlWithPests = PestsWaterBowl;
    }
}
