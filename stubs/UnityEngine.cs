// Stand-in for the Unity engine (not rebuilt): the members the game's scripts call, a scene of
// GameObjects, PlayerPrefs kept in a file, and Host.Step, the frame loop that Unity would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool alive => true;
        public static implicit operator bool(Object o) => o is not null && o.alive;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool destroyed;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public AudioSource audio => GetComponent<AudioSource>();
        internal override bool alive => !destroyed;

        public GameObject(string name)
        {
            this.name = name;
            Host.scene.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// Sets only this object's flag. Unity's SetActiveRecursively also changes every child, and
        /// the stub has no children.
        /// </summary>
        public void SetActiveRecursively(bool state) => SetActive(state);
        public static GameObject Find(string name) => Host.scene.FirstOrDefault(o => o.activeSelf && o.name == name);

        /// <summary>
        /// Here a method name that no script defines is skipped silently. Unity's SendMessage
        /// reports an error for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
                script.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => gameObject.audio;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => gameObject;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        public void StartCoroutine(IEnumerator routine) => new Host.Routine(this, routine).Resume();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    /// <summary>Plays nothing: Play starts the clip from its beginning, at time 0.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public float time;
        public void Play() { isPlaying = true; time = 0; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Scaled seconds since the host began.</summary>
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key);
    }

    public static class Application
    {
        /// <summary>The build's scene list, which LoadLevel(int) indexes.</summary>
        public static string[] levels = { "MainMenu", "loading", "1" };
        public static string loadedLevelName { get; private set; }
        public static int loadedLevel { get; private set; }
        public static bool quitRequested { get; private set; }

        /// <summary>
        /// Here a name missing from levels still clears the scene and loads, with index -1. Unity
        /// refuses a level that is not in the build and keeps the current one.
        /// </summary>
        public static void LoadLevel(string name) => Load(name, Array.IndexOf(levels, name));
        public static void LoadLevel(int index) => Load(levels[index], index);
        /// <summary>
        /// Only records the request, whereas Unity's Quit closes the player.
        /// </summary>
        public static void Quit() => quitRequested = true;

        static void Load(string name, int index)
        {
            Host.scene.ForEach(o => o.destroyed = true);
            Host.scene.Clear();
            loadedLevelName = name;
            loadedLevel = index;
        }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> keys;

        static Dictionary<string, int> Keys => keys ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Keys.GetValueOrDefault(key);
        public static void SetInt(string key, int value) { Keys[key] = value; Save(); }
        public static void DeleteAll() { Keys.Clear(); Save(); }
        static void Save() => File.WriteAllLines(FileName, Keys.Select(k => k.Key + "\t" + k.Value));
    }

    /// <summary>What Unity does between the scripts' calls: frames, coroutines and key presses.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> scene = new();
        internal static readonly HashSet<KeyCode> down = new();
        static readonly HashSet<KeyCode> pressed = new();
        static readonly List<Routine> routines = new();

        /// <summary>The key is down during the next frame only.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        /// <summary>One frame: time moves by seconds times Time.timeScale; Start, Update, then coroutines.</summary>
        public static void Step(float seconds)
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            Time.time += seconds * Time.timeScale;
            foreach (var script in scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (!script || !script.enabled || !script.gameObject.activeSelf) continue;
                if (!script.started) { script.started = true; script.Call("Start"); }
                script.Call("Update");
            }
            foreach (var routine in routines.ToArray())
                if (routine.wake <= Time.time) routine.Resume();
        }

        internal class Routine
        {
            readonly MonoBehaviour owner;
            readonly IEnumerator body;
            internal float wake;

            internal Routine(MonoBehaviour owner, IEnumerator body) { this.owner = owner; this.body = body; routines.Add(this); }

            internal void Resume()
            {
                // Here a routine ends only when its owner is destroyed or its body finishes. Unity
                // also stops coroutines when the owner's GameObject is deactivated.
                if (!owner || !body.MoveNext()) { routines.Remove(this); return; }
                wake = Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0);
            }
        }
    }
}
