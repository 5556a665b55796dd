// Plain stand-in for Unity's 2D physics: box colliders, point casts, circle overlaps and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    // The box is centred on the object's position plus the offset; the object's scale is ignored.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// The box stays axis-aligned and the offset is not rotated, whereas in Unity a box
        /// collider turns with its object's rotation.
        /// </summary>
        internal Vector2 center => (Vector2)transform.position + offset;

        internal bool Holds(Vector2 point) =>
            Mathf.Abs(point.x - center.x) <= size.x / 2 && Mathf.Abs(point.y - center.y) <= size.y / 2;

        internal float DistanceTo(Vector2 point)
        {
            float dx = Mathf.Max(Mathf.Abs(point.x - center.x) - size.x / 2, 0);
            float dy = Mathf.Max(Mathf.Abs(point.y - center.y) - size.y / 2, 0);
            return Vector2.Distance(Vector2.zero, new Vector2(dx, dy));
        }

        internal bool Overlaps(BoxCollider2D other) =>
            Mathf.Abs(center.x - other.center.x) < (size.x + other.size.x) / 2 &&
            Mathf.Abs(center.y - other.center.y) < (size.y + other.size.y) / 2;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        static readonly string[] names =
            { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", "Contamination", "selected", "Immortal", "Destructible" };

        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName);
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // Enabled colliders on active objects, in the order they were made.
        static List<BoxCollider2D> Live() =>
            Engine.Active().SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();

        // The scripts only cast with a zero direction: the hit is the collider made last whose box holds the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Live().LastOrDefault(c => c.Holds(origin)) };

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.DistanceTo(point) <= radius).ToArray();

        /// <summary>
        /// Any two enabled boxes on different objects count as touching, with none of the trigger
        /// flag or rigidbody that Unity needs, and OnTriggerEnter2D is never sent, so first contact
        /// gets only OnTriggerStay2D.
        /// </summary>
        internal static void Triggers()
        {
            List<BoxCollider2D> live = Live();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j]))
                    {
                        now.Add((live[i], live[j]));
                        Tell(live[i], live[j], "OnTriggerStay2D");
                    }
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Where(pair => !now.Contains(pair)))
            {
                Tell(a, b, "OnTriggerExit2D");
            }
            touching = now;
        }

        static void Tell(BoxCollider2D a, BoxCollider2D b, string message)
        {
            foreach ((BoxCollider2D self, BoxCollider2D other) in new[] { (a, b), (b, a) })
            {
                foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (Engine.Receives(behaviour))
                    {
                        Engine.Send(behaviour, message, other);
                    }
                }
            }
        }

        internal static void Clear() => touching.Clear();
    }
}
