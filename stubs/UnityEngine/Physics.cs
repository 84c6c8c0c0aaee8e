// Stand-in for the Unity engine's physics (namespace UnityEngine), not a physics engine: colliders
// answer raycasts (a MeshCollider against its mesh's triangles, box and circle shapes against their
// outline), bodies keep velocities that forces change, and Collision / Collision2D are plain holders
// that the host fills when it delivers a contact. Nothing moves or collides by itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;

        public Rigidbody rigidbody { get { return collider.rigidbody; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public float distance;
        public Collider2D collider;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;

        public Rigidbody rigidbody { get { return collider.rigidbody; } }
    }

    public class Collision2D
    {
        public Collider2D collider;

        public Rigidbody2D rigidbody { get { return collider.rigidbody2D; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public abstract class Collider : Component
    {
        /// <summary>Finds where the ray, in the collider's own space, first meets it.</summary>
        internal abstract bool LocalCast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal);

        internal abstract IEnumerable<Vector3> LocalPoints();

        public Bounds bounds
        {
            get
            {
                Vector3[] points = LocalPoints().Select(p => transform.TransformPoint(p)).ToArray();
                Bounds b = new Bounds();
                for (int i = 0; i < 3; i++)
                {
                    b.min[i] = points.Min(p => p[i]);
                    b.max[i] = points.Max(p => p[i]);
                }
                return b;
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float distance;
            Vector3 normal;
            if (!LocalCast(o, d, out distance, out normal) || distance > maxDistance) return false;
            hitInfo.point = ray.GetPoint(distance);
            hitInfo.normal = (transform.rotation * normal).normalized;
            hitInfo.distance = distance;
            hitInfo.collider = this;
            return true;
        }

        /// <summary>Slab test against an axis-aligned box; a ray starting inside meets it at 0 when
        /// inside counts.</summary>
        internal static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, bool inside, out float distance, out Vector3 normal)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            distance = 0;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                    normal = Vector3.zero;
                    normal[i] = -Math.Sign(d[i]);
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || far < 0 || near < 0 && !inside) return false;
            distance = Math.Max(near, 0);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool LocalCast(Vector3 o, Vector3 d, out float distance, out Vector3 normal)
        {
            return Slab(o, d, center - size / 2, center + size / 2, false, out distance, out normal);
        }

        internal override IEnumerable<Vector3> LocalPoints() { return new[] { center - size / 2, center + size / 2 }; }
    }

    /// <summary>Raycasts meet the triangles of sharedMesh from either side.</summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        /// <summary>
        /// Unity's physics queries skip the back faces of a mesh unless queriesHitBackfaces is on;
        /// this cast takes either face.
        /// </summary>
        internal override bool LocalCast(Vector3 o, Vector3 d, out float distance, out Vector3 normal)
        {
            distance = float.PositiveInfinity;
            normal = Vector3.zero;
            Vector3[] v = sharedMesh.vertices;
            int[] tri = sharedMesh.triangles;
            for (int i = 0; i + 2 < tri.Length; i += 3)
            {
                Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a;
                Vector3 p = Vector3.Cross(d, e2);
                float det = Vector3.Dot(e1, p);
                if (Math.Abs(det) < 1e-9) continue;
                Vector3 s = o - a;
                float u = Vector3.Dot(s, p) / det;
                Vector3 q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(d, q) / det;
                float t = Vector3.Dot(e2, q) / det;
                if (u < 0 || w < 0 || u + w > 1 || t < 0 || t >= distance) continue;
                distance = t;
                normal = Vector3.Cross(e1, e2).normalized;
            }
            return distance < float.PositiveInfinity;
        }

        internal override IEnumerable<Vector3> LocalPoints() { return sharedMesh.vertices; }
    }

    public class Collider2D : Component
    {
        /// <summary>Where a ray in local space first meets the shape; inside counts as 0.</summary>
        internal virtual bool LocalCast(Vector2 o, Vector2 d, out float distance)
        {
            // A Collider2D of any shape but box or circle is never hit by Physics2D.Raycast in
            // this stub.
            distance = 0;
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool LocalCast(Vector2 o, Vector2 d, out float distance)
        {
            Vector3 normal;
            Vector3 half = new Vector3(size.x / 2, size.y / 2, 1);
            return Collider.Slab(o, d, -half, half, true, out distance, out normal);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool LocalCast(Vector2 o, Vector2 d, out float distance)
        {
            // |o + d t| = radius, solved for the smaller t that is not behind the origin.
            float a = d.x * d.x + d.y * d.y, b = 2 * (o.x * d.x + o.y * d.y), c = o.x * o.x + o.y * o.y - radius * radius;
            float disc = b * b - 4 * a * c;
            distance = 0;
            if (c <= 0) return true;
            if (disc < 0) return false;
            distance = (-b - Mathf.Sqrt(disc)) / (2 * a);
            return distance >= 0;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest hit on any collider of an active object.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                RaycastHit hit;
                if (c.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }
    }

    public static class Physics2D
    {
        /// <summary>The nearest box or circle collider the ray meets within distance; a ray that
        /// starts inside one meets it at its origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // The result has no conversion to bool here, unlike Unity's RaycastHit2D, so a miss
            // shows only as a null collider.
            RaycastHit2D best = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                Vector3 o = c.transform.InverseTransformPoint(origin);
                Vector3 d = c.transform.InverseTransformPoint((Vector3)(origin + dir)) - o;
                float t;
                if (c.LocalCast(o, d, out t) && t <= distance && (best.collider == null || t < best.distance))
                {
                    best.collider = c;
                    best.distance = t;
                    best.point = origin + dir * t;
                }
            }
            return best;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float drag;
        public bool useGravity = true;
        public bool freezeRotation;
        bool sleeping;

        public bool IsSleeping() { return sleeping; }

        public void Sleep()
        {
            sleeping = true;
            velocity = angularVelocity = Vector3.zero;
        }

        /// <summary>A force acting for one fixed step: velocity grows by F / mass x fixedDeltaTime.</summary>
        public void AddForce(Vector3 force)
        {
            sleeping = false;
            // Velocity changes at once and nothing ever moves the body by it or applies gravity or
            // drag, where Unity applies the force in its next physics step and integrates the
            // motion.
            velocity += force / mass * Time.fixedDeltaTime;
        }

        public void AddRelativeForce(float x, float y, float z) { AddForce(transform.rotation * new Vector3(x, y, z)); }

        public void AddTorque(Vector3 torque)
        {
            sleeping = false;
            // Torque is divided by mass here, where Unity scales it by the body's inertia tensor.
            angularVelocity += torque / mass * Time.fixedDeltaTime;
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            AddForce(force);
            AddTorque(Vector3.Cross(position - transform.position, force));
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity + Vector3.Cross(angularVelocity, worldPoint - transform.position); }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        /// <summary>
        /// As with Rigidbody, velocity changes at once and is never used to move the body.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }
}
