// Stands in for the Unity engine: the scene, its objects and the frames that run their scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side of the engine: the scenes it can load, the held keys, the contacts and one frame.
    public static class Engine
    {
        public static readonly List<GameObject> Scene = new List<GameObject>();
        public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        public static readonly List<(GameObject, GameObject)> Contacts = new List<(GameObject, GameObject)>();
        public static readonly List<string> Played = new List<string>();
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        internal static readonly List<GameObject> leaving = new List<GameObject>();
        static readonly Dictionary<string, Action> layouts = new Dictionary<string, Action>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<(IEnumerator routine, int since)> routines = new List<(IEnumerator, int)>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
        static int frame;

        public static void Register(string scene, Action layout)
        {
            layouts[scene] = layout;
        }

        internal static void Load(string scene)
        {
            Scene.Clear();
            routines.Clear();
            touching.Clear();
            layouts[scene]();
        }

        public static void Frame()
        {
            frame++;
            foreach (var behaviour in Behaviours())
            {
                if (started.Add(behaviour)) Call(behaviour, "Start");
            }
            var now = Contacts.Where(pair => Present(pair.Item1) && Present(pair.Item2)).ToHashSet();
            foreach (var pair in now)
            {
                if (!touching.Contains(pair)) Touch(pair, "OnTriggerEnter2D");
                Touch(pair, "OnTriggerStay2D");
            }
            foreach (var pair in touching.Except(now)) Touch(pair, "OnTriggerExit2D");
            touching = now;
            foreach (var behaviour in Behaviours()) Call(behaviour, "Update");
            foreach (var entry in routines.ToArray())
            {
                if (entry.since == frame || !Ready(entry)) continue;
                routines.Remove(entry);
                Run(entry.routine);
            }
            Scene.RemoveAll(leaving.Contains);
            leaving.Clear();
            heldBefore = new HashSet<KeyCode>(Held);
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, frame));
        }

        static bool Ready((IEnumerator routine, int since) entry) => entry.routine.Current switch
        {
            WaitForSeconds wait => (frame - entry.since) * Time.deltaTime >= wait.seconds - 0.001f,
            WaitUntil until => until.predicate(),
            _ => true
        };

        // A script's message reaches its method by name, private ones included.
        internal static object Call(MonoBehaviour behaviour, string message, params object[] args) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);

        static List<MonoBehaviour> Behaviours() =>
            Scene.Where(gameObject => gameObject.activeSelf).SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();

        static bool Present(GameObject gameObject) => gameObject.activeSelf && Scene.Contains(gameObject);

        static void Touch((GameObject a, GameObject b) pair, string message)
        {
            foreach (var behaviour in pair.a.components.OfType<MonoBehaviour>()) Call(behaviour, message, pair.b.GetComponent<Collider2D>());
            foreach (var behaviour in pair.b.components.OfType<MonoBehaviour>()) Call(behaviour, message, pair.a.GetComponent<Collider2D>());
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// The argument is cast to GameObject, so a component cannot be passed here, while Unity's
        /// Destroy also removes a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.leaving.Add((GameObject)obj);
        }

        /// <summary>
        /// Only a GameObject can be cloned here and the rotation argument is ignored; Unity also
        /// clones from a component and applies the rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var from = original as GameObject;
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
            copy.transform.position = position;
            foreach (var component in from.components.Skip(1)) copy.components.Add(component.CopyTo(copy));
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(gameObject => gameObject.activeSelf && gameObject.name == name);

        /// <summary>
        /// An undefined tag just gives an empty array here, while Unity throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene.Where(gameObject => gameObject.activeSelf && gameObject.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject gameObject)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = gameObject;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string methodName)
        {
            Engine.Run((IEnumerator)Engine.Call(this, methodName));
        }
    }
}
