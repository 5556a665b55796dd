// Plain stand-in for the A* Pathfinding Project: the whole plane is walkable and agents walk straight to their target.
using UnityEngine;

namespace Pathfinding
{
    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;
    }

    public class AIPath : MonoBehaviour
    {
        public float maxSpeed = 1;
        public Vector3 desiredVelocity { get; private set; }

        void Update()
        {
            Transform target = GetComponent<AIDestinationSetter>()?.target;
            Vector3 toTarget = target == null ? Vector3.zero : target.position - transform.position;
            desiredVelocity = toTarget.magnitude == 0 ? Vector3.zero : toTarget / toTarget.magnitude * maxSpeed;
            if (target != null)
            {
                transform.position = Vector3.MoveTowards(transform.position, target.position, maxSpeed * Time.deltaTime);
            }
        }
    }

    public class Seeker : MonoBehaviour
    {
    }

    public class GraphNode
    {
        public bool Walkable = true;
    }

    public struct NNInfo
    {
        public GraphNode node;
    }

    public class NNConstraint
    {
        public bool constrainWalkability;
        public static NNConstraint Default => new NNConstraint();
    }

    public class Path
    {
        public bool error;
    }

    public static class PathUtilities
    {
        public static bool IsPathPossible(GraphNode a, GraphNode b) => a != null && b != null && a.Walkable && b.Walkable;
    }
}

namespace Pathfinding.Serialization
{
    public class SerializeSettings
    {
    }
}

public class AstarPath : MonoBehaviour
{
    public static AstarPath active { get; private set; }
    AstarPath() => active = this;
    /// <summary>
    /// Always returns a new walkable node, unlike the A* Pathfinding Project, which looks up the
    /// nearest node in its graphs.
    /// </summary>
    public Pathfinding.NNInfo GetNearest(Vector3 position, Pathfinding.NNConstraint constraint) => new Pathfinding.NNInfo { node = new Pathfinding.GraphNode() };
    /// <summary>
    /// Does nothing here, whereas the real Scan rebuilds the graphs.
    /// </summary>
    public void Scan() { }
}
