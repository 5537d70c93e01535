// Stand-in for the Unity engine (not the engine itself): the frame loop, which is this stand-in's
// own class and not a Unity name, and the engine's static services. No scenes ship, so loading a
// scene only records which one was asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Plays the host: steps frames of 1/60 s, presses keys, and resets all for a new test.</summary>
    public static class FrameLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        internal static List<(Object target, double due)> destroys = new List<(Object, double)>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static double now;
        internal static int buildIndex;

        /// <summary>The objects in the scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;
        /// <summary>The scene that the game last asked to load: its name, or its build index.</summary>
        public static string SceneRequested { get; internal set; }

        /// <summary>Empties the scene and resets time, prefs and input; the active scene has that build index.</summary>
        public static void Reset(int activeBuildIndex = 0)
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            keys.Clear();
            pressed.Clear();
            PlayerPrefs.ints.Clear();
            now = 0;
            Time.timeScale = 1;
            buildIndex = activeBuildIndex;
            SceneRequested = null;
        }

        /// <summary>The key is down in the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds * 60); frames > 0; frames--)
                Step();
        }

        public static void Step()
        {
            now += Time.deltaTime;
            keys = pressed;
            pressed = new HashSet<KeyCode>();
            List<MonoBehaviour> scripts = Live<MonoBehaviour>();
            foreach (MonoBehaviour s in scripts)
                if (!s.started && Running(s))
                {
                    s.started = true;
                    s.Call("Start");
                }
            foreach (MonoBehaviour s in scripts)
                if (s.started && Running(s))
                    s.Call("Update");
            foreach (var i in invokes.ToArray())
                if (i.due <= now && invokes.Remove(i) && i.owner)
                    i.owner.Call(i.method);
            foreach (var r in routines.ToArray())
                if (r.due <= now && routines.Remove(r) && r.owner && r.owner.gameObject.activeInHierarchy)
                    Resume(r.owner, r.routine);
            foreach (Component c in Live<Component>())
                c.Simulate();
            foreach (Animator a in Live<Animator>())
                if (a && a.enabled)
                {
                    a.Advance();
                    foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        if (Running(s))
                        {
                            s.Call("OnAnimatorMove");
                            s.Call("OnAnimatorIK", 0);
                        }
                }
            foreach (var d in destroys.ToArray())
                if (d.due <= now && destroys.Remove(d) && d.target)
                    d.target.Remove();
        }

        static List<T> Live<T>() => objects.Where(o => o.live).SelectMany(o => o.components.OfType<T>()).ToList();

        static bool Running(MonoBehaviour s) => s && s.enabled && s.gameObject.activeInHierarchy;

        /// <summary>Runs the coroutine to its next yield; a WaitForSeconds holds it that long.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => 1f / 60 * timeScale;
    }

    public enum KeyCode { LeftArrow, RightArrow }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => FrameLoop.keys.Contains(key);
    }

    /// <summary>Kept in memory only.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static int loadedLevel => FrameLoop.buildIndex;
        public static void LoadLevel(int index) => FrameLoop.SceneRequested = index.ToString();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => FrameLoop.SceneRequested = sceneName;
    }
}
