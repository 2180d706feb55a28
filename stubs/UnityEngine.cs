// Stand-in for the parts of the Unity engine (UnityEngine) that the game's scripts call. Not Unity: a plain
// object model written from what the scripts use; Host.cs runs the frames, Physics.cs moves and hits the boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static void Destroy(Object o) => Host.Doomed.Add(o);
        public static T FindObjectOfType<T>() where T : Component => Host.Active<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        bool activeSelf = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Live.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Here Awake waits for the host's next frame, while Unity calls Awake on an active
            // object's new component inside AddComponent.
            var component = new T { gameObject = this };
            // Unity's serializer: a serialized string field is never null
            foreach (var field in typeof(T).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                if (field.FieldType == typeof(string) && field.GetValue(component) == null
                    && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                    field.SetValue(component, "");
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public void SendMessage(string methodName) => Host.Send(this, methodName, null);
        public static GameObject Find(string name) => Host.Live.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(System.Collections.IEnumerator routine) => Host.StartCoroutine(this, routine, null);
        public void StartCoroutine(string methodName) => Host.StartCoroutine(this, (System.Collections.IEnumerator)Host.Call(this, methodName, null), methodName);
        public void StopCoroutine(string methodName) => Host.Routines.RemoveAll(r => r.Owner == this && r.Name == methodName);
        public void Invoke(string methodName, float time) => Host.StartCoroutine(this, Host.Delay(this, methodName, time), methodName);
        public static void print(object message) => Console.WriteLine(message);
    }

    // Position is the parent's plus the local offset; rotation and scale are not handed down.
    public class Transform : Component
    {
        Vector3 localPosition;
        /// <summary>
        /// Assigning parent here keeps the local offset and so moves the object, while setting
        /// Unity's Transform.parent keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 forward
        {
            get
            {
                // Only the yaw counts here, while Unity's forward also follows pitch and roll.
                float yaw = eulerAngles.y * MathF.PI / 180;
                return new Vector3(MathF.Sin(yaw), 0, MathF.Cos(yaw));
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => default;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public void Normalize() => this = normalized;

        public float this[int axis]
        {
            get => axis == 0 ? x : axis == 1 ? y : z;
            set { if (axis == 0) x = value; else if (axis == 1) y = value; else z = value; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({Round(x)}, {Round(y)}, {Round(z)})";
        static float Round(float value) => MathF.Round(value, 2) + 0f;
    }

    public static class Mathf
    {
        public static float Min(params float[] values) => values.Min();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Space }

    public static class Input
    {
        internal static bool mouseDown;
        internal static KeyCode? keyDown;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        /// <summary>
        /// Always 0 here, while Unity reads the named input axis.
        /// </summary>
        public static float GetAxis(string axisName) => 0;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and lost at exit, while Unity's PlayerPrefs are saved on the device.
        /// </summary>
        static readonly Dictionary<string, int> ints = new();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        public static void Quit() => Host.QuitRequested = true;
    }

    // Art is not here: a sprite is a named blank placeholder.
    public class Sprite : Object { }

    public class ParticleSystem : Component { }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        /// <summary>
        /// Only records the name, and no animation plays, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    // Drawing is not rebuilt: these draw nothing.
    public struct Color { public static Color white => default; }
    public static class Debug { public static void DrawLine(Vector3 start, Vector3 end, Color color) { } }
    public struct Rect { public Rect(float x, float y, float width, float height) { } }
    public class GUIStyle { }
    public static class GUI { public static void Label(Rect position, string text, GUIStyle style) { } }
}
