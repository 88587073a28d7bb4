// Stand-in for the Unity engine, not the engine: 2D bodies, colliders, the physics step and physics queries.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public enum CapsuleDirection2D { Vertical = 0, Horizontal = 1 }

    [Flags]
    public enum RigidbodyConstraints2D { FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool simulated = true;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        Vector2 force;
        float torque;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        float Mass { get { return Math.Max(mass, 0.0001f); } }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / Mass;
            else this.force += force;
        }

        public void AddTorque(float torque)
        {
            if (!isKinematic) this.torque += torque;
        }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + force / Mass) * dt;
                // Torque is divided by mass, not by the body's rotational inertia as in Unity, so
                // spin here does not depend on the collider's size.
                angularVelocity += torque / Mass * Mathf.Rad2Deg * dt;
            }
            force = Vector2.zero;
            torque = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0) angularVelocity = 0f;
            if (velocity.x != 0f || velocity.y != 0f)
            {
                Vector3 p = transform.position;
                transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
            }
            if (angularVelocity != 0f)
            {
                Vector3 e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, e.z + angularVelocity * dt);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The torque is added as given, without turning it from local into world space as
            // Unity does, and Force and Impulse are not divided by the inertia tensor.
            float k = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
            angularVelocity += torque * k;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    /// <summary>
    /// Empty here; Unity's Ray holds an origin and a direction.
    /// </summary>
    public struct Ray { }

    /// <summary>
    /// Empty here; Unity's RaycastHit carries the hit point, normal, distance and collider.
    /// </summary>
    public struct RaycastHit { }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>
        /// Tests the current geometry on each call, unlike Unity, which answers from the contacts
        /// found by the last physics step.
        /// </summary>
        public bool IsTouchingLayers(int layerMask) { return Physics2D.Touching(this, layerMask); }

        internal abstract Vector2 ShapeSize(Vector3 scale, out bool round);

        internal Physics2D.Shape WorldShape()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Quaternion q = t.rotation;
            Vector2 ax = Physics2D.Unit(q * new Vector3(1f, 0f, 0f), new Vector2(1f, 0f));
            Vector2 ay = Physics2D.Unit(q * new Vector3(0f, 1f, 0f), new Vector2(-ax.y, ax.x));
            Vector2 c = (Vector2)t.position + ax * (offset.x * s.x) + ay * (offset.y * s.y);
            Vector2 size = ShapeSize(s, out bool round);
            return new Physics2D.Shape(c, ax, ay, size * 0.5f, round);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 ShapeSize(Vector3 s, out bool round)
        {
            round = false;
            return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y));
        }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1f);

        internal override Vector2 ShapeSize(Vector3 s, out bool round)
        {
            // A capsule is treated as a rectangle of its size with square ends, unlike Unity's
            // rounded ends, so its corners collide a little earlier.
            round = false;
            return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 ShapeSize(Vector3 s, out bool round)
        {
            round = true;
            float d = 2f * Math.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return new Vector2(d, d);
        }
    }

    public struct RaycastHit2D
    {
        Collider2D hitCollider;

        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
        {
            hitCollider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public Collider2D collider { get { return hitCollider; } }

        public Transform transform
        {
            get
            {
                if (hitCollider == null) return null;
                Rigidbody2D body = hitCollider.attachedRigidbody;
                return body != null ? body.transform : hitCollider.transform;
            }
        }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        const float Skin = 0.01f;
        const float Eps = 1e-4f;
        static Dictionary<Pair, Contact> contacts = new Dictionary<Pair, Contact>();
        static HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        internal struct Shape
        {
            public Vector2 c, ax, ay, h;
            public bool round;

            public Shape(Vector2 c, Vector2 ax, Vector2 ay, Vector2 h, bool round)
            {
                this.c = c; this.ax = ax; this.ay = ay; this.h = h; this.round = round;
            }

            public float r { get { return h.x; } }

            public Vector2 ext
            {
                get
                {
                    if (round) return h;
                    return new Vector2(h.x * Math.Abs(ax.x) + h.y * Math.Abs(ay.x), h.x * Math.Abs(ax.y) + h.y * Math.Abs(ay.y));
                }
            }

            public float Extent(Vector2 u)
            {
                return round ? h.x : h.x * Math.Abs(Vector2.Dot(ax, u)) + h.y * Math.Abs(Vector2.Dot(ay, u));
            }

            public Shape Moved(Vector2 d) { return new Shape(c + d, ax, ay, h, round); }
        }

        class Entry
        {
            public Collider2D c;
            public Rigidbody2D body;
            public Shape s;
            public Vector2 ext;

            public void Refresh() { s = c.WorldShape(); ext = s.ext; }
        }

        struct Pair : IEquatable<Pair>
        {
            public Collider2D a, b;
            public Pair(Collider2D a, Collider2D b) { this.a = a; this.b = b; }
            public bool Equals(Pair o)
            {
                return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            }
            public override bool Equals(object o) { return o is Pair p && Equals(p); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
        }

        class Contact
        {
            public bool trigger;
            public Rigidbody2D bodyA, bodyB;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            if (!(distance > 0f)) distance = 0f;
            Vector2 u = direction.normalized;
            RaycastHit2D best = default(RaycastHit2D);
            foreach (Entry e in Gather(layerMask))
            {
                if (!RayHit(e.s, origin, u, distance, out float t, out Vector2 n)) continue;
                if (best.collider == null || t < best.distance) best = new RaycastHit2D(e.c, origin + u * t, n, t);
            }
            return best;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            return Raycast(start, end - start, (end - start).magnitude, layerMask);
        }

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            Shape q = Box(point, size, angle);
            Vector2 qe = q.ext;
            foreach (Entry e in Gather(layerMask))
                if (Near(q.c, qe, e.s.c, e.ext, Eps) && Depth(q, e.s, out _) >= -Eps) return e.c;
            return null;
        }

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            return First(Cast(Box(origin, size, angle), direction, distance, layerMask));
        }

        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            return Cast(Box(origin, size, angle), direction, distance, layerMask).ToArray();
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            return First(Cast(Circle(origin, radius), direction, distance, layerMask));
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            return Cast(Circle(origin, radius), direction, distance, layerMask).ToArray();
        }

        public static RaycastHit2D CapsuleCast(Vector2 origin, Vector2 size, CapsuleDirection2D capsuleDirection, float angle, Vector2 direction, float distance, int layerMask)
        {
            // Casts a box: capsuleDirection is ignored and the ends are not rounded, unlike
            // Unity's CapsuleCast.
            return First(Cast(Box(origin, size, angle), direction, distance, layerMask));
        }

        // The layer collision matrix of the project's physics settings: pairs of layers whose colliders pass through each other.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignoredLayers.Add(pair); else ignoredLayers.Remove(pair);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return ignoredLayers.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        static bool Ignored(Collider2D a, Collider2D b) { return GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer); }

        internal static void ResetState()
        {
            contacts.Clear();
            ignoredLayers.Clear();
            gravity = new Vector2(0f, -9.81f);
        }

        internal static void Simulate(float dt)
        {
            var bodies = new List<Rigidbody2D>();
            foreach (GameObject go in Host.objects)
                if (go != null && go.activeInHierarchy)
                    foreach (Rigidbody2D b in go.GetComponents<Rigidbody2D>())
                        if (b.simulated) bodies.Add(b);
            foreach (Rigidbody2D b in bodies) b.Step(dt);

            List<Entry> all = Gather(~0);
            foreach (Rigidbody2D b in bodies)
                if (!b.isKinematic) PushOut(b, all);

            var now = new Dictionary<Pair, Contact>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Entry a = all[i], b = all[j];
                    if ((object)a.body == b.body || Ignored(a.c, b.c)) continue;
                    bool trigger = a.c.isTrigger || b.c.isTrigger;
                    if (!trigger && !Dynamic(a.body) && !Dynamic(b.body)) continue;
                    float skin = trigger ? 0f : Skin;
                    if (!Near(a.s.c, a.ext, b.s.c, b.ext, skin)) continue;
                    float d = Depth(a.s, b.s, out _);
                    if (trigger ? d > 0f : d > -skin)
                        now[new Pair(a.c, b.c)] = new Contact { trigger = trigger, bodyA = a.body, bodyB = b.body };
                }

            var ended = new List<KeyValuePair<Pair, Contact>>();
            foreach (var kv in contacts) if (!now.ContainsKey(kv.Key)) ended.Add(kv);
            var started = new List<KeyValuePair<Pair, Contact>>();
            foreach (var kv in now) if (!contacts.ContainsKey(kv.Key)) started.Add(kv);
            contacts = now;

            // Only triggers get an exit message; OnCollisionExit2D and the Stay messages that
            // Unity sends each step are never raised here.
            foreach (var kv in ended)
                if (kv.Value.trigger) Notify(kv.Key, kv.Value, "OnTriggerExit2D");
            foreach (var kv in started)
                Notify(kv.Key, kv.Value, kv.Value.trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
        }

        static void Notify(Pair p, Contact c, string message)
        {
            // Collision messages get a null argument, where Unity passes a Collision2D; trigger
            // messages get the other collider, as in Unity.
            object argA = c.trigger ? p.b : null, argB = c.trigger ? p.a : null;
            Send(p.a.gameObject, c.bodyA, message, argA);
            Send(p.b.gameObject, c.bodyB, message, argB);
        }

        static void Send(GameObject go, Rigidbody2D body, string message, object arg)
        {
            if (go != null && go.activeInHierarchy) Host.Send(go, message, arg);
            if (body != null && (object)body.gameObject != go && body.gameObject != null && body.gameObject.activeInHierarchy)
                Host.Send(body.gameObject, message, arg);
        }

        static bool Dynamic(Rigidbody2D b) { return (object)b != null && !b.isKinematic; }

        static void PushOut(Rigidbody2D b, List<Entry> all)
        {
            for (int iter = 0; iter < 4; iter++)
            {
                float best = 0f;
                Vector2 push = Vector2.zero, normal = Vector2.zero;
                foreach (Entry mine in all)
                {
                    if ((object)mine.body != b || mine.c.isTrigger) continue;
                    foreach (Entry other in all)
                    {
                        if ((object)other.body == b || other.c.isTrigger || Ignored(mine.c, other.c)) continue;
                        if (!Near(mine.s.c, mine.ext, other.s.c, other.ext, 0f)) continue;
                        float d = Depth(mine.s, other.s, out Vector2 n);
                        if (d <= best) continue;
                        Vector2 v = n * d;
                        if ((b.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
                        if ((b.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
                        if (Math.Abs(v.x) + Math.Abs(v.y) < 1e-6f) continue;
                        best = d; push = v; normal = n;
                    }
                }
                if (best <= 0f) return;
                Vector3 p = b.transform.position;
                b.transform.position = new Vector3(p.x + push.x, p.y + push.y, p.z);
                // Overlap is resolved only by moving this body out along the deepest penetration
                // and cancelling its velocity into the surface, at most four times a step, with no
                // friction or bounce from physics materials as in Unity.
                float into = Vector2.Dot(b.velocity, normal);
                if (into < 0f) b.velocity -= normal * into;
                foreach (Entry e in all) if ((object)e.body == b) e.Refresh();
            }
        }

        internal static bool Touching(Collider2D self, int layerMask)
        {
            List<Entry> all = Gather(~0);
            Entry me = all.Find(e => (object)e.c == self);
            if (me == null) return false;
            foreach (Entry e in all)
            {
                if ((object)e.c == self || !InMask(e.c, layerMask) || Ignored(self, e.c)) continue;
                if (me.body != null && (object)e.body == me.body) continue;
                if (Near(me.s.c, me.ext, e.s.c, e.ext, Skin) && Depth(me.s, e.s, out _) > -Skin) return true;
            }
            return false;
        }

        static List<Entry> Gather(int layerMask)
        {
            var list = new List<Entry>();
            foreach (GameObject go in Host.objects)
            {
                if (go == null || !go.activeInHierarchy) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    if (c == null || !c.enabled || !InMask(c, layerMask)) continue;
                    Rigidbody2D body = c.attachedRigidbody;
                    if (body != null && !body.simulated) continue;
                    var e = new Entry { c = c, body = body };
                    e.Refresh();
                    list.Add(e);
                }
            }
            return list;
        }

        static bool InMask(Collider2D c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        static bool Near(Vector2 ca, Vector2 ea, Vector2 cb, Vector2 eb, float skin)
        {
            return Math.Abs(ca.x - cb.x) <= ea.x + eb.x + skin && Math.Abs(ca.y - cb.y) <= ea.y + eb.y + skin;
        }

        internal static Vector2 Unit(Vector3 v, Vector2 fallback)
        {
            float m = (float)Math.Sqrt(v.x * v.x + v.y * v.y);
            return m > 1e-5f ? new Vector2(v.x / m, v.y / m) : fallback;
        }

        static Shape Box(Vector2 c, Vector2 size, float angle)
        {
            double a = angle * Math.PI / 180.0;
            var ax = new Vector2((float)Math.Cos(a), (float)Math.Sin(a));
            return new Shape(c, ax, new Vector2(-ax.y, ax.x), new Vector2(Math.Abs(size.x), Math.Abs(size.y)) * 0.5f, false);
        }

        static Shape Circle(Vector2 c, float radius)
        {
            float r = Math.Abs(radius);
            return new Shape(c, new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(r, r), true);
        }

        // Penetration of a into b (negative when apart) and the direction that moves a out of b.
        static float Depth(Shape a, Shape b, out Vector2 n)
        {
            if (a.round && b.round)
            {
                Vector2 d = a.c - b.c;
                float len = d.magnitude;
                n = len > 1e-6f ? d / len : new Vector2(0f, 1f);
                return a.r + b.r - len;
            }
            if (a.round) return CircleInBox(a, b, out n);
            if (b.round)
            {
                float depth = CircleInBox(b, a, out n);
                n = -n;
                return depth;
            }
            float best = float.MaxValue;
            n = new Vector2(0f, 1f);
            Axis(a, b, a.ay, ref best, ref n);
            Axis(a, b, a.ax, ref best, ref n);
            Axis(a, b, b.ay, ref best, ref n);
            Axis(a, b, b.ax, ref best, ref n);
            return best;
        }

        static void Axis(Shape a, Shape b, Vector2 u, ref float best, ref Vector2 n)
        {
            float dist = Vector2.Dot(a.c - b.c, u);
            float overlap = a.Extent(u) + b.Extent(u) - Math.Abs(dist);
            if (overlap < best) { best = overlap; n = dist < 0f ? -u : u; }
        }

        static float CircleInBox(Shape a, Shape b, out Vector2 n)
        {
            Vector2 d = a.c - b.c;
            float lx = Vector2.Dot(d, b.ax), ly = Vector2.Dot(d, b.ay);
            float qx = Math.Clamp(lx, -b.h.x, b.h.x), qy = Math.Clamp(ly, -b.h.y, b.h.y);
            if (qx != lx || qy != ly)
            {
                Vector2 diff = b.ax * (lx - qx) + b.ay * (ly - qy);
                float len = diff.magnitude;
                n = diff / len;
                return a.r - len;
            }
            float px = b.h.x - Math.Abs(lx), py = b.h.y - Math.Abs(ly);
            if (px < py) { n = lx < 0f ? -b.ax : b.ax; return a.r + px; }
            n = ly < 0f ? -b.ay : b.ay;
            return a.r + py;
        }

        static bool RayHit(Shape s, Vector2 o, Vector2 u, float max, out float t, out Vector2 n)
        {
            t = 0f;
            n = -u;
            Vector2 m = o - s.c;
            if (s.round)
            {
                float cc = Vector2.Dot(m, m) - s.r * s.r;
                if (cc <= 0f) return true;
                float b = Vector2.Dot(m, u), disc = b * b - cc;
                if (b >= 0f || disc < 0f) return false;
                t = -b - (float)Math.Sqrt(disc);
                if (t > max) return false;
                n = (m + u * t) / s.r;
                return true;
            }
            float ox = Vector2.Dot(m, s.ax), oy = Vector2.Dot(m, s.ay);
            if (Math.Abs(ox) <= s.h.x && Math.Abs(oy) <= s.h.y) return true;
            float ux = Vector2.Dot(u, s.ax), uy = Vector2.Dot(u, s.ay);
            if (!Slab(new Vector2(ox, oy), new Vector2(ux, uy), s.h, out float t0, out float t1, out int axis)) return false;
            if (t0 < 0f || t0 > max) return false;
            t = t0;
            n = axis == 0 ? (ux > 0f ? -s.ax : s.ax) : (uy > 0f ? -s.ay : s.ay);
            return true;
        }

        // Where a ray from o along u is inside the axis-aligned box of half size h centred on the origin.
        static bool Slab(Vector2 o, Vector2 u, Vector2 h, out float t0, out float t1, out int axis)
        {
            t0 = float.NegativeInfinity;
            t1 = float.PositiveInfinity;
            axis = -1;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, ui = i == 0 ? u.x : u.y, hi = i == 0 ? h.x : h.y;
                if (Math.Abs(ui) < 1e-9f)
                {
                    if (Math.Abs(oi) > hi) return false;
                    continue;
                }
                float a = (-hi - oi) / ui, b = (hi - oi) / ui;
                if (a > b) { float x = a; a = b; b = x; }
                if (a > t0) { t0 = a; axis = i; }
                if (b < t1) t1 = b;
            }
            return t0 <= t1;
        }

        // Steps the shape along the direction; each collider met gives one hit, sorted by distance.
        static List<RaycastHit2D> Cast(Shape q, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 u = direction.normalized;
            if (!(distance > 0f) || (u.x == 0f && u.y == 0f)) distance = 0f;
            Vector2 qe = q.ext;
            foreach (Entry e in Gather(layerMask))
            {
                if (!Slab(q.c - e.s.c, u, qe + e.ext + new Vector2(Eps, Eps), out float t0, out float t1, out _)) continue;
                if (t1 < 0f || t0 > distance) continue;
                t0 = Math.Max(t0, 0f);
                t1 = Math.Min(t1, distance);
                // The hit distance comes from stepping and then twelve halvings, so it is accurate
                // only to about step / 4096 (at least 0.01 / 4096), where Unity finds the exact
                // time of contact.
                float step = Math.Max(0.01f, (t1 - t0) / 1000f), lo = -1f, hi = -1f;
                for (int k = 0; ; k++)
                {
                    float t = Math.Min(t0 + k * step, t1);
                    if (Depth(q.Moved(u * t), e.s, out _) >= -Eps) { hi = t; break; }
                    lo = t;
                    if (t >= t1) break;
                }
                if (hi < 0f) continue;
                if (hi == 0f)
                {
                    hits.Add(new RaycastHit2D(e.c, q.c, -u, 0f));
                    continue;
                }
                if (lo >= 0f)
                    for (int i = 0; i < 12; i++)
                    {
                        float mid = (lo + hi) * 0.5f;
                        if (Depth(q.Moved(u * mid), e.s, out _) >= -Eps) hi = mid; else lo = mid;
                    }
                Shape at = q.Moved(u * hi);
                Depth(at, e.s, out Vector2 n);
                hits.Add(new RaycastHit2D(e.c, at.c - n * at.Extent(n), n, hi));
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        static RaycastHit2D First(List<RaycastHit2D> hits)
        {
            return hits.Count > 0 ? hits[0] : default(RaycastHit2D);
        }
    }
}
