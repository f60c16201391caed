// Stand-in for the Unity engine: plain physics and navigation. Every collider is a sphere of its
// radius at its object's position; bodies and agents move in straight lines, with no gravity or
// ground. Only the members that the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class SphereCollider : Collider { }

    public class CapsuleCollider : Collider { }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// An impulse on a body of mass 1: the velocity changes by the force, turned by the body's
        /// rotation.
        /// </summary>
        public void AddRelativeForce(float x, float y, float z, ForceMode mode)
        {
            velocity += transform.rotation * new Vector3(x, y, z);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// The nearest enabled collider that the ray meets within maxDistance; a collider that
        /// holds the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (var collider in Host.Live<Collider>().Where(c => c.enabled))
            {
                var toCentre = collider.transform.position - origin;
                float along = Vector3.Dot(toCentre, direction.normalized);
                float missSquared = Vector3.Dot(toCentre, toCentre) - along * along;
                float radiusSquared = collider.radius * collider.radius;
                if (toCentre.magnitude <= collider.radius || along < 0f || missSquared > radiusSquared) continue;
                float distance = along - System.MathF.Sqrt(radiusSquared - missSquared);
                if (distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Moves bodies and agents, then sends OnTriggerEnter to both objects of each pair that
        /// starts to overlap, where one of the two is a trigger.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (var body in Host.Live<Rigidbody>())
            {
                body.transform.position += body.velocity * deltaTime;
            }
            foreach (var agent in Host.Live<AI.NavMeshAgent>())
            {
                agent.Move(deltaTime);
            }
            var colliders = Host.Live<Collider>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var entering = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((a.isTrigger || b.isTrigger)
                        && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)) && !touching.Contains((b, a))) entering.Add((a, b));
                    }
                }
            }
            touching = now;
            foreach (var (a, b) in entering)
            {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// On the mesh while enabled; walks straight to its destination at speed and stops within
    /// stoppingDistance.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public Vector3 velocity;
        Vector3 destination;
        bool hasPath;

        public bool isOnNavMesh => enabled;

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal void Move(float deltaTime)
        {
            if (!enabled || isStopped || remainingDistance <= stoppingDistance) return;
            var way = destination - transform.position;
            transform.position += way.normalized * System.MathF.Min(speed * deltaTime, way.magnitude);
        }
    }
}
