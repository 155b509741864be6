// A stand-in for the Unity engine, not Unity itself: only the members that Evbefen's scripts and its example call,
// with a player loop on a simulated clock that the host steps one fixed frame (0.02 s) at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        // a copy of the component on a new GameObject; a video starts again from its beginning
        public static Object Instantiate(Object original)
        {
            var component = (Component)original;
            // Unlike Unity, which copies the whole GameObject with all its components, only this
            // one component is copied.
            var copy = (Component)component.MemberwiseClone();
            copy.gameObject = new GameObject(component.name + "(Clone)");
            copy.gameObject.components.Add(copy);
            if (copy is Video.VideoPlayer video) video.started = PlayerLoop.time;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // calls the named method, private ones too, on every script of this object
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList())
            {
                var method = component.GetType().GetMethod(methodName, PlayerLoop.Any);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // runs the named coroutine at once up to its first yield; the player loop resumes it
        public void StartCoroutine(string methodName) =>
            PlayerLoop.Resume((IEnumerator)GetType().GetMethod(methodName, PlayerLoop.Any).Invoke(this, null));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity returns the first enabled camera tagged MainCamera. This stub takes the first
        /// camera of any tag.
        /// </summary>
        public static Camera main => PlayerLoop.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        // Assets/Resources/<path>.txt, which the build copies beside its output
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static void Quit() => PlayerLoop.quit = true;
    }

    // what Unity's player does: the host calls Step once a fixed frame, and stops when quit is set
    public static class PlayerLoop
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new();
        static readonly List<(IEnumerator routine, double due)> waiting = new();
        static int frame;
        internal static double time => frame * 0.02;
        public static bool quit { get; internal set; }

        public static void NewScene()
        {
            objects.Clear();
            waiting.Clear();
            frame = 0;
            quit = false;
        }

        public static void Step()
        {
            var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            var fresh = scripts.Where(s => !s.started).ToList();
            // Unity calls Awake as soon as AddComponent runs on an active object. This stub waits
            // for the next Step.
            fresh.ForEach(s => Call(s, "Awake"));
            fresh.ForEach(s => { s.started = true; Call(s, "Start"); });
            // Unity skips FixedUpdate for disabled scripts and inactive objects. This stub calls
            // it on every script.
            scripts.ForEach(s => Call(s, "FixedUpdate"));
            frame++;
            foreach (var w in waiting.Where(w => w.due <= time).ToList())
            {
                waiting.Remove(w);
                Resume(w.routine);
            }
        }

        static void Call(MonoBehaviour script, string name) => script.GetType().GetMethod(name, Any)?.Invoke(script, null);

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext()) waiting.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.Video
{
    // a blank placeholder video: it plays for its length in seconds from when it was instantiated, while enabled
    public class VideoPlayer : Behaviour
    {
        public Camera targetCamera;
        public double length;
        internal double started;
        public bool isPlaying => enabled && PlayerLoop.time - started < length;
    }
}
