// A plain stand-in for the Unity engine: the members the game's scripts call, and the scene, input
// and frame step that a host drives. No collision detection, no drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // The copy starts active even when the original is inactive, unlike Unity, whose clone
            // keeps the original's active state. Its Awake waits for the next Frame instead of
            // running inside Instantiate as in Unity.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.AddRange(original.components.Select(component => (Component)component.MemberwiseClone()));
            copy.components.ForEach(component => component.gameObject = copy);
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.euler;
            return copy;
        }

        // Its pending Invokes are dropped when due.
        public static void Destroy(GameObject target) => Engine.objects.Remove(target);
    }

    public class GameObject : Object
    {
        public string name;
        public string tag;
        public readonly Transform transform;
        internal readonly List<Component> components = new();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Matches the bare name only, where Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(found => found.name == name && found.activeInHierarchy);

        /// <summary>
        /// Calls no OnEnable or OnDisable, as Unity would.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A name that no script has is skipped silently, unlike Unity's default, which logs an
        /// error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null) =>
            components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => behaviour.Call(methodName, value));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        // A parent carries its children along but does not turn them.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        // Unity calls a script's messages by name, private ones too.
        internal void Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    /// <summary>
    /// Nothing here applies gravity; the velocity changes only through AddForce or by assignment.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        // The force acts over one 0.02 s physics step on a body of mass 1; a kinematic body ignores it.
        public void AddForce(Vector3 force) => velocity += isKinematic ? new Vector3() : force * 0.02f;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Component
    {
        /// <summary>
        /// Searches inactive objects too, where Unity only returns an enabled camera.
        /// </summary>
        public static Camera main => Engine.objects.FirstOrDefault(found => found.CompareTag("MainCamera"))?.GetComponent<Camera>();
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

        // A zero vector stays zero.
        public static Vector3 Normalize(Vector3 value)
        {
            var length = MathF.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z);
            return length > 1e-5f ? value * (1 / length) : new Vector3();
        }

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    // Kept as Euler angles in degrees, applied about z, then x, then y, as Unity does.
    public record struct Quaternion(Vector3 euler)
    {
        public static Quaternion identity => new();

        public static Quaternion Euler(float x, float y, float z) => new(new Vector3(x, y, z));

        public static Vector3 operator *(Quaternion rotation, Vector3 v)
        {
            var radians = rotation.euler * (MathF.PI / 180);
            (v.x, v.y) = Turn(v.x, v.y, radians.z);
            (v.y, v.z) = Turn(v.y, v.z, radians.x);
            (v.z, v.x) = Turn(v.z, v.x, radians.y);
            return v;
        }

        static (float, float) Turn(float a, float b, float angle) =>
            (a * MathF.Cos(angle) - b * MathF.Sin(angle), a * MathF.Sin(angle) + b * MathF.Cos(angle));
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept for the whole run, across scene loads.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    // The host sets the fingers down and the keys held for each frame.
    public static class Input
    {
        public static readonly List<Touch> touches = new();
        public static readonly HashSet<string> keys = new();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKey(string name) => keys.Contains(name);
    }

    public class Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum TouchPhase
    {
        Began,
        Stationary,
        Ended
    }

    public static class Application
    {
        // The host ends when this is raised.
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    // The host's side: the scene's objects and the frame step.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal static readonly List<(MonoBehaviour behaviour, string methodName, float time)> invokes = new();
        static readonly HashSet<MonoBehaviour> started = new();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // A script made while others start, such as a spawned ball, wakes and starts before any update.
            List<MonoBehaviour> fresh;
            while ((fresh = Live<MonoBehaviour>().Except(started).ToList()).Count > 0)
            {
                fresh.ForEach(behaviour => behaviour.Call("Awake"));
                fresh.ForEach(behaviour => behaviour.Call("Start"));
                started.UnionWith(fresh);
            }
            // Bodies move before Update, as in Unity, so LateUpdate sees where they are this frame.
            foreach (var body in Live<Rigidbody>().Where(body => !body.isKinematic))
            {
                body.transform.position += body.velocity * deltaTime;
            }
            var live = Live<MonoBehaviour>();
            live.ForEach(behaviour => behaviour.Call("Update"));
            live.ForEach(behaviour => behaviour.Call("LateUpdate"));
            foreach (var due in invokes.Where(invoke => invoke.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (objects.Contains(due.behaviour.gameObject))
                {
                    due.behaviour.Call(due.methodName);
                }
            }
        }

        static List<T> Live<T>() => objects.Where(found => found.activeInHierarchy).SelectMany(found => found.components).OfType<T>().ToList();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers each scene's builder under its build index.
        public static readonly List<Action> scenes = new();

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Clear();
            scenes[sceneBuildIndex]();
        }
    }
}
