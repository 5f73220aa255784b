// Stand-in for the engine's physics (engine): colliders and bodies keep values; OverlapSphere, triggers and Raycast by distance.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal static List<Collider> all = new List<Collider>();
        public bool enabled = true;
        public bool isTrigger;
        public Collider() { all.Add(this); }
        internal virtual float Size { get { return 0.5f; } }
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
        internal override float Size { get { return Mathf.Max(radius, height / 2); } }
    }

    [System.Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        /// <summary>
        /// AddForce does nothing and velocity moves nothing here; in Unity the body is pushed.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Enemy", "Scene", "Trigger" };
        public int value;

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var hits = new List<Collider>();
            // Only the object's position has to lie within the radius; Unity also counts colliders
            // whose bounds merely reach into the sphere.
            foreach (GameObject go in FrameLoop.objects)
                if (!go.destroyed && go.activeInHierarchy && (layerMask & 1 << go.layer) != 0 && Vector3.Distance(go.transform.position, position) <= radius)
                    foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) hits.Add(c);
            return hits.ToArray();
        }

        // triggers: a trigger touches a collider when their objects lie within their sizes (a box counts 0.5, a capsule its
        // radius or half height) and one has a Rigidbody; OnTriggerEnter/Stay/Exit go to both objects
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Triggers()
        {
            Collider.all.RemoveAll(c => c.destroyed);
            Collider[] cs = Collider.all.ToArray();
            var now = new HashSet<(Collider, Collider)>();
            // Two triggers never touch here; in Unity a pair of triggers where one has a Rigidbody
            // also gets trigger messages.
            foreach (Collider t in cs)
                if (t.isTrigger && Live(t))
                    foreach (Collider c in cs)
                        if (!c.isTrigger && c.gameObject != t.gameObject && Live(c) && (t.GetComponent<Rigidbody>() != null || c.GetComponent<Rigidbody>() != null)
                            && Vector3.Distance(t.transform.position, c.transform.position) <= t.Size + c.Size)
                            now.Add((t, c));
            foreach (var p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching) if (!now.Contains(p)) Send(p, "OnTriggerExit");
            touching = now;
        }

        static bool Live(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        static void Send((Collider t, Collider c) p, string message)
        {
            if (p.t.destroyed || p.c.destroyed) return;
            p.t.gameObject.SendMessage(message, p.c);
            p.c.gameObject.SendMessage(message, p.t);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask); }

        // a ray hits the nearest collider on the mask whose object lies within its size of the ray, ahead and within
        // maxDistance; the point is the ray's point nearest that object
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Collider.all)
            {
                if (!Live(c) || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                float along = Vector3.Dot(c.transform.position - origin, dir);
                Vector3 point = origin + dir * along;
                if (along < 0 || along > maxDistance || along >= best || Vector3.Distance(point, c.transform.position) > c.Size) continue;
                best = along;
                hitInfo.point = point;
            }
            return best != float.MaxValue;
        }
    }
}
