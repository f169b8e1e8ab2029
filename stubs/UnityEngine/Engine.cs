// A stand-in for the Unity engine, not the engine: the objects, the player loop and the scene
// loading that the scripts in src/ call, with no physics, rendering or sound. The host (example/)
// builds the scenes, sends the contacts, plays the frames and reads Engine.log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool gone;
        internal bool kept;

        internal virtual bool Gone => gone;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        static Object Live(Object o) => o is null || o.Gone ? null : o;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Say("spawn " + copy.name + " at " + position + " rotation " + rotation);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Engine.objects.Remove(obj as GameObject);
            obj.gone = true;
            Engine.Say("destroy " + obj.name);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            obj.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        // Awake runs as the component is added.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        internal override bool Gone => gone || gameObject.Gone;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class Transform : Component
    {
        Transform up;
        Vector3 local;
        public Quaternion rotation;

        // A child keeps its offset from its parent, so it moves with it.
        public Transform parent
        {
            get => up;
            set { var world = position; up = value; position = world; }
        }

        public Vector3 position
        {
            get => up == null ? local : up.position + local;
            set => local = up == null ? value : value - up.position;
        }
    }

    public static class Engine
    {
        // What the scripts asked the engine to show or play, for the host to read.
        public static List<string> log = new List<string>();
        // The host builds the scene of that name when it loads.
        public static Action<string> buildScene;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour who, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(GameObject a, GameObject b)> touching = new List<(GameObject, GameObject)>();
        static List<Action> contacts = new List<Action>();
        static double clock;

        public static void Say(string line)
        {
            log.Add(line);
        }

        public static void Reset()
        {
            foreach (var o in objects)
            {
                o.gone = true;
            }
            objects.Clear();
            invokes.Clear();
            touching.Clear();
            contacts.Clear();
            log.Clear();
            clock = 0;
            Time.time = 0;
            Input.held = new HashSet<string>();
            SceneManager.pending = null;
        }

        // Object a enters or leaves the trigger of b; both get the message in the next frame.
        public static void Trigger(GameObject a, GameObject b, bool enter)
        {
            contacts.Add(() => Both(a, b, enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", o => o.GetComponent<Collider2D>()));
        }

        // a starts or stops touching b; in between both get OnCollisionStay2D every frame.
        public static void Touch(GameObject a, GameObject b, bool start)
        {
            contacts.Add(() =>
            {
                if (start) touching.Add((a, b)); else touching.Remove((a, b));
                Both(a, b, start ? "OnCollisionEnter2D" : "OnCollisionExit2D", o => new Collision2D { gameObject = o });
            });
        }

        // One frame: Start, FixedUpdate, the contacts, Update, due Invokes, then a scene load.
        public static void Frame(IEnumerable<string> keys, float deltaTime)
        {
            Input.before = Input.held;
            Input.held = new HashSet<string>(keys);
            clock += deltaTime;
            Time.time = (float)clock;
            Time.deltaTime = deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours())
            {
                Send(b, "FixedUpdate");
            }
            touching.RemoveAll(p => p.a == null || p.b == null);
            foreach (var (a, b) in touching.ToArray())
            {
                Both(a, b, "OnCollisionStay2D", o => new Collision2D { gameObject = o });
            }
            var due = contacts.ToArray();
            contacts.Clear();
            foreach (var contact in due)
            {
                contact();
            }
            foreach (var b in Behaviours())
            {
                Send(b, "Update");
            }
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(i);
                Send(i.who, i.method);
            }
            if (SceneManager.pending is int index)
            {
                SceneManager.pending = null;
                foreach (var o in objects.Where(o => !o.kept).ToArray())
                {
                    objects.Remove(o);
                    o.gone = true;
                }
                var name = SceneManager.buildList[index];
                SceneManager.active = new Scene { name = name, buildIndex = index };
                Say("load scene " + name + " (" + index + ")");
                buildScene(name);
            }
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
        }

        static void Both(GameObject a, GameObject b, string message, Func<GameObject, object> about)
        {
            var toA = about(b);
            var toB = about(a);
            foreach (var c in a.components.ToArray()) Send(c, message, toA);
            foreach (var c in b.components.ToArray()) Send(c, message, toB);
        }

        // Calls a script's message method by name, private or public, unless it was destroyed.
        internal static void Send(Component to, string message, params object[] args)
        {
            if (to is MonoBehaviour && to != null)
            {
                to.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(to, args);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The scene names in build order, set by the host.
        public static List<string> buildList = new List<string>();
        internal static Scene active;
        internal static int? pending;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            Load(buildList.IndexOf(sceneName), sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Load(sceneBuildIndex, sceneBuildIndex.ToString());
        }

        // As in Unity, the load takes effect at the end of the frame.
        static void Load(int index, string scene)
        {
            if (index < 0 || index >= buildList.Count)
            {
                Engine.Say("scene " + scene + " is not in the build list");
                return;
            }
            pending = index;
        }
    }
}
