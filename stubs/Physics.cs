// Stand-in for the engine's physics: box colliders, raycasts against them, and rigidbody state.
// Nothing moves, falls or collides by itself: collisions and trigger entries are the host's
// messages.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // The nearest collider of an active object on a layer in the mask that the ray enters.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            direction = direction.normalized;
            foreach (var g in Host.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0))
            {
                foreach (var collider in g.GetComponents<Collider>())
                {
                    if (collider.Enter(origin, direction, out float distance, out Vector3 normal) && distance <= maxDistance && distance < nearest)
                    {
                        nearest = distance;
                        hitInfo = new RaycastHit { point = origin + direction * distance, normal = normal, collider = collider };
                    }
                }
            }
            return nearest < float.MaxValue;
        }
    }

    // A box: its object's position, rotation and localScale (a unit cube scaled).
    public class Collider : Component
    {
        // A ray that starts inside or on the box does not enter it.
        internal bool Enter(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 o = inverse * (origin - transform.position), d = inverse * direction, s = transform.localScale;
            float[] start = { o.x, o.y, o.z }, step = { d.x, d.y, d.z }, half = { Math.Abs(s.x) / 2f, Math.Abs(s.y) / 2f, Math.Abs(s.z) / 2f };
            float near = float.MinValue, far = float.MaxValue;
            int axis = 0;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                inside &= Math.Abs(start[i]) <= half[i] + 1e-4f;
                if (Math.Abs(step[i]) < 1e-9f)
                {
                    if (Math.Abs(start[i]) > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - start[i]) / step[i], t2 = (half[i] - start[i]) / step[i];
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                    axis = i;
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (inside || near > far || near < 0f) return false;
            float[] face = new float[3];
            face[axis] = step[axis] > 0f ? -1f : 1f;
            normal = transform.rotation * new Vector3(face[0], face[1], face[2]);
            distance = near;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 linearVelocity, angularVelocity;
        public bool isKinematic, useGravity = true;
        public RigidbodyConstraints constraints;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        // Force acts over one fixed step; Impulse changes the velocity at once.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            linearVelocity += force / mass * (mode == ForceMode.Impulse ? 1f : Host.FixedStep);
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionZ = 2
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    // What a host hands to OnCollisionEnter: the other object and the contact normal.
    public class Collision
    {
        public Collision(GameObject other, Vector3 normal)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { normal = normal } };
        }

        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
    }

    public class PhysicsMaterial : Object
    {
        public float dynamicFriction, staticFriction;
    }
}
