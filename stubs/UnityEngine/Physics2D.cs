// Stand-in for Unity's 2D physics (UnityEngine): bodies moved by velocity and gravity, a spring joint
// pulling toward its anchor, colliders that keep their data, and raycasts against box colliders.
// Contacts are not simulated: the host sends OnTriggerEnter2D and OnCollisionEnter2D itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public sealed class Rigidbody2D : Component
    {
        RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool simulated { get; set; } = true;

        /// <summary>A Static body stops.</summary>
        public RigidbodyType2D bodyType
        {
            get => m_BodyType;
            set { m_BodyType = value; if (value == RigidbodyType2D.Static) velocity = Vector2.zero; }
        }

        public bool isKinematic
        {
            get => m_BodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        public Vector2 position => transform.position;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic) return;
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
        }

        internal void Step(float dt)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic || !simulated) return;
            foreach (var spring in gameObject.GetComponents<SpringJoint2D>())
                if (spring.enabled) velocity += spring.Acceleration(this) * dt;
            velocity += Physics2D.gravity * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
    }

    /// <summary>Pulls its body toward the connected anchor, mass aside, as a damped spring of the given frequency.</summary>
    public sealed class SpringJoint2D : Joint2D
    {
        public Vector2 connectedAnchor { get; set; }
        public float distance { get; set; }
        public float frequency { get; set; } = 1f;
        public float dampingRatio { get; set; }

        internal Vector2 Acceleration(Rigidbody2D body)
        {
            Vector2 anchor = connectedBody != null ? (Vector2)connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
            Vector2 toAnchor = anchor - body.position;
            float length = toAnchor.magnitude;
            if (length < 1e-6f) return Vector2.zero;
            Vector2 dir = toAnchor / length;
            float omega = 2 * Mathf.PI * frequency;
            float stretch = length - distance;
            float along = body.velocity.x * dir.x + body.velocity.y * dir.y;
            return dir * (omega * omega * stretch - 2 * dampingRatio * omega * along);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    /// <summary>
    /// No points are kept, and raycasts skip this collider; Unity's collider has a shape that
    /// raycasts can hit.
    /// </summary>
    public sealed class PolygonCollider2D : Collider2D { }

    public sealed class EdgeCollider2D : Collider2D { }

    /// <summary>What the host hands to OnCollisionEnter2D.</summary>
    public sealed class Collision2D
    {
        public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }

        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        internal static void Step(float dt)
        {
            foreach (var body in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
                body.Step(dt);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity) =>
            Raycast(origin, direction, distance, ~(1 << 2));

        /// <summary>The nearest active box collider on the mask's layers that the ray enters; as with Unity's
        /// default queriesStartInColliders, a ray that starts inside or on a box hits it at distance 0, the
        /// normal against the ray.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            Vector2 d = direction.normalized;
            if (d == Vector2.zero) return default;
            // Only BoxCollider2D components are tested, so circle, polygon and edge colliders are
            // never hit, unlike in Unity, where a raycast hits every collider shape.
            foreach (var box in Engine.AllObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                         .SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(b => b.enabled))
            {
                Vector3 scale = box.transform.lossyScale;
                Vector2 center = box.transform.position + (Vector3)new Vector2(box.offset.x * scale.x, box.offset.y * scale.y);
                Vector2 half = new Vector2(Math.Abs(box.size.x * scale.x) / 2, Math.Abs(box.size.y * scale.y) / 2);
                if (Enter(origin, d, center, half, out float t, out Vector2 normal) && t <= distance && t < best.distance)
                    best = new RaycastHit2D { point = origin + d * t, normal = normal, distance = t, collider = box };
            }
            return best.collider != null ? best : default;
        }

        static bool Enter(Vector2 o, Vector2 d, Vector2 c, Vector2 half, out float tEnter, out Vector2 normal)
        {
            tEnter = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            normal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float lo = (axis == 0 ? c.x - half.x : c.y - half.y), hi = (axis == 0 ? c.x + half.x : c.y + half.y);
                if (Math.Abs(da) < 1e-9f)
                {
                    if (oa < lo || oa > hi) return false;
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > tEnter)
                {
                    tEnter = near;
                    normal = axis == 0 ? new Vector2(-Math.Sign(da), 0) : new Vector2(0, -Math.Sign(da));
                }
                tExit = Math.Min(tExit, far);
            }
            if (tEnter > 1e-4f) return tEnter <= tExit;
            tEnter = 0;
            normal = -d;
            return tExit >= -1e-4f;
        }
    }

    public struct LayerMask
    {
        /// <summary>Unity's built-in layers, then the game's own, named in Common.cs.</summary>
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Ball", "Bullet", "Wall", "WallForAimingLine", "Deadline", "NoInteraction"
        };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
    }
}
