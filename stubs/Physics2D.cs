// Stand-in for Unity: 2D physics as far as the scripts use it. Rigidbody2D moves its transform
// at once, and circle colliders send the trigger messages. There is no simulation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public float angularVelocity { get; set; }

        public void MovePosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        internal virtual bool Overlaps(Collider2D other) => false;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = .5f;

        internal override bool Overlaps(Collider2D other)
        {
            return other is CircleCollider2D circle
                && Vector2.Distance(transform.position, other.transform.position) < radius + circle.radius;
        }
    }

    internal static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> Overlaps = new();

        /// <summary>
        /// Sends OnTriggerEnter2D or OnTriggerExit2D to the scripts of both objects when a pair
        /// with a trigger among them starts or stops overlapping.
        /// </summary>
        internal static void CheckTriggers()
        {
            var colliders = Object.FindObjectsOfType<Collider2D>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject)
                    {
                        continue;
                    }

                    bool touching = a.enabled && b.enabled && a.Overlaps(b);
                    if (touching && Overlaps.Add((a, b)))
                    {
                        Send(a, b, "OnTriggerEnter2D");
                    }
                    else if (!touching && Overlaps.Remove((a, b)))
                    {
                        Send(a, b, "OnTriggerExit2D");
                    }
                }
            }

            // A pair on an object that went inactive stops touching too.
            foreach (var pair in Overlaps.Where(p => !p.Item1.gameObject.activeSelf || !p.Item2.gameObject.activeSelf).ToList())
            {
                Overlaps.Remove(pair);
                Send(pair.Item1, pair.Item2, "OnTriggerExit2D");
            }
        }

        private static void Send(Collider2D a, Collider2D b, string message)
        {
            foreach (var script in a.gameObject.Scripts.ToList())
            {
                Host.Send(script, message, b);
            }

            foreach (var script in b.gameObject.Scripts.ToList())
            {
                Host.Send(script, message, a);
            }
        }
    }
}
