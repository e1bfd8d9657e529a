// Stand-in for the Unity engine's physics (not a physics engine): world-axis boxes hit by rays,
// a character controller standing on a floor at y = 0, and bodies that only record forces.
using System;

namespace UnityEngine
{
    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public bool isTrigger;
        /// <summary>Offset of the box from its object's position, in world axes.</summary>
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Contains(Vector3 p)
        {
            Vector3 d = p - (transform.position + center);
            return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
        }

        /// <summary>Distance along the ray to where it enters the box, or -1 when it misses.</summary>
        internal float Entry(Ray ray)
        {
            if (Contains(ray.origin)) { return -1f; }
            Vector3 c = transform.position + center;
            float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] h = { size.x / 2, size.y / 2, size.z / 2 };
            float near = 0f, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f) { if (Math.Abs(o[i]) > h[i]) { return -1f; } continue; }
                float a = (-h[i] - o[i]) / d[i], b = (h[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : -1f;
        }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        /// <summary>Moves while enabled; the floor at y = 0 stops it and grounds it.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) { return CollisionFlags.None; }
            Vector3 start = transform.position, end = start + motion;
            isGrounded = end.y <= 0f;
            if (isGrounded) { end.y = 0f; }
            transform.position = end;
            velocity = (end - start) / Time.deltaTime;
            collisionFlags = isGrounded ? CollisionFlags.Below : CollisionFlags.None;
            return collisionFlags;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 force, torque;
        public void AddForce(Vector3 f) => force += f;
        public void AddTorque(Vector3 t) => torque += t;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        /// <summary>Finds the nearest enabled box of an active object along the ray within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                float d = box.enabled ? box.Entry(ray) : -1f;
                if (d >= 0f && d <= maxDistance && (hit.collider is null || d < hit.distance))
                {
                    hit.collider = box;
                    hit.distance = d;
                }
            }
            return hit.collider is not null;
        }
    }
}
