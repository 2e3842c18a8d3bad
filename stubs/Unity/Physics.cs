// Stand-in for the game engine's physics (Rigidbody, BoxCollider, Collision, Physics, RaycastHit):
// plain moves by velocity or MovePosition, axis-aligned boxes, enter events on overlap start and
// ray casts; no gravity and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public bool freezeRotation;
        internal Vector3? target;

        public void MovePosition(Vector3 position) => target = position;

        /// <summary>A force on a body of mass 1 over one step.</summary>
        public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * Time.deltaTime;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Min => transform.position - size / 2;
        internal Vector3 Max => transform.position + size / 2;
    }

    public class Collision
    {
        public Transform transform { get; internal set; }
        public Vector3 impulse { get; internal set; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
            {
                ignored.Add(key);
            }
            else
            {
                ignored.Remove(key);
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (var box in Boxes())
            {
                Vector3 min = box.Min, max = box.Max;
                float near = 0, far = best;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = Axis(origin, i), d = Axis(direction, i), lo = Axis(min, i), hi = Axis(max, i);
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (o < lo || o > hi)
                        {
                            near = float.MaxValue;
                        }
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                bool inside = Inside(origin, min, max);
                if (!inside && near <= far && near <= best)
                {
                    best = near;
                    hitInfo.transform = box.transform;
                    found = true;
                }
            }
            return found;
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (var body in StandIn.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (body.target is Vector3 p)
                {
                    body.velocity = (p - body.transform.position) / dt;
                    body.transform.position = p;
                    body.target = null;
                    continue;
                }
                var v = body.velocity;
                v.x = body.constraints.HasFlag(RigidbodyConstraints.FreezePositionX) ? 0 : v.x;
                v.y = body.constraints.HasFlag(RigidbodyConstraints.FreezePositionY) ? 0 : v.y;
                v.z = body.constraints.HasFlag(RigidbodyConstraints.FreezePositionZ) ? 0 : v.z;
                body.transform.position += v * dt;
            }

            var boxes = Boxes();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    Rigidbody ra = Body(a), rb = Body(b);
                    if ((ra == null && rb == null) || ignored.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer)))
                        || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !Overlap(a, b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        var relative = (ra?.velocity ?? default) - (rb?.velocity ?? default);
                        Send(a, "OnCollisionEnter", new Collision { transform = b.transform, impulse = relative });
                        Send(b, "OnCollisionEnter", new Collision { transform = a.transform, impulse = relative });
                    }
                }
            }
            touching = now;
        }

        static List<BoxCollider> Boxes() =>
            StandIn.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();

        static Rigidbody Body(Collider c)
        {
            for (var t = c.transform; t != null; t = t.parentT)
            {
                var body = t.gameObject.GetComponent<Rigidbody>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }

        static void Send(Component to, string message, object argument)
        {
            foreach (var c in to.gameObject.components.ToList())
            {
                if (to.gameObject.activeInHierarchy)
                {
                    StandIn.Call(c, message, argument);
                }
            }
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max) =>
            p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
    }
}
