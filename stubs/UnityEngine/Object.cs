// Stand-in for the Unity engine, not Unity's own code: the scene objects (Object, GameObject,
// Component, Behaviour, MonoBehaviour) with Unity's names, holding only what the game's scripts
// call and what a host part needs to lay out a scene.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object equals null, as in Unity.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Only objects active in the hierarchy are searched, in creation order.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so a GameObject type finds nothing here, unlike Unity.
            var found = new List<T>();
            foreach (GameObject go in GameObject.all)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        /// <summary>Destroys at once, or after t seconds; a GameObject goes with its children.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!obj) return;
            if (t > 0f)
            {
                Engine.destroyLater.Add((Time.now + t, obj));
                return;
            }
            // Destruction happens at once, so the object reads as null straight away; Unity
            // destroys it only after the current Update loop.
            if (obj is GameObject go) go.DestroyHierarchy();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        // Only one scene is ever loaded, so there is nothing to keep.
        public static void DontDestroyOnLoad(Object target) { }
    }
#pragma warning restore CS0660, CS0661

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        /// <summary>
        /// Any string is taken as a tag here; Unity throws when the tag is not defined in its tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, awoken = true };
            components.Add(transform);
            all.Add(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool before = activeInHierarchy;
            activeSelf = value;
            if (before != activeInHierarchy) Engine.ActivationChanged(this);
        }

        /// <summary>On an active object the new component wakes and is enabled at once.</summary>
        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                Engine.Awaken(c);
                if (c is Behaviour b && b.enabled) Engine.Send(c, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        /// <summary>This object and its children, depth first, on active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T GetComponentInParent<T>()
        {
            // Inactive parents are searched too; Unity by default skips inactive objects here.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        internal void RemoveComponent(Component c)
        {
            if (activeInHierarchy && c is Behaviour b && b.enabled && c.awoken) Engine.Send(c, "OnDisable");
            Engine.StopCoroutinesOf(c);
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyHierarchy()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyHierarchy();
            if (activeInHierarchy)
                foreach (Component c in components)
                    if (c is Behaviour b && b.enabled && c.awoken) Engine.Send(c, "OnDisable");
            foreach (Component c in components)
            {
                Engine.StopCoroutinesOf(c);
                c.destroyed = true;
            }
            transform.parent = null;
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        /// <summary>Switching runs OnEnable or OnDisable, once awake and active.</summary>
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => _enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>The routine runs up to its first yield at once; an inactive object refuses it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.stopped = true;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.now + time });
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool stopped, done;
        internal long resumeFrame;
        internal double resumeAt;
        internal Coroutine waitingFor;

        internal bool Ready =>
            waitingFor != null ? waitingFor.done || waitingFor.stopped : Engine.frame >= resumeFrame && Time.now + 1e-6 >= resumeAt;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
