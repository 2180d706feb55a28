// Not Unity's: the host's side of the stand-in, what Unity's player does around the scripts. The program that
// plays Unity's part hands over the scene builder and the build order, then steps the frames and passes on input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Routine
        {
            public MonoBehaviour Owner;
            public string Name;
            public IEnumerator Body;
            public int Frame;
            public double Due;
        }

        internal static readonly List<GameObject> Live = new();
        internal static readonly List<Object> Doomed = new();
        internal static readonly List<Routine> Routines = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static readonly List<Action> events = new();
        static int frame;
        static double time;
        static bool click, clickOverButton;
        static KeyCode? key;
        internal static bool PointerOverButton;
        internal static string ActiveScene, NextScene;

        /// <summary>The scene names in build order, and what builds a scene by its name.</summary>
        public static string[] BuildOrder;
        public static Action<string> Builder;
        /// <summary>Set by Application.Quit: the host should end.</summary>
        public static bool QuitRequested;
        /// <summary>The objects of the open scene, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => Live;

        /// <summary>Opens a scene now: the old scene's objects go, the builder makes the new one's.</summary>
        public static void Load(string scene)
        {
            foreach (var gameObject in Live.ToList())
                Destroy(gameObject);
            Routines.Clear();
            ActiveScene = scene;
            Builder(scene);
        }

        /// <summary>A mouse press in the next frame, over a button or on the game view.</summary>
        public static void Click(bool overButton) => (click, clickOverButton) = (true, overButton);
        public static void PressKey(KeyCode pressed) => key = pressed;
        public static void MoveMouse(Vector3 position) => Input.mousePosition = position;
        /// <summary>Runs a UI event (a button's or a drag's handler) in the next frame.</summary>
        public static void Later(Action handler) => events.Add(handler);

        /// <summary>One frame of the player loop.</summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            (Input.mouseDown, PointerOverButton, Input.keyDown) = (click, click && clickOverButton, key);
            (click, key) = (false, null);

            foreach (var b in Active<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            foreach (var b in Active<MonoBehaviour>().Where(b => !b.started))
                if (Runs(b)) { b.started = true; Call(b, "Start", null); }
            foreach (var message in new[] { "Update", "FixedUpdate" })
                foreach (var b in Active<MonoBehaviour>())
                    if (b.started && Runs(b)) Call(b, message, null);

            foreach (var routine in Routines.ToList())
            {
                if (!routine.Owner) Routines.Remove(routine);
                else if (routine.Frame < frame && time >= routine.Due - 1e-6) Resume(routine);
            }
            var handlers = events.ToList();
            events.Clear();
            handlers.ForEach(handler => handler());

            foreach (var doomed in Doomed.ToList())
                Destroy(doomed);
            Doomed.Clear();
            if (NextScene != null)
            {
                var scene = NextScene;
                NextScene = null;
                Load(scene);
            }
        }

        // The components of type T on active objects, in creation order.
        internal static List<T> Active<T>() =>
            Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void Destroy(Object doomed)
        {
            doomed.destroyed = true;
            if (doomed is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
                Live.Remove(gameObject);
            }
            else if (doomed is Component component)
                component.gameObject.components.Remove(component);
        }

        // Unity's messages: a method found by name, private or not, called where the behaviour has one.
        internal static object Call(MonoBehaviour b, string name, object argument)
        {
            var id = (b.GetType(), name);
            if (!methods.TryGetValue(id, out var method))
                methods[id] = method = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name);
            if (method == null) return null;
            return method.Invoke(b, method.GetParameters().Length == 1 ? new[] { argument } : null);
        }

        internal static void Send(GameObject target, string name, object argument)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                Call(b, name, argument);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var routine = new Routine { Owner = owner, Name = name, Body = body };
            Routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (!routine.Body.MoveNext())
            {
                Routines.Remove(routine);
                return;
            }
            routine.Frame = frame;
            routine.Due = time + (routine.Body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static IEnumerator Delay(MonoBehaviour owner, string name, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Call(owner, name, null);
        }
    }
}
