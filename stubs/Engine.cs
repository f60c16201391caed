// Stand-in for the Unity engine: objects, components, the script lifecycle and the frame loop.
// Only the members that the game's scripts call, and the Host class through which a program does
// Unity's part (building scenes, running frames). Written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object with its children and components; references that point inside the
        /// original point inside the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            foreach (var part in Host.Tree(original))
            {
                copies[part] = (Object)part.MemberwiseClone();
                foreach (var component in part.components)
                {
                    copies[component] = (Object)component.MemberwiseClone();
                }
            }
            foreach (var copy in copies.Values)
            {
                Remap(copy, copies);
            }
            var root = (GameObject)copies[original];
            root.transform.parentTransform = null;
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            Host.objects.AddRange(Host.Tree(root));
            Host.Wake();
            return root;
        }

        static void Remap(object copy, Dictionary<Object, Object> copies)
        {
            for (var type = copy.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(copy);
                    if (value is Object reference && copies.TryGetValue(reference, out var inCopy))
                    {
                        field.SetValue(copy, inCopy);
                    }
                    else if (value is ICollection)
                    {
                        // Lists, arrays and dictionaries are copied, so the copy owns its own.
                        var own = value is Array array ? array.Clone() : Activator.CreateInstance(value.GetType(), value);
                        if (own is IList list)
                        {
                            for (int i = 0; i < list.Count; i++)
                            {
                                if (list[i] is Object item && copies.TryGetValue(item, out var itemCopy))
                                {
                                    list[i] = itemCopy;
                                }
                            }
                        }
                        field.SetValue(copy, own);
                    }
                }
            }
        }

        /// <summary>
        /// The object and its children go when the frame ends.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.destroying.Add((GameObject)obj);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Host.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>
        /// Calls the method on every script of this object that has it, with value when it takes
        /// one argument.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                Host.Call(script, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        /// <summary>
        /// Calls the named method of this script after time seconds of game time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 keepPosition = position;
            Quaternion keepRotation = rotation;
            parent?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = keepPosition;
                rotation = keepRotation;
            }
        }

        /// <summary>
        /// The child of that name, active or not.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(child => child.name == name);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            var turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Kept in memory; DeleteAll gives a fresh install. An int and a float under one key are apart.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out var value) && value is float f ? f : 0f;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// From minInclusive up to maxExclusive, never maxExclusive itself.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    /// <summary>
    /// The host sets the touches and the mouse position.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    /// <summary>
    /// Unity's own part: the scenes a program registers, the objects alive in the loaded scene and
    /// the frame loop that calls the scripts.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;

        /// <summary>Builders by scene name; SceneManager.LoadScene calls one when the frame ends.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<GameObject> destroying = new List<GameObject>();
        internal static string loading;
        static bool building;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// A fresh install: no scene, no prefs, time at zero and running, no input.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            destroying.Clear();
            loading = null;
            SceneManagement.SceneManager.active = "";
            PlayerPrefs.DeleteAll();
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.touches = new Touch[0];
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>
        /// Makes a built object a prefab: a template that doesn't run until instantiated.
        /// </summary>
        public static GameObject Prefab(GameObject template)
        {
            foreach (var part in Tree(template))
            {
                objects.Remove(part);
            }
            return template;
        }

        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Awake, OnEnable and Start of the scripts that need them, then FixedUpdate and
        /// the physics step unless time is frozen, Update, the Invokes that are due, the Destroys,
        /// and last a scene load.
        /// </summary>
        public static void Frame(float deltaTime = FrameTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Wake();
            foreach (var script in Live<MonoBehaviour>().Where(s => !s.started))
            {
                if (Runs(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            if (Time.timeScale > 0f)
            {
                Each("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Each("Update");
            foreach (var due in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToArray())
            {
                invokes.Remove(due);
                if (!due.script.gameObject.destroyed)
                {
                    Call(due.script, due.method);
                }
            }
            foreach (var gone in destroying.ToArray())
            {
                gone.transform.parent?.children.Remove(gone.transform);
                foreach (var part in Tree(gone))
                {
                    part.destroyed = true;
                    objects.Remove(part);
                }
            }
            destroying.Clear();
            if (loading != null)
            {
                foreach (var old in objects)
                {
                    old.destroyed = true;
                }
                objects.Clear();
                invokes.Clear();
                SceneManagement.SceneManager.active = loading;
                var build = scenes[loading];
                loading = null;
                building = true;
                build();
                building = false;
            }
        }

        /// <summary>
        /// Awake and OnEnable for the scripts on active objects that haven't had them since they
        /// were last turned off. Skipped while a scene is built, so its fields are set first.
        /// </summary>
        internal static void Wake()
        {
            if (building) return;
            foreach (var script in objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (!script.gameObject.activeInHierarchy || script.gameObject.destroyed)
                {
                    script.onEnabled = false;
                    continue;
                }
                if (!script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
                if (script.enabled && !script.onEnabled)
                {
                    script.onEnabled = true;
                    Call(script, "OnEnable");
                }
                script.onEnabled &= script.enabled;
            }
        }

        static bool Runs(MonoBehaviour script) =>
            script.enabled && script.onEnabled && script.gameObject.activeInHierarchy && !script.gameObject.destroyed;

        static void Each(string method)
        {
            foreach (var script in Live<MonoBehaviour>())
            {
                if (script.started && Runs(script))
                {
                    Call(script, method);
                }
            }
        }

        internal static T[] Live<T>() =>
            objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToArray().SelectMany(child => Tree(child.gameObject)));

        internal static void Call(MonoBehaviour script, string method, object value = null)
        {
            var key = (script.GetType(), method);
            if (!methods.TryGetValue(key, out var found))
            {
                methods[key] = found = script.GetType()
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
            }
            found?.Invoke(script, BindingFlags.DoNotWrapExceptions, null,
                found.GetParameters().Length == 1 ? new[] { value } : null, null);
        }
    }
}

// TouchRotate names this namespace and uses none of its types.
namespace UnityEngine.EventSystems { }
