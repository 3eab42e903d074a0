// Stand-in for the Unity engine, not Unity's own code: colliders as world boxes (position and
// scale, a BoxCollider's center and size; rotation is not applied), rigidbodies, ray and line casts
// filtered by a fixed table of layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual Vector3 localCenter => Vector3.zero;
        internal virtual Vector3 localSize => Vector3.one;

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        internal (Vector3 min, Vector3 max) Box(Vector3 offset = default)
        {
            Vector3 scale = transform.lossyScale;
            scale = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z));
            Vector3 center = transform.position + Vector3.Scale(scale, localCenter) + offset;
            Vector3 half = Vector3.Scale(scale, localSize) / 2f;
            return (center - half, center + half);
        }

        internal static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;

        internal static List<Collider> AllLive()
        {
            var found = new List<Collider>();
            foreach (GameObject go in GameObject.all)
                foreach (Component c in go.components)
                    if (c is Collider col && col.Live) found.Add(col);
            return found;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 localCenter => center;
        internal override Vector3 localSize => size;
    }

    /// <summary>
    /// A capsule here is the unit box under the transform's position and scale, with no radius,
    /// height or direction, and the MeshCollider below is the same box with no mesh; Unity's own
    /// shapes follow their radius, height and mesh.
    /// </summary>
    public class CapsuleCollider : Collider { }

    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }

        internal HashSet<Collider> contacts = new HashSet<Collider>();
    }

    public class SpringJoint : Component
    {
        public bool autoConfigureConnectedAnchor { get; set; } = true;
        public Rigidbody connectedBody { get; set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    public struct LayerMask
    {
        // The layers the game's scripts name, after Unity's "Default".
        static readonly string[] names =
        {
            "Default", "Elemento", "ElementoConColision", "Hueso", "Estatico", "EstaticoLigeroAlSonido",
            "Techo", "RealTimeLight", "Jugador", "PisoAgente",
        };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>
        /// A name's layer is its index in the table above, so Elemento is layer 1 and PisoAgente
        /// layer 9, and an unlisted name gives -1. In Unity the numbers come from the project's
        /// layer settings, where built-in layers such as TransparentFX and Ignore Raycast hold low
        /// numbers.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest live collider on the mask's layers; one the ray starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Collider.AllLive())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var box = c.Box();
                if (Inside(origin, box) || !Enter(origin, d, box, out float t) || t > best || (found && t == best)) continue;
                best = t;
                found = true;
                hitInfo = new RaycastHit { collider = c, point = origin + d * t };
            }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) =>
            Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), layerMask);

        static bool Inside(Vector3 p, (Vector3 min, Vector3 max) b) =>
            p.x > b.min.x && p.x < b.max.x && p.y > b.min.y && p.y < b.max.y && p.z > b.min.z && p.z < b.max.z;

        // Slab test: the distance, in lengths of d, at which the ray enters the box.
        internal static bool Enter(Vector3 o, Vector3 d, (Vector3 min, Vector3 max) b, out float t)
        {
            float near = 0f, far = float.MaxValue;
            t = 0f;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { b.min.x, b.min.y, b.min.z }, maxs = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return false;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            t = near;
            return true;
        }
    }
}
