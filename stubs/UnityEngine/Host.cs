// Stand-in for the Unity engine, not Unity's code: the frame loop, contacts, coroutines and scenes,
// with time, input, logging, quitting and resources (see shared/DESIGN.md and the README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own, not Unity's: how the host registers scenes, loads one, runs frames and
    /// resets the engine.
    /// </summary>
    public static class Host
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal int wakeFrame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
        internal static int requestedScene = -1;

        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static int Scene { get; private set; } = -1;
        public static bool Quitting { get; internal set; }

        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>
        /// Destroys all but the objects kept with DontDestroyOnLoad and builds the scene.
        /// </summary>
        public static void Load(int scene)
        {
            foreach (GameObject go in objects.Where(go => !go.kept && go.transform.parent == null).ToList())
            {
                Kill(go);
            }
            Scene = scene;
            Scenes[scene]();
        }

        public static void Frame()
        {
            Time.frameCount++;
            Input.NextFrame();
            for (int i = 0; i < components.Count; i++)
            {
                if (!components[i].awoken && components[i].gameObject.activeInHierarchy)
                {
                    components[i].awoken = true;
                    components[i].Send("Awake");
                }
            }
            foreach (Component component in components.ToList())
            {
                if (!component.started && Runs(component))
                {
                    component.started = true;
                    component.Send("Start");
                }
            }
            Contacts();
            Each("Update");
            Each("LateUpdate");
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner || Time.frameCount >= routine.wakeFrame)
                {
                    routines.Remove(routine);
                    if (routine.owner)
                    {
                        Step(routine);
                    }
                }
            }
            foreach (Object obj in toDestroy.ToList())
            {
                if (obj is GameObject go)
                {
                    Kill(go);
                }
                else if (obj is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                    components.Remove(component);
                }
            }
            toDestroy.Clear();
            if (requestedScene >= 0)
            {
                int scene = requestedScene;
                requestedScene = -1;
                Load(scene);
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                Kill(go);
            }
            toDestroy.Clear();
            routines.Clear();
            touching.Clear();
            Scenes.Clear();
            Resources.loaded.Clear();
            Input.Clear();
            Scene = requestedScene = -1;
            Quitting = false;
            Time.frameCount = 0;
        }

        internal static IEnumerable<Collider2D> Colliders()
        {
            return components.OfType<Collider2D>().Where(Runs);
        }

        internal static void Step(Routine routine)
        {
            if (routine.steps.MoveNext())
            {
                float seconds = routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0;
                routine.wakeFrame = Time.frameCount + Math.Max(1, (int)Math.Ceiling(seconds / Time.deltaTime - 0.001));
                routines.Add(routine);
            }
        }

        private static bool Runs(Component component)
        {
            return component.awoken && !component.destroyed && component.gameObject.activeInHierarchy && (!(component is Behaviour behaviour) || behaviour.enabled);
        }

        private static void Each(string message)
        {
            foreach (Component component in components.ToList())
            {
                if (component.started && Runs(component))
                {
                    component.Send(message);
                }
            }
        }

        /// <summary>
        /// Pairs of colliders where one side has a Rigidbody2D get enter, stay and exit messages
        /// as their boxes start, go on and stop overlapping.
        /// </summary>
        private static void Contacts()
        {
            List<Collider2D> colliders = Colliders().ToList();
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                touching.Remove(pair);
                if (!pair.a.isTrigger && !pair.b.isTrigger)
                {
                    Tell(pair, "OnCollisionExit2D");
                }
            }
            foreach ((Collider2D a, Collider2D b) pair in now)
            {
                bool trigger = pair.a.isTrigger || pair.b.isTrigger;
                if (!touching.Contains(pair))
                {
                    touching.Add(pair);
                    Tell(pair, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                }
                else if (!trigger)
                {
                    Tell(pair, "OnCollisionStay2D");
                }
            }
        }

        private static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            foreach ((Collider2D to, Collider2D other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                object argument = message.StartsWith("OnTrigger") ? other : new Collision2D { collider = other };
                foreach (Component component in to.gameObject.components.ToList())
                {
                    if (component is MonoBehaviour && component.awoken && !component.destroyed)
                    {
                        component.Send(message, argument);
                    }
                }
            }
        }

        private static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                Kill(child.gameObject);
            }
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components)
            {
                component.destroyed = true;
                components.Remove(component);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return 1f / 60f; }
        }

        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static HashSet<string> held = new HashSet<string>();
        private static HashSet<string> heldBefore = new HashSet<string>();
        private static HashSet<string> down = new HashSet<string>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        /// <summary>
        /// The stand-in's own: the host sets an axis.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>
        /// The stand-in's own: the host holds or releases a button.
        /// </summary>
        public static void Hold(string buttonName, bool hold)
        {
            if (hold)
            {
                held.Add(buttonName);
            }
            else
            {
                held.Remove(buttonName);
            }
        }

        internal static void NextFrame()
        {
            down = new HashSet<string>(held.Except(heldBefore));
            heldBefore = new HashSet<string>(held);
        }

        internal static void Clear()
        {
            axes.Clear();
            held.Clear();
            heldBefore.Clear();
            down.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.Quitting = true;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Reads an audio mixer from Resources/path.mixer beside the program, one snapshot name a
        /// line; an asset is loaded once and then shared.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".mixer");
            if (!loaded.ContainsKey(path) && typeof(T) == typeof(AudioMixer) && File.Exists(file))
            {
                loaded[path] = new AudioMixer(File.ReadAllLines(file));
            }
            return loaded.TryGetValue(path, out Object asset) ? asset as T : null;
        }
    }
}
