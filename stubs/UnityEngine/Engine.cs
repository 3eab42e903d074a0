// Stand-in for the Unity engine, not Unity's own code: the player loop. Unity calls the scripts;
// here the host part (the example, a test) calls Engine.Step once a frame, and this class calls
// the scripts in Unity's order: Awake and OnEnable on activation, Start before the first Update,
// then Update, due Invokes, coroutines, NavMeshAgents, rigidbodies and the trigger and collision
// messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        internal struct Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double at;
        }

        internal static long frame;
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(double at, Object obj)> destroyLater = new List<(double, Object)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// One frame of the given length in seconds; the keys named are down during this frame only.
        /// </summary>
        public static void Step(float seconds, params string[] keysDown)
        {
            frame++;
            Time.now += seconds;
            Time.deltaTime = seconds;
            Input.down = new HashSet<string>(keysDown);

            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                Send(b, "Start");
            }
            // No FixedUpdate or LateUpdate is ever sent, and the physics and trigger steps below
            // run after Update; Unity sends both and runs its physics step before Update.
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");

            RunInvokes();
            RunCoroutines();
            MoveAgents(seconds);
            MoveBodies(seconds);
            SendTriggers();

            foreach (var late in destroyLater.Where(d => d.at <= Time.now + 1e-6).ToList())
            {
                destroyLater.Remove(late);
                Object.Destroy(late.obj);
            }
            Input.down = new HashSet<string>();
        }

        /// <summary>Destroys every object and forgets all that is pending, for a new scene.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            GameObject.all.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyLater.Clear();
            touching.Clear();
            Time.now = 0;
            Time.deltaTime = 0;
            frame = 0;
        }

        static List<MonoBehaviour> Behaviours() =>
            GameObject.all.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).ToList();

        // Awake, then OnEnable, over the hierarchy that has just become active; OnDisable and the
        // end of its coroutines over one that has just gone inactive.
        internal static void ActivationChanged(GameObject root)
        {
            var all = new List<Component>();
            Collect(root, all);
            if (root.activeInHierarchy)
            {
                foreach (Component c in all)
                    if (!c.awoken && !c.destroyed) Awaken(c);
                foreach (Component c in all)
                    if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
            }
            else
            {
                foreach (Component c in all)
                {
                    if (c is Behaviour b && b.enabled && c.awoken) Send(c, "OnDisable");
                    StopCoroutinesOf(c);
                }
            }
        }

        static void Collect(GameObject go, List<Component> into)
        {
            into.AddRange(go.components);
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf) Collect(child.gameObject, into);
        }

        internal static void Awaken(Component c)
        {
            c.awoken = true;
            Send(c, "Awake");
        }

        /// <summary>Calls the script's method of that name at any access level, if it has one.</summary>
        internal static void Send(Component c, string name, object argument = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { argument };
            // An exception from a script leaves Step at once and skips the rest of the frame,
            // whereas Unity logs it and goes on with the other scripts.
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        static void RunInvokes()
        {
            while (true)
            {
                var due = invokes.Where(i => i.at <= Time.now + 1e-6).OrderBy(i => i.at).ToList();
                if (due.Count == 0) return;
                Invocation next = due[0];
                invokes.Remove(next);
                if (next.target) Send(next.target, next.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutinesOf(Component owner)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner) c.stopped = true;
        }

        static void Advance(Coroutine c)
        {
            c.waitingFor = null;
            c.resumeAt = 0;
            c.resumeFrame = frame + 1;
            if (c.stopped || !c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            // Any other yielded value, null and WaitForFixedUpdate included, resumes on the next
            // frame; in Unity WaitForFixedUpdate waits for the next physics step instead.
            switch (c.routine.Current)
            {
                case WaitForSeconds w:
                    c.resumeAt = Time.now + w.seconds;
                    break;
                case Coroutine other:
                    c.waitingFor = other;
                    break;
                case IEnumerator nested:
                    c.waitingFor = StartCoroutine(c.owner, nested);
                    break;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && !c.stopped && c.Ready) Advance(c);
            coroutines.RemoveAll(c => c.done || c.stopped);
        }

        static void MoveAgents(float seconds)
        {
            foreach (GameObject go in GameObject.all.ToList())
                foreach (NavMeshAgent agent in go.components.OfType<NavMeshAgent>())
                    if (agent.isActiveAndEnabled) agent.Move(seconds);
        }

        // A falling or thrown body moves by its velocity and stops at the first solid collider on
        // its way that it was not already inside; meeting it sends OnCollisionEnter to both.
        static void MoveBodies(float seconds)
        {
            List<Collider> solids = Collider.AllLive().Where(c => !c.isTrigger).ToList();
            foreach (GameObject go in GameObject.all.ToList())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic || !go.activeInHierarchy) continue;
                if (body.useGravity) body.velocity += Physics.gravity * seconds;
                Vector3 move = body.velocity * seconds;
                Collider own = go.GetComponent<Collider>();
                var met = new HashSet<Collider>();
                float first = 1f;
                if (own != null && own.Live && !own.isTrigger)
                {
                    var now = own.Box();
                    Vector3 half = (now.max - now.min) / 2f;
                    foreach (Collider other in solids)
                    {
                        // Other falling bodies are passed through here; in Unity two non-kinematic
                        // rigidbodies collide with each other too.
                        if (other.gameObject == go || !other.Live || IsFalling(other.gameObject)) continue;
                        var box = other.Box();
                        // Sweeping the box is casting its center at the other box grown by half its size.
                        if (Collider.Overlap(now, box) || !Physics.Enter(now.min + half, move, (box.min - half, box.max + half), out float t) || t > first) continue;
                        if (t < first) met.Clear();
                        first = t;
                        met.Add(other);
                    }
                }
                if (met.Count == 0) go.transform.position += move;
                else
                {
                    // Up to the surface it meets, a hair short of it, then still.
                    go.transform.position += move * Math.Max(0f, first - 1e-3f);
                    body.velocity = Vector3.zero;
                }
                // Only OnCollisionEnter is sent here; Unity also sends OnCollisionStay and
                // OnCollisionExit.
                foreach (Collider other in met)
                {
                    if (body.contacts.Contains(other)) continue;
                    Send(go, "OnCollisionEnter", new Collision { gameObject = other.gameObject, collider = other });
                    Send(other.gameObject, "OnCollisionEnter", new Collision { gameObject = go, collider = own });
                }
                body.contacts = met;
            }
        }

        static bool IsFalling(GameObject go)
        {
            Rigidbody body = go.GetComponent<Rigidbody>();
            return body != null && !body.isKinematic;
        }

        static void SendTriggers()
        {
            List<Collider> live = Collider.AllLive();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Any pair with a trigger side counts here, with no Rigidbody needed; Unity
                    // sends trigger messages only when at least one of the two has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Collider.Overlap(a.Box(), b.Box()))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                if (a.Live && b.Live) Send(a.gameObject, message, b);
                if (a.Live && b.Live) Send(b.gameObject, message, a);
            }
            foreach (var (a, b) in touching)
            {
                if (now.Contains((a, b)) || !a.Live || !b.Live) continue;
                Send(a.gameObject, "OnTriggerExit", b);
                Send(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }

        static void Send(GameObject go, string name, object argument)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) Send(b, name, argument);
        }
    }

    public static class Time
    {
        internal static double now;

        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static HashSet<string> down = new HashSet<string>();

        /// <summary>
        /// An unknown key name just gives false here; Unity throws an ArgumentException for it.
        /// </summary>
        public static bool GetKeyDown(string name) => down.Contains(name);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}
