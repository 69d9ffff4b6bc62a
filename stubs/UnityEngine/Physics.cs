// Stand-in for Unity (part: plain physics - Rigidbody, Collider, BoxCollider, trigger messages).
// Not the real engine: velocity integration and axis-aligned box overlap only (rotation ignored).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        bool _enabled = true;
        public bool isTrigger;
        public bool enabled { get => _enabled; set => _enabled = value; }
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t._parent) { var rb = t._go.GetComponent<Rigidbody>(); if (rb != null) return rb; }
                return null;
            }
        }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + Vector3.Scale(center, s);
                Vector3 worldSize = Vector3.Scale(size, s);
                return new Bounds(c, new Vector3(Math.Abs(worldSize.x), Math.Abs(worldSize.y), Math.Abs(worldSize.z)));
            }
        }
    }

    public static class Physics
    {
        static Dictionary<(int, int), (Collider a, Collider b)> s_contacts = new Dictionary<(int, int), (Collider, Collider)>();

        internal static void ResetContacts() => s_contacts.Clear();
        static bool Live(Collider c) => !c._destroyed && c.enabled && c._go.IsLive;

        internal static void Step(float dt)
        {
            // Bodies move only by their set velocity, with no gravity, drag or collision response,
            // whereas Unity pulls non-kinematic rigidbodies down by gravity by default and pushes
            // solid colliders apart.
            foreach (var rb in Engine.bodies.ToArray())
                if (!rb._destroyed && !rb.isKinematic && rb._go.IsLive && rb.velocity != Vector3.zero)
                    rb.transform.position += rb.velocity * dt;

            var live = new List<Collider>();
            foreach (var c in Engine.colliders) if (Live(c)) live.Add(c);
            var bodyOf = new Dictionary<Collider, Rigidbody>();
            foreach (var c in live) { var rb = c.attachedRigidbody; if (rb != null) bodyOf[c] = rb; }
            var boxes = new Dictionary<Collider, Bounds>();
            foreach (var c in live) boxes[c] = c.bounds;

            var now = new Dictionary<(int, int), (Collider, Collider)>();
            // Only trigger pairs are tracked and only OnTrigger messages are sent; this stub
            // raises no OnCollision messages, unlike Unity.
            foreach (var a in bodyOf.Keys)
                foreach (var b in live)
                {
                    if (a == (object)b || !(a.isTrigger || b.isTrigger)) continue;
                    if (bodyOf.TryGetValue(b, out var rbB) && rbB == (object)bodyOf[a]) continue;
                    var key = a._id < b._id ? (a._id, b._id) : (b._id, a._id);
                    if (now.ContainsKey(key)) continue;
                    Bounds boxA = boxes[a], boxB = boxes[b];
                    if (boxA.min.x < boxB.max.x && boxA.max.x > boxB.min.x && boxA.min.y < boxB.max.y && boxA.max.y > boxB.min.y && boxA.min.z < boxB.max.z && boxA.max.z > boxB.min.z)
                        now[key] = a._id < b._id ? (a, b) : (b, a);
                }

            var old = s_contacts;
            s_contacts = now;
            foreach (var kv in old)
                if (!now.ContainsKey(kv.Key)) Send(kv.Value.a, kv.Value.b, "OnTriggerExit");
            foreach (var kv in now)
                Send(kv.Value.Item1, kv.Value.Item2, old.ContainsKey(kv.Key) ? "OnTriggerStay" : "OnTriggerEnter");
        }

        static void Send(Collider a, Collider b, string message)
        {
            SendTo(a, b, message);
            SendTo(b, a, message);
        }
        static void SendTo(Collider self, Collider other, string message)
        {
            if (self._destroyed || !self._go.IsLive) return;
            Deliver(self._go, other, message);
            var rb = self.attachedRigidbody;
            if (rb != null && rb._go != self._go) Deliver(rb._go, other, message);
        }
        static void Deliver(GameObject go, Collider other, string message)
        {
            foreach (var c in go._components.ToArray())
                if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed && go.IsLive) Engine.Call(mb, message, other, true);
        }
    }
}
