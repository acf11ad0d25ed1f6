// Stand-in for the Unity engine (UnityEngine), which is a host program that is not rebuilt here: only
// the objects, messages, time, coroutines, scenes and triggers that this project's scripts and its host
// call, run as Unity runs them. No rendering, physics, audio or animation. Engine is the host's side.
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

        /// <summary>A deep copy of the object and its children; references inside point at the copies.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.Clone(null, map);
            // Only public instance fields are copied onto the new components; Unity's Instantiate
            // also copies private fields marked SerializeField.
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activate(copy);
            return map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copies = (Array)array.Clone();
                for (int i = 0; i < copies.Length; i++)
                {
                    copies.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copies;
            }
            return value;
        }

        public static void Destroy(Object obj)
        {
            // Removal is immediate and sends no OnDisable or OnDestroy; Unity delays destruction
            // until after the current Update loop, sends those messages, and makes the destroyed
            // object compare equal to null, which this stub does not.
            if (obj is GameObject g)
            {
                g.transform.SetParent(null);
                g.Leave();
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Deactivating sends no OnDisable here, unlike Unity.
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Engine.Activate(this);
            }
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        /// <summary>Calls the named method on every script of this object, as a wired button does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A name no script has a method for is ignored here; Unity's default RequireReceiver
            // option logs an error instead.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(b, methodName, value);
            }
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        /// <summary>
        /// A tag that no object carries gives null here; Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Clone(copy.transform, map);
            }
            return copy;
        }

        internal void Leave()
        {
            inScene = false;
            Engine.objects.Remove(this);
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Leave();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    /// <summary>World position; children follow their parent's position. Rotation is kept per object.</summary>
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        internal Vector3 localPosition { get; set; }

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, ignoring the parent's
            // rotation and scale, which Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles { get; set; }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position, as Unity's SetParent does.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }

        /// <summary>
        /// Unity's Rotate turns the object about the given axis; here axis × angle is simply added
        /// to the Euler angles.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => eulerAngles += axis * angle;
    }

    /// <summary>The host's side of the stand-in: scene builders, frames, keys and the quit request.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator body, bool real, double until, int frame)> routines = new List<(MonoBehaviour, IEnumerator, bool, double, int)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static AsyncOperation pending;
        internal static double time, realtime;
        static int frame;
        static bool building;

        public static bool QuitRequested { get; internal set; }

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>What SceneManager.LoadScene(name) builds, in place of a scene file.</summary>
        public static void Register(string scene, Action build) => scenes[scene] = build;

        /// <summary>Holds the key down for the next frame.</summary>
        public static void Press(KeyCode key) => keys.Add(key);

        /// <summary>One frame: real time moves by seconds, game time by seconds x timeScale.</summary>
        public static void Step(float seconds)
        {
            if (pending != null && pending.allowSceneActivation)
            {
                string scene = pending.scene;
                pending = null;
                Load(scene);
            }
            frame++;
            realtime += seconds;
            time += seconds * Time.timeScale;
            List<MonoBehaviour> fresh;
            while ((fresh = Scripts().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Scripts().Where(b => b.started).ToList())
            {
                if (Live(b))
                {
                    Send(b, "Update");
                }
            }
            foreach (var r in routines.ToList())
            {
                if (!r.owner.gameObject.inScene)
                {
                    routines.Remove(r);
                }
                else if (frame > r.frame && (r.real ? realtime : time) >= r.until)
                {
                    routines.Remove(r);
                    Advance(r.owner, r.body);
                }
            }
            foreach (var i in invokes.Where(i => i.due <= time || !i.owner.gameObject.inScene).ToList())
            {
                invokes.Remove(i);
                if (i.owner.gameObject.inScene)
                {
                    Send(i.owner, i.method);
                }
            }
            Triggers();
            keys.Clear();
        }

        static void Load(string scene)
        {
            if (!scenes.TryGetValue(scene, out Action build))
            {
                Console.WriteLine("Scene '" + scene + "' couldn't be loaded: no builder is registered for it");
                return;
            }
            foreach (GameObject g in objects)
            {
                g.inScene = false;
            }
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            touching.Clear();
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
            {
                Activate(g);
            }
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);

        static IEnumerable<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled);

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b);

        /// <summary>Awake and OnEnable for the scripts of an object that has become active, children included.</summary>
        internal static void Activate(GameObject g)
        {
            if (building || !g.inScene || !g.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                Wake(b);
            }
            for (int i = 0; i < g.transform.childCount; i++)
            {
                Activate(g.transform.GetChild(i).gameObject);
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled)
            {
                Send(b, "OnEnable");
            }
        }

        /// <summary>Calls a message by name, public or private; an exception is printed and the frame goes on.</summary>
        internal static void Send(MonoBehaviour b, string method, object value = null)
        {
            MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= (value == null ? 0 : 1));
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Advance(owner, body);

        static void Advance(MonoBehaviour owner, IEnumerator body)
        {
            try
            {
                if (!body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            switch (body.Current)
            {
                case WaitForSeconds w:
                    routines.Add((owner, body, false, time + w.seconds, frame));
                    break;
                case WaitForSecondsRealtime w:
                    routines.Add((owner, body, true, realtime + w.seconds, frame));
                    break;
                default:
                    routines.Add((owner, body, false, 0, frame));
                    break;
            }
        }

        /// <summary>OnTriggerEnter to both objects of each pair of colliders that came within reach this frame.</summary>
        static void Triggers()
        {
            // Any two enabled colliders on different active objects within the sum of their radii
            // get OnTriggerEnter; Unity also needs a trigger collider and a Rigidbody on one of
            // them, and raises trigger events in the physics step before Update, not at frame end.
            List<Collider> colliders = Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
