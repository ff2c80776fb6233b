// Stand-in for the Unity engine (not Unity's code): the player loop, Input, Touch, Time, Application,
// PlayerPrefs, Debug and WaitForSeconds. PlayerLoop is the host's entry point: it registers the scene
// builders, loads scenes and runs frames at 60 a second, with physics every 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began, Moved, Ended, Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        // Set by the host for one frame.
        public static Touch[] touches = new Touch[0];
        public static string keyDown;

        public static int touchCount { get { return touches.Length; } }

        public static bool GetKeyDown (string name)
        {
            return name == keyDown;
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds (float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log (object message)
        {
            Console.WriteLine (message);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints = new Dictionary<string, int> ();

        public static int GetInt (string key, int defaultValue = 0)
        {
            return ints.TryGetValue (key, out int value) ? value : defaultValue;
        }

        public static void SetInt (string key, int value)
        {
            ints [key] = value;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string loadedLevelName;

        // The level is loaded at the end of the frame.
        public static void LoadLevel (string name)
        {
            PlayerLoop.levelToLoad = name;
        }

        public static void Quit ()
        {
            if (PlayerLoop.running) {
                PlayerLoop.Each ("OnApplicationQuit");
                PlayerLoop.running = false;
            }
        }

        public static void OpenURL (string url)
        {
            Debug.Log ("OpenURL " + url);
        }
    }

    public static class PlayerLoop
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string invoke;
            public double at;
        }

        private static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
        private static List<Component> loading;
        private static long frames, steps;
        internal static List<Pending> pending = new List<Pending> ();
        internal static string levelToLoad;

        public static bool running;

        public static void Register (string level, Action build)
        {
            builders [level] = build;
        }

        // Destroys all that DontDestroyOnLoad does not keep, then builds the level; its scripts get
        // Awake and OnEnable once the whole scene stands, as when Unity loads a scene file.
        public static void Load (string level)
        {
            levelToLoad = null;
            foreach (GameObject go in GameObject.all.ToArray ()) {
                if (!go.kept) {
                    Object.Destroy (go);
                }
            }
            loading = new List<Component> ();
            builders [level] ();
            List<Component> added = loading;
            loading = null;
            Application.loadedLevelName = level;
            running = true;
            added.ForEach (Added);
        }

        internal static void Added (Component c)
        {
            if (loading != null) {
                loading.Add (c);
            } else {
                c.Send ("Awake");
                if (c.gameObject.activeInHierarchy) {
                    c.Send ("OnEnable");
                }
            }
        }

        // One frame of 1/60 s with the given touches and key, and the host's events (clicks,
        // collisions) after the physics steps; then a level load if one was asked.
        public static void Frame (Touch[] touches = null, string key = null, Action events = null)
        {
            if (!running) {
                return;
            }
            Input.touches = touches ?? new Touch[0];
            Input.keyDown = key;
            frames++;
            Time.time = frames / 60f;
            foreach (MonoBehaviour mb in Live ().OfType<MonoBehaviour> ().Where (mb => !mb.started).ToArray ()) {
                mb.started = true;
                mb.Send ("Start");
            }
            Time.deltaTime = Time.fixedDeltaTime;
            while ((steps + 1) * 0.02 <= frames / 60.0 + 1e-9) {
                steps++;
                Each ("FixedUpdate");
                foreach (Rigidbody body in Live ().OfType<Rigidbody> ().ToArray ()) {
                    body.Step (Time.fixedDeltaTime);
                }
            }
            Time.deltaTime = 1f / 60;
            events?.Invoke ();
            Each ("Update");
            foreach (Pending p in pending.Where (p => p.at <= frames / 60.0 + 1e-9).ToArray ()) {
                pending.Remove (p);
                if (!p.owner.destroyed) {
                    if (p.invoke != null) {
                        p.owner.Send (p.invoke);
                    } else {
                        Step (p.owner, p.routine);
                    }
                }
            }
            Each ("LateUpdate");
            Input.touches = new Touch[0];
            Input.keyDown = null;
            if (levelToLoad != null && running) {
                Load (levelToLoad);
            }
        }

        public static void Run (float seconds)
        {
            for (int i = 0; i < Math.Round (seconds * 60) && running; i++) {
                Frame ();
            }
        }

        private static IEnumerable<Component> Live ()
        {
            return GameObject.all.Where (go => go.activeInHierarchy).SelectMany (go => go.components);
        }

        internal static void Each (string message)
        {
            foreach (MonoBehaviour mb in Live ().OfType<MonoBehaviour> ().Where (mb => mb.started || message == "OnApplicationQuit").ToArray ()) {
                if (mb.gameObject.activeInHierarchy) {
                    mb.Send (message);
                }
            }
        }

        internal static void Schedule (MonoBehaviour owner, IEnumerator routine, string invoke, float delay)
        {
            pending.Add (new Pending { owner = owner, routine = routine, invoke = invoke, at = frames / 60.0 + delay });
        }

        // Runs a coroutine to its next yield; a WaitForSeconds resumes it that much later, any other
        // yield on the next frame.
        internal static void Step (MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext ()) {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Schedule (owner, routine, null, wait != null ? wait.seconds : 1e-6f);
            }
        }
    }
}
