// Stand-in for the Unity engine (namespace UnityEngine), which cannot run here: only the members
// that the menu scripts, the example and the tests call. It keeps objects, their hierarchy and the
// lifecycle (Awake, OnEnable, Start, coroutines) on its own clock; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }
    }

    public class Object
    {
        /// <summary>A copy of the object, its components and its children, with no parent.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Copy(original);
            copy.name = original.name + "(Clone)";
            if (copy.activeSelf)
            {
                copy.Enable();
            }
            return copy;
        }

        static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            foreach (Component component in original.components)
            {
                // Only the components list is copied, and the Transform is not in it, so the copy
                // keeps none of the original's position, rotation or scale, unlike Unity's
                // Instantiate.
                copy.Attach(component.Copy());
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                Copy(original.transform.GetChild(i).gameObject).transform.SetParent(copy.transform);
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public bool activeSelf { get; private set; }
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>An active object of that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return all.Find(o => o.name == name && o.activeInHierarchy);
        }

        internal static void Clear()
        {
            all.Clear();
        }

        /// <summary>
        /// Deactivating calls no OnDisable and stops no coroutines here, unlike Unity, which does
        /// both.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Enable();
            }
        }

        // Awake where it has not run, then OnEnable, here and in each active child.
        internal void Enable()
        {
            foreach (Component component in components.ToArray())
            {
                (component as MonoBehaviour)?.Enable();
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    transform.GetChild(i).gameObject.Enable();
                }
            }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (activeInHierarchy)
            {
                (component as MonoBehaviour)?.Enable();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            // The Transform is not in components, so GetComponent<Transform>() gives null in this
            // stub, unlike Unity, which returns the object's Transform.
            return (T)components.Find(c => c is T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string name { get { return gameObject.name; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        // A copy with the same field values, for Instantiate.
        internal virtual Component Copy()
        {
            // A shallow copy: a field that points to another object in the original still points
            // there in the copy, whereas Unity's Instantiate points such references at the
            // matching objects in the copy.
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        /// <summary>
        /// Each starts as the zero vector, unlike Unity, where a new Transform has a scale of one.
        /// </summary>
        public Vector3 localScale, localPosition, localEulerAngles;

        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        bool awake, started;

        internal void Enable()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            Call("OnEnable");
            if (!started)
            {
                Engine.Starting(this);
            }
        }

        internal void Begin()
        {
            if (!started && gameObject.activeInHierarchy)
            {
                started = true;
                Call("Start");
            }
        }

        // The lifecycle methods are private, so they are found by name, as Unity does.
        void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }
    }

    /// <summary>The engine's loop: the example and the tests run each frame.</summary>
    public static class Engine
    {
        static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();
        static float time;

        internal static void Starting(MonoBehaviour behaviour)
        {
            if (!starting.Contains(behaviour))
            {
                starting.Add(behaviour);
            }
        }

        // Runs the routine to its next yield, and keeps it until the seconds it waits for have passed.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float seconds = routine.Current is WaitForSeconds wait ? wait.seconds : 0f;
                waiting.Add(new KeyValuePair<float, IEnumerator>(time + seconds, routine));
            }
        }

        /// <summary>Lets the seconds pass, then runs pending Starts and the coroutines that are due.</summary>
        public static void Frame(float seconds)
        {
            time += seconds;
            while (starting.Count > 0)
            {
                MonoBehaviour behaviour = starting[0];
                starting.RemoveAt(0);
                behaviour.Begin();
            }
            foreach (var due in waiting.FindAll(w => w.Key <= time))
            {
                waiting.Remove(due);
                Resume(due.Value);
            }
        }

        /// <summary>Drops every object, pending Start and coroutine, as loading another scene does.</summary>
        public static void Clear()
        {
            GameObject.Clear();
            starting.Clear();
            waiting.Clear();
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AudioSource : Component
    {
        public bool mute;

        public void Play()
        {
            Console.WriteLine("Sound: " + name + " plays");
        }
    }

    public class Animator : Component
    {
    }

    /// <summary>Saved values, kept one key=value a line in playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
                    {
                        string[] pair = line.Split('=');
                        values[pair[0]] = int.Parse(pair[1]);
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // The file is rewritten on every SetInt, whereas Unity by default writes its prefs to
            // disk on Save or when the application quits.
            File.WriteAllLines(FileName, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(FileName);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Opens " + url);
        }

        public static void LoadLevelAsync(string scene)
        {
            // Only prints: no scene is loaded and the current objects stay, unlike Unity.
            Console.WriteLine("Loads scene " + scene);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}

namespace UnityEngine.SceneManagement
{
}
