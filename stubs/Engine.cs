// A stand-in for the Unity engine: objects in the loaded scene, their components and messages, and the frame
// step that the host (example/) drives. Not Unity's code; only what the game's scripts call, done plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            // The clone gets shallow copies of the original's components, but none of its
            // children, whereas Unity's Instantiate also clones the whole child hierarchy.
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var component in original.components.Skip(1))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.SetParent(parent);
            clone.transform.position = position;
            clone.SendMessage("Awake");
            return clone;
        }

        /// <summary>
        /// Removes a GameObject (with its children) or one component at the end of the frame, or after t
        /// seconds of scaled time.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Host.destroys[obj] = t;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var gameObject in Host.objects)
            {
                if (gameObject.activeInHierarchy && gameObject.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf => active;

        /// <summary>
        /// An object under an inactive parent counts as inactive.
        /// </summary>
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Host.Send(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList())
            {
                Host.Send(component, methodName, value);
            }
        }

        internal bool IsUnder(GameObject ancestor)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (t.gameObject == ancestor)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private Vector3 localPosition;
        private Transform parentTransform;

        /// <summary>
        /// The world position; children move with their parent.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        /// <summary>
        /// Keeps the world position, as Unity does by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parentTransform = newParent;
            position = world;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield; the frame step resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartRoutine(this, routine);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: the scene's objects, the scene builders that the host registers, and
    /// one frame step.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static string sceneToLoad;
        internal static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public bool realtime;
            public int frame;
        }

        /// <summary>
        /// Calls the message on a behaviour of an active object, found by name, private ones too.
        /// </summary>
        internal static void Send(Component component, string message, object value)
        {
            if (component is not MonoBehaviour || !component.gameObject.activeInHierarchy)
            {
                return;
            }
            var key = (component.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                method = methods[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body, frame = Time.frameCount };
            routines.Add(routine);
            Resume(routine);
        }

        private static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0f;
            routine.realtime = routine.body.Current is WaitForSecondsRealtime;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// One frame: Start of new behaviours, trigger messages, Update, coroutines, then end-of-frame destroys
        /// and scene load.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
            Triggers();
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                Send(behaviour, "Update", null);
            }
            foreach (var routine in routines.ToList())
            {
                // Routines end only when their owner or its object is destroyed; Unity also stops
                // an object's coroutines when it is deactivated.
                if (routine.owner.destroyed || routine.owner.gameObject.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame != Time.frameCount && (routine.wait -= routine.realtime ? seconds : Time.deltaTime) <= 0f)
                {
                    Resume(routine);
                }
            }
            foreach (var obj in destroys.Keys.ToList())
            {
                if ((destroys[obj] -= Time.deltaTime) <= 0f)
                {
                    destroys.Remove(obj);
                    Kill(obj);
                }
            }
            if (sceneToLoad != null)
            {
                objects.ForEach(o => o.destroyed = !o.kept);
                objects.RemoveAll(o => o.destroyed);
                scene = sceneToLoad;
                sceneToLoad = null;
                scenes[scene]();
            }
        }

        private static void Kill(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else
            {
                objects.ForEach(o => o.destroyed |= o.IsUnder((GameObject)obj));
            }
            obj.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
        }

        /// <summary>
        /// Compares the boxes of active objects: a first overlap sends Enter to both, each later one Stay, its
        /// end Exit, each with the other's collider.
        /// </summary>
        private static void Triggers()
        {
            var boxes = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Vector3 a = boxes[i].transform.position, b = boxes[j].transform.position;
                    // Any two active boxes that overlap count as touching, with no isTrigger flag
                    // or Rigidbody2D needed as in Unity, and the size ignores scale.
                    if (Math.Abs(a.x - b.x) * 2 < boxes[i].size.x + boxes[j].size.x && Math.Abs(a.y - b.y) * 2 < boxes[i].size.y + boxes[j].size.y)
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            foreach (var pair in now)
            {
                Touch(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach (var pair in touching.Where(p => !now.Contains(p) && !p.Item1.gameObject.destroyed && !p.Item2.gameObject.destroyed))
            {
                Touch(pair, "OnTriggerExit2D");
            }
            touching = now;
        }

        private static void Touch((BoxCollider2D, BoxCollider2D) pair, string message)
        {
            pair.Item1.gameObject.SendMessage(message, pair.Item2);
            pair.Item2.gameObject.SendMessage(message, pair.Item1);
        }
    }
}
