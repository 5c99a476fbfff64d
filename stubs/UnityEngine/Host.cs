// Stand-in for the Unity engine: the frame loop, messages, coroutines, 2D contacts and scene
// loading, plus the least a host needs to register a scene and run frames. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Scene builders by name, for SceneManager.LoadScene.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Every object of the loaded scene, children and clones included; not the prefabs.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Game time in seconds.</summary>
        public static double now { get; private set; }

        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double resumeAt; }
        internal static readonly List<(GameObject target, double at)> destroyAt = new List<(GameObject, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;

        /// <summary>Takes a built object out of the scene, to be cloned by Instantiate as a prefab.</summary>
        public static GameObject Prefab(GameObject asset)
        {
            Unlist(asset);
            return asset;
        }

        /// <summary>One frame: a 0.02 s fixed step of game time, scaled by Time.timeScale.</summary>
        public static void Frame()
        {
            now += 0.02 * Time.timeScale;
            Dispatch(null);
            if (Time.timeScale > 0)
            {
                Dispatch("FixedUpdate");
                Physics();
            }
            Dispatch("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (now >= routine.resumeAt - 1e-9)
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            Dispatch("LateUpdate");
            foreach (var due in destroyAt.Where(d => now >= d.at - 1e-9).ToList())
            {
                destroyAt.Remove(due);
                Remove(due.target);
            }
            Input.last = new Dictionary<string, float>(Input.held);
        }

        internal static void Load(string sceneName)
        {
            foreach (GameObject go in objects.ToList()) Remove(go);
            routines.Clear();
            destroyAt.Clear();
            contacts.Clear();
            SceneManagement.SceneManager.active = new SceneManagement.Scene { name = sceneName };
            loading = true;
            scenes[sceneName]();
            loading = false;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Activate(go);
        }

        /// <summary>Awake (once) and OnEnable on an object that has just become active, then on its children.</summary>
        internal static void Activate(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Behaviour behaviour in go.components.OfType<Behaviour>().ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                if (behaviour.enabled) Send(behaviour, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component component in source.components.Skip(1)) copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        static void Unlist(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Unlist(child.gameObject);
        }

        static void Remove(GameObject go)
        {
            go.removed = true;
            go.transform.parent?.children.Remove(go.transform);
            Unlist(go);
        }

        /// <summary>Calls a message by name on a component, private methods too; like Unity, logs what it throws.</summary>
        internal static object Send(Component target, string message, params object[] args)
        {
            if (!methods.TryGetValue((target.GetType(), message), out MethodInfo method))
                methods[(target.GetType(), message)] = method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        /// <summary>Calls a message on every script of an object; one that returns IEnumerator runs as a coroutine.</summary>
        internal static void SendMessage(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
                if (Send(script, message, args) is IEnumerator routine) script.StartCoroutine(routine);
        }

        internal static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext()) return;
            routine.resumeAt = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }

        /// <summary>Start before a behaviour's first frame message, then the message, on enabled behaviours of active objects.</summary>
        static void Dispatch(string message)
        {
            foreach (GameObject go in Live())
                foreach (Behaviour behaviour in go.components.OfType<Behaviour>().ToList())
                {
                    if (!behaviour.enabled || !go.activeInHierarchy) continue;
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                    if (message != null) Send(behaviour, message);
                }
        }

        internal static List<GameObject> Live() => objects.Where(o => o.activeInHierarchy).ToList();

        internal static List<Collider2D> Colliders() => Live().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>Moves bodies by their velocity, then sends OnCollisionEnter2D to both sides of each pair that starts touching.</summary>
        static void Physics()
        {
            foreach (GameObject go in Live())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null) go.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }
            List<Collider2D> colliders = Colliders();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = BodyOf(a), bodyB = BodyOf(b);
                    if (bodyA == bodyB || Vector3.Distance((Vector2)a.transform.position, (Vector2)b.transform.position) >= a.radius + b.radius) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, collider = b });
                    SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, collider = a });
                }
            contacts = touching;
        }

        static Rigidbody2D BodyOf(Collider2D collider)
        {
            for (Transform t = collider.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
            return null;
        }
    }
}
