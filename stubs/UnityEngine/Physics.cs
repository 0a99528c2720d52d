// Stand-in for Unity's physics: rigidbodies with gravity, box colliders in world space (triggers overlap
// by their turned shapes), push-out from solid colliders by their bounds with friction, collision and
// trigger messages. One step a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct ContactPoint
    {
        internal Vector3 at;
        public Vector3 point { get { return at; } }
    }

    public class Collision
    {
        internal Collider other;
        internal Vector3 at;
        public Collider collider { get { return other; } }
        public GameObject gameObject { get { return other.gameObject; } }
        public ContactPoint[] contacts { get { return new[] { new ContactPoint { at = at } }; } }
    }

    internal static class Physics
    {
        const float Friction = 0.6f, ContactSlop = 0.02f;
        // Unity's default; a project's settings may change it.
        internal static float Gravity = 9.81f;
        static HashSet<Tuple<Collider, Collider>> triggerPairs = new HashSet<Tuple<Collider, Collider>>();
        static Dictionary<Tuple<Rigidbody, Collider>, Vector3> contacts = new Dictionary<Tuple<Rigidbody, Collider>, Vector3>();

        internal static void Clear() { triggerPairs.Clear(); contacts.Clear(); }

        internal struct Box
        {
            internal Vector3 min, max;
            internal bool Overlaps(Box o, float slop)
            {
                return min.x < o.max.x + slop && o.min.x < max.x + slop && min.y < o.max.y + slop && o.min.y < max.y + slop && min.z < o.max.z + slop && o.min.z < max.z + slop;
            }
            internal Vector3 Center(Box o)
            {
                return new Vector3((Math.Max(min.x, o.min.x) + Math.Min(max.x, o.max.x)) / 2, (Math.Max(min.y, o.min.y) + Math.Min(max.y, o.max.y)) / 2, (Math.Max(min.z, o.min.z) + Math.Min(max.z, o.max.z)) / 2);
            }
        }

        // The eight corners in world space: bit 1 of the index picks the box's +x side, bit 2 +y, bit 4 +z.
        static Vector3[] Corners(BoxCollider c)
        {
            Vector3 h = c.size / 2;
            Vector3[] corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
                corners[i] = c.transform.TransformPoint(c.center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
            return corners;
        }

        internal static Box WorldBox(BoxCollider c) { return Bounds(Corners(c)); }

        static Box Bounds(Vector3[] corners)
        {
            Box b = new Box { min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue, float.MinValue) };
            foreach (Vector3 p in corners)
            {
                b.min = new Vector3(Math.Min(b.min.x, p.x), Math.Min(b.min.y, p.y), Math.Min(b.min.z, p.z));
                b.max = new Vector3(Math.Max(b.max.x, p.x), Math.Max(b.max.y, p.y), Math.Max(b.max.z, p.z));
            }
            return b;
        }

        // Two boxes overlap by their turned shapes: their bounds (which hold the z extent), then each
        // box's own x and y axes in the x-y plane, where the game turns its objects, as separating axes.
        static bool Touch(Vector3[] a, Vector3[] b)
        {
            if (!Bounds(a).Overlaps(Bounds(b), 0)) return false;
            foreach (Vector3[] box in new[] { a, b })
                for (int side = 1; side <= 2; side++)
                {
                    float x = box[side].x - box[0].x, y = box[side].y - box[0].y;
                    if (x == 0 && y == 0) continue;
                    float aMin = float.MaxValue, aMax = float.MinValue, bMin = float.MaxValue, bMax = float.MinValue;
                    foreach (Vector3 p in a) { aMin = Math.Min(aMin, p.x * x + p.y * y); aMax = Math.Max(aMax, p.x * x + p.y * y); }
                    foreach (Vector3 p in b) { bMin = Math.Min(bMin, p.x * x + p.y * y); bMax = Math.Max(bMax, p.x * x + p.y * y); }
                    if (aMax <= bMin || bMax <= aMin) return false;
                }
            return true;
        }

        static Rigidbody Body(Collider c) { return c.GetComponentInParent<Rigidbody>(); }
        static BoxCollider Solid(Rigidbody rb) { return (BoxCollider)rb.gameObject.components.Find(c => c is BoxCollider && !c.destroyed && !((BoxCollider)c).isTrigger); }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            if (dt <= 0) return;
            List<BoxCollider> colliders = new List<BoxCollider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c.destroyed) continue;
                    if (c is BoxCollider) colliders.Add((BoxCollider)c);
                    if (c is Rigidbody) bodies.Add((Rigidbody)c);
                }
            }
            Rigidbody[] attached = colliders.ConvertAll(Body).ToArray();
            List<BoxCollider> solids = new List<BoxCollider>();
            // Only colliders on objects without a Rigidbody act as solids, so two rigidbodies pass
            // through each other. Unity would make them collide.
            for (int i = 0; i < colliders.Count; i++) if (!colliders[i].isTrigger && attached[i] == null) solids.Add(colliders[i]);
            List<Box> solidBoxes = solids.ConvertAll(WorldBox);

            Dictionary<Tuple<Rigidbody, Collider>, Vector3> now = new Dictionary<Tuple<Rigidbody, Collider>, Vector3>();
            foreach (Rigidbody rb in bodies)
            {
                if (rb.isKinematic) continue;
                Vector3 v = rb.velocity;
                if (rb.useGravity) v.y -= Gravity * dt;
                rb.transform.position = rb.transform.position + v * dt;
                bool resting = false;
                BoxCollider own = Solid(rb);
                if (own != null)
                {
                    for (int k = 0; k < solids.Count; k++)
                    {
                        BoxCollider solid = solids[k];
                        Box a = WorldBox(own), b = solidBoxes[k];
                        if (!a.Overlaps(b, ContactSlop)) continue;
                        now[Tuple.Create(rb, (Collider)solid)] = a.Center(b);
                        if (!a.Overlaps(b, 0)) continue;
                        float[] push = { b.max.x - a.min.x, a.max.x - b.min.x, b.max.y - a.min.y, a.max.y - b.min.y, b.max.z - a.min.z, a.max.z - b.min.z };
                        int axis = 0;
                        for (int i = 1; i < 6; i++) if (push[i] < push[axis]) axis = i;
                        Vector3 move = Vector3.zero;
                        switch (axis)
                        {
                            case 0: move.x = push[0]; if (v.x < 0) v.x = 0; break;
                            case 1: move.x = -push[1]; if (v.x > 0) v.x = 0; break;
                            case 2: move.y = push[2]; if (v.y < 0) v.y = 0; resting = true; break;
                            case 3: move.y = -push[3]; if (v.y > 0) v.y = 0; break;
                            case 4: move.z = push[4]; if (v.z < 0) v.z = 0; break;
                            default: move.z = -push[5]; if (v.z > 0) v.z = 0; break;
                        }
                        rb.transform.position = rb.transform.position + move;
                    }
                }
                if (resting)
                {
                    float slow = Friction * Gravity * dt;
                    v.x = Math.Abs(v.x) <= slow ? 0 : v.x - Math.Sign(v.x) * slow;
                    v.z = Math.Abs(v.z) <= slow ? 0 : v.z - Math.Sign(v.z) * slow;
                }
                rb.velocity = v;
            }

            foreach (KeyValuePair<Tuple<Rigidbody, Collider>, Vector3> pair in now)
            {
                Collision col = new Collision { other = pair.Key.Item2, at = pair.Value };
                // Collision messages go only to the rigidbody's object. Unity also sends them to
                // the object of the solid collider it hit.
                SendAll(pair.Key.Item1.gameObject, contacts.ContainsKey(pair.Key) ? "OnCollisionStay" : "OnCollisionEnter", col);
            }
            foreach (KeyValuePair<Tuple<Rigidbody, Collider>, Vector3> pair in contacts)
                if (!now.ContainsKey(pair.Key) && pair.Key.Item1 != null && pair.Key.Item2 != null)
                    SendAll(pair.Key.Item1.gameObject, "OnCollisionExit", new Collision { other = pair.Key.Item2, at = pair.Value });
            contacts = now;

            HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody ra = attached[i], rbb = attached[j];
                    if ((ra == null && rbb == null) || (ra != null && ra == rbb)) continue;
                    if (!Touch(Corners(a), Corners(b))) continue;
                    Tuple<Collider, Collider> key = Tuple.Create((Collider)a, (Collider)b);
                    touching.Add(key);
                    // Only OnTriggerEnter is ever sent. Unity also sends OnTriggerStay each step
                    // while the pair touches, and OnTriggerExit when it parts.
                    if (triggerPairs.Contains(key)) continue;
                    if (!a.destroyed && !b.destroyed) SendAll(a.gameObject, "OnTriggerEnter", b);
                    if (!a.destroyed && !b.destroyed) SendAll(b.gameObject, "OnTriggerEnter", a);
                }
            triggerPairs = touching;
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, message, arg);
        }
    }
}
