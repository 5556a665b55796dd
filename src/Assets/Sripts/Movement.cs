/*
 * Base class for agents steered by the A* Pathfinding Project. Every physics step hands
 * destination to the AIDestinationSetter and turns the sprite to face the way AIPath wants to
 * move. Subclasses override Start and FixedUpdate and must call the base versions so the
 * components are found and steering continues.
 */
using Pathfinding;
using UnityEngine;

public class MovementBase : MonoBehaviour
{
    protected AIPath aiPath;
    protected AIDestinationSetter destinationSetter;
    public float speed = 3f;
    public Transform[] spawnLocations;
    public Transform currentSpawn;
    public Transform destination;
    public Transform exit;
    public bool readyToMove;

    protected virtual void Start()
    {
        aiPath = GetComponent<AIPath>();
        destinationSetter = GetComponent<AIDestinationSetter>();
    }

    protected virtual void FixedUpdate()
    {
        SetDestination();
        UpdateSpriteDirection();
    }

    protected void UpdateSpriteDirection()
    {
        if (destination != null)
        {
            // The ±0.01 dead zone keeps the current facing when horizontal velocity is near zero,
            // so an idle agent does not flip back and forth.
            if (aiPath.desiredVelocity.x >= 0.01f)
            {
                SpriteFacingRight();
            }
            else if (aiPath.desiredVelocity.x <= -0.01f)
            {
                SpriteFacingLeft();
            }
        }
    }

    protected void SpriteFacingLeft()
    {
        Vector3 flipped = transform.localScale;
        // Using the absolute value sets the sign instead of toggling it, so repeated calls leave
        // the sprite facing the same way.
        flipped.x = Mathf.Abs(flipped.x) * -1;
        transform.localScale = flipped;
    }

    protected void SpriteFacingRight()
    {
        Vector3 flipped = transform.localScale;
        flipped.x = Mathf.Abs(flipped.x);
        transform.localScale = flipped;
    }

    protected void SetDestination()
    {
        destinationSetter.target = destination;
    }

    protected void DestroyIfAtDestination()
    {
        // Requires destination to be set. Arriving within 0.1 units removes the whole object.
        if (Vector3.Distance(transform.position, destination.position) <= 0.1f)
        {
            Destroy(gameObject);
        }
    }
}
