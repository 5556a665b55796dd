/*
 * Sends a pedestrian from the spawn point it is parented under to the opposite spawn point, and
 * destroys it on arrival.
 */
using UnityEngine;

public class PedestrianMovement : MovementBase
{
    protected override void Start()
    {
        base.Start();
        InitDestination();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        DestroyIfAtDestination();
    }

    protected void InitDestination()
    {
        // The object must be parented under LeftSpawn or RightSpawn, whose shared parent holds
        // both. Any other parent leaves destination unset.
        Transform parent = transform.parent;

        if (parent.name == "LeftSpawn")
        {
            destination = parent.parent.Find("RightSpawn");
        }
        else if (parent.name == "RightSpawn")
        {
            destination = parent.parent.Find("LeftSpawn");
        }
        else
        {
            Debug.LogError("Parent name not found!");
        }
    }
}
