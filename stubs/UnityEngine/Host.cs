// Stands in for the Unity engine's player loop: scenes, frames, time, input, the cursor and
// coroutines, with the host calls (Begin, Frame, Objects) that a start or a test drives it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double until;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();

        internal static List<(string name, Action build)> scenes;

        internal static int scene;

        internal static int pending = -1;

        private static readonly List<Routine> routines = new List<Routine>();

        private static int frame;

        /// <summary>
        /// The active scene's objects, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>
        /// Registers the scenes in build order, each a name and a builder, and loads the first.
        /// </summary>
        public static void Begin(params (string name, Action build)[] buildOrder)
        {
            scenes = buildOrder.ToList();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Input.left = false;
            Load(0);
        }

        /// <summary>
        /// One frame with this input: Start and Update on the behaviours running when it began,
        /// then the coroutines that are due, then a requested scene load.
        /// </summary>
        public static void Frame(Vector2 pointer, float mouseX, float mouseY, bool left, float scroll)
        {
            frame++;
            Input.wasLeft = Input.left;
            Input.left = left;
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;
            Input.mousePosition = new Vector3(pointer.x, pointer.y, 0);
            Input.mouseScrollDelta = new Vector2(0, scroll);
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Start(behaviour);
                    Call(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                object wait = routine.steps.Current;
                bool due = wait is WaitForSeconds ? Now >= routine.until - 1e-6 : wait is WaitForEndOfFrame || routine.frame < frame;
                if (due && routines.Contains(routine))
                {
                    Step(routine);
                }
            }
            if (pending >= 0)
            {
                Load(pending);
            }
        }

        private static double Now => frame * (double)Time.deltaTime;

        private static void Load(int index)
        {
            pending = -1;
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            routines.Clear();
            scene = index;
            scenes[index].build();
            Wake(objects);
            Running().ForEach(Start);
        }

        private static List<MonoBehaviour> Running()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        /// <summary>
        /// Awake, once, on each component of these objects that is active in the hierarchy.
        /// </summary>
        internal static void Wake(IEnumerable<GameObject> woken)
        {
            foreach (GameObject o in woken.ToList())
            {
                foreach (MonoBehaviour behaviour in o.GetComponents<MonoBehaviour>())
                {
                    if (!behaviour.awoken && o.activeInHierarchy)
                    {
                        behaviour.awoken = true;
                        Call(behaviour, "Awake");
                    }
                }
            }
        }

        private static void Start(MonoBehaviour behaviour)
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        internal static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }

        /// <summary>
        /// A coroutine runs at once up to its first yield.
        /// </summary>
        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.until = Now + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static void StopInactive() => routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    /// <summary>
    /// The frame's input as the host set it; a button is down or up in the frame it changed.
    /// </summary>
    public static class Input
    {
        internal static bool left;
        internal static bool wasLeft;
        internal static float mouseX;
        internal static float mouseY;

        public static Vector3 mousePosition { get; internal set; }

        public static Vector2 mouseScrollDelta { get; internal set; }

        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;

        public static bool GetMouseButton(int button) => button == 0 && left;

        public static bool GetMouseButtonDown(int button) => button == 0 && left && !wasLeft;

        public static bool GetMouseButtonUp(int button) => button == 0 && !left && wasLeft;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;

        public static bool visible = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>
    /// A load takes effect at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene, name = Host.scenes[Host.scene].name };

        public static void LoadScene(int sceneBuildIndex) => Host.pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Host.scenes.FindIndex(s => s.name == sceneName));
    }
}
