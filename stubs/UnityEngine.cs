// Stand-in for the Unity engine (namespace UnityEngine): only the members that the game's scripts call.
// Unity itself is not here; Host (UnityHost.cs) does the engine's part of running a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void DontDestroyOnLoad(Object target)
        {
            // There is only one scene, so nothing is ever unloaded.
        }

        /// <summary>
        /// Takes effect at once and acts only on a GameObject: it is marked destroyed and leaves
        /// the host's list at once, while Unity destroys the object after the current frame's
        /// update and also removes a component passed to it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.destroyed = true;
                Host.objects.Remove(gameObject);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy =>
            !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            // Matches the whole name exactly; Unity's Find also accepts a path through the
            // hierarchy written with slashes.
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Awake is sent at once even when the object is inactive, and OnEnable is never sent;
        /// Unity calls Awake only once the object is active and then calls OnEnable.
        /// </summary>
        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Host.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only turning an active object off sends a message (OnDisable, down through active
        /// children); turning it on sends nothing here, where Unity would call OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive && !value)
            {
                Disable(this);
            }
        }

        static void Disable(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToList())
            {
                Host.Send(component, "OnDisable");
            }
            foreach (Transform child in gameObject.transform.children.Where(c => c.gameObject.activeSelf))
            {
                Disable(child.gameObject);
            }
        }

        /// <summary>Calls the method on every component that has it: with the value when it takes one.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToList())
            {
                Host.Send(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                t.gameObject.SendMessage(methodName, value);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Transform parent { get; private set; }

        /// <summary>
        /// Only relinks parent and children; Unity's SetParent keeps the world position by default
        /// by changing localPosition, but here localPosition stays as it was.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeTime;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Vector2Int
    {
        public int x, y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AnimationCurve
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    /// <summary>Stands for the speaker: a clip played is printed by name.</summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[speaker] plays " + clip.name);
        }
    }

    /// <summary>Stands for the renderer: a state played is printed by name.</summary>
    public class Animator : Component
    {
        /// <summary>
        /// Does nothing here; Unity's Rebind rebinds the animated properties and resets the
        /// Animator's state.
        /// </summary>
        public void Rebind()
        {
        }

        public void Play(string stateName)
        {
            Console.WriteLine($"[renderer] {gameObject.name} plays {stateName}");
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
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
        /// <summary>Stands for the browser: the address is printed.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[browser] opens " + url);
        }
    }

    /// <summary>Values live in memory; Save (and the host's quit) writes them to a file in the working
    /// directory, which the next start reads.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";

        static readonly Dictionary<string, object> values = File.Exists(FileName)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FileName)).ToDictionary(
                pair => pair.Key,
                pair => pair.Value.ValueKind == JsonValueKind.Number ? (object)pair.Value.GetInt32() : pair.Value.GetString())
            : new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        public static void Save()
        {
            File.WriteAllText(FileName, JsonSerializer.Serialize(values));
        }
    }

    public static class Resources
    {
        /// <summary>The file Resources/&lt;path&gt;.json or .txt under the working directory, or null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored and a found file always comes back as a TextAsset,
            // while Unity returns an asset of the asked type from the build's Resources folders.
            string file = new[] { ".json", ".txt" }.Select(ext => Path.Combine("Resources", path + ext)).FirstOrDefault(File.Exists);
            return file == null ? null : new TextAsset(File.ReadAllText(file));
        }
    }

    /// <summary>Calls, by reflection, the static method of the stand-in class whose full C# name is the Java
    /// class name.</summary>
    public class AndroidJavaClass
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            // The lookup is in the assembly named Stubs, and the second argument true makes it
            // throw when no such class exists.
            type = Type.GetType(className + ", Stubs", true);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Call(methodName, args);
        }

        object Call(string methodName, object[] args)
        {
            return type.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, args);
        }
    }
}
