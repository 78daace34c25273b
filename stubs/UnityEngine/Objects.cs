// Stand-in for the game engine's object model (UnityEngine): objects, components, the scene, the
// lifecycle messages, SendMessage, frames and coroutines. EngineHost is the stand-in's own host-side
// part, which the engine keeps to itself: it runs frames and clears the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // A destroyed object equals null, as the engine's objects do.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) && Alive(b) ? ReferenceEquals(a, b) : !Alive(a) && !Alive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other == null ? destroyed : ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The object is destroyed at once, within this call. Unity defers Destroy to the end of
        /// the current frame, so there the object still compares unequal to null until then.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.transform.parent = null;
                EngineHost.Destroy(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                EngineHost.Destroy(component);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            EngineHost.objects.Add(this);
        }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                EngineHost.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            EngineHost.Sync(component);
            return component;
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Here every child is searched, active or not, and so is an inactive object itself.
        /// Unity's default GetComponentInChildren skips inactive game objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children.ToArray())
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        // Calls the method on every script of this object, as the engine delivers taps and
        // inspector-wired calls.
        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (Behaviour behaviour in GetComponents<Behaviour>())
            {
                received |= behaviour.Call(methodName, args);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            // Reparenting sends no OnEnable or OnDisable here. In Unity, moving an object under a
            // parent of different activity changes its activeInHierarchy and sends those messages.
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken;
        internal bool live;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                EngineHost.Sync(this);
            }
        }

        // Finds the message on the script's own class or a base class, public or not.
        internal bool Call(string methodName, params object[] args)
        {
            for (Type type = GetType(); type != typeof(Behaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(this, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                    return true;
                }
            }
            return false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Nothing is returned here, unlike Unity, whose StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.Step(new EngineHost.Routine { owner = this, steps = routine });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class EngineHost
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static double time;
        private static int frame;

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        // The scene's object of that name, active or not.
        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => o.name == name);
        }

        // One frame of the given length: pending Starts, then the coroutines that are due.
        public static void RunFrame(float seconds)
        {
            frame++;
            time += seconds;
            foreach (Behaviour behaviour in objects.ToArray().SelectMany(o => o.GetComponents<Behaviour>()))
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.frame < frame && routine.resumeAt <= time)
                {
                    Step(routine);
                }
            }
        }

        // Unloads the scene: every object is destroyed and its coroutines end.
        public static void Clear()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                Destroy(gameObject);
            }
            routines.Clear();
        }

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            // Only a destroyed owner ends a coroutine here. Unity also stops an object's
            // coroutines when its game object is deactivated.
            if (routine.owner != null && routine.steps.MoveNext())
            {
                WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
                routine.resumeAt = time + (wait == null ? 0 : wait.seconds);
                routine.frame = frame;
                routines.Add(routine);
            }
        }

        // Brings an object and its children in line with their activity: Awake, OnEnable, OnDisable.
        internal static void Refresh(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                Sync(component);
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Sync(Component component)
        {
            Behaviour behaviour = component as Behaviour;
            if (behaviour == null || behaviour.destroyed)
            {
                return;
            }
            if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            bool live = behaviour.enabled && behaviour.gameObject.activeInHierarchy;
            if (live != behaviour.live)
            {
                behaviour.live = live;
                behaviour.Call(live ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            foreach (Component component in gameObject.components)
            {
                Destroy(component);
            }
            gameObject.destroyed = true;
            objects.Remove(gameObject);
        }

        internal static void Destroy(Component component)
        {
            component.destroyed = true;
            // Only OnDestroy is sent here. Unity first sends OnDisable to a behaviour that was
            // enabled on an active object.
            if (component is Behaviour behaviour && behaviour.awoken)
            {
                behaviour.Call("OnDestroy");
            }
        }
    }
}
