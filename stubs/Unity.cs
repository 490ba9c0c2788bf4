// Stand-in for the Unity engine, which no registry serves: only the types and members that the scripts,
// the start and the tests use. It runs frames, messages, coroutines, key input, JSON and scene reloads;
// it draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type required) => Required = required;
        public Type Required { get; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Bounds { public Vector3 size; }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Log10(float f) => (float)Math.Log10(f);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "unity-stand-in");
        /// <summary>Created when read; a test may point it elsewhere.</summary>
        public static string persistentDataPath { get => Directory.CreateDirectory(_persistentDataPath).FullName; set => _persistentDataPath = value; }
    }

    /// <summary>Writes and reads the public and [SerializeField] fields by name, through System.Text.Json.</summary>
    public static class JsonUtility
    {
        private static IEnumerable<FieldInfo> Fields(Type type) =>
            type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));

        public static string ToJson(object obj) => JsonSerializer.Serialize(Fields(obj.GetType()).ToDictionary(f => f.Name, f => f.GetValue(obj)));

        public static T FromJson<T>(string json)
        {
            var obj = RuntimeHelpers.GetUninitializedObject(typeof(T));
            var values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(json);
            foreach (var field in Fields(typeof(T)).Where(f => values.ContainsKey(f.Name)))
            {
                field.SetValue(obj, values[field.Name].Deserialize(field.FieldType));
            }
            return (T)obj;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component { public Vector3 position; }

    public class SpriteRenderer : Component { public Bounds bounds; public bool flipX; }

    public class CanvasGroup : Component { public float alpha; }

    public class MonoBehaviour : Component
    {
        internal bool Awoken, Started;

        /// <summary>Runs the routine to its first yield; `yield return null` resumes it in the next frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Any value yielded, a WaitForSeconds too, resumes the routine next frame here, while
            // Unity waits out such instructions. This stub also returns nothing where Unity
            // returns a Coroutine.
            if (routine.MoveNext())
            {
                SceneManager.Routines.Add(routine);
            }
        }
    }

    public class GameObject
    {
        private readonly List<Component> _components = new();

        public GameObject()
        {
            transform = AddComponent<Transform>();
            SceneManager.Objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal IEnumerable<Component> Components => _components;
        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable, and this stub never does.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            foreach (var require in type.GetCustomAttributes<RequireComponent>().Where(r => !_components.Any(r.Required.IsInstanceOfType)))
            {
                AddComponent(require.Required);
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            _components.Add(component);
            return component;
        }
    }

    /// <summary>Stands in for the scene file's serialized values: sets a field of a component or data object.</summary>
    public static class SceneFile
    {
        public static T Set<T>(this T target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action _listeners;
        public void AddListener(Action listener) => _listeners += listener;
        public void RemoveAllListeners() => _listeners = null;
        public void Invoke() => _listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component { public float value; }

    public class Button : Component { public readonly Events.UnityEvent onClick = new(); }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the value last set for each exposed parameter.</summary>
    public class AudioMixer
    {
        private readonly Dictionary<string, float> _values = new();
        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        /// <summary>
        /// Returns false for a parameter never set, while Unity's mixer reports a value for every
        /// exposed parameter.
        /// </summary>
        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.InputSystem
{
    public class KeyControl
    {
        internal KeyControl(string name) => Name = name;
        internal string Name { get; }
        public bool isPressed { get; private set; }
        public bool wasPressedThisFrame { get; private set; }

        internal void Hold(bool down)
        {
            wasPressedThisFrame = down && !isPressed;
            isPressed = down;
        }
    }

    public class Keyboard
    {
        public static Keyboard current { get; set; }
        public readonly KeyControl aKey = new("a"), dKey = new("d"), eKey = new("e"), leftArrowKey = new("left"), rightArrowKey = new("right"), enterKey = new("enter");

        /// <summary>Host: the named keys are down in this frame, all others up.</summary>
        public void Hold(params string[] keys)
        {
            foreach (var key in new[] { aKey, dKey, eKey, leftArrowKey, rightArrowKey, enterKey })
            {
                key.Hold(keys.Contains(key.Name));
            }
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    /// <summary>Holds the one scene's objects and coroutines; the host loads it once, then runs frames.</summary>
    public static class SceneManager
    {
        internal static readonly List<GameObject> Objects = new();
        internal static readonly List<IEnumerator> Routines = new();
        private static Action _build;
        private static bool _reloadPending;

        /// <summary>
        /// Always build index 0 here, whatever scene was loaded.
        /// </summary>
        public static Scene GetActiveScene() => new Scene();
        /// <summary>
        /// The index is ignored: the one scene built by LoadFirstScene is rebuilt at the start of
        /// the next frame, not the scene with that index as in Unity.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => _reloadPending = true;

        /// <summary>Host: drops every object and builds the scene now, and again as the frame after a LoadScene begins.</summary>
        public static void LoadFirstScene(Action build)
        {
            _build = build;
            _reloadPending = false;
            Objects.Clear();
            Routines.Clear();
            build();
        }

        /// <summary>Host: one frame. Clicks and other UI events run after Awake and Start, before Update.</summary>
        public static void RunFrame(float deltaTime, Action events = null)
        {
            if (_reloadPending)
            {
                LoadFirstScene(_build);
            }
            Time.deltaTime = deltaTime;
            var due = Routines.ToArray();
            Send("Awake", b => !b.Awoken && (b.Awoken = true));
            Send("Start", b => !b.Started && (b.Started = true));
            events?.Invoke();
            Send("Update", b => b.Started);
            foreach (var routine in due.Where(r => !r.MoveNext()))
            {
                Routines.Remove(routine);
            }
            Send("LateUpdate", b => b.Started);
        }

        private static void Send(string message, Func<MonoBehaviour, bool> due)
        {
            foreach (var behaviour in Objects.ToArray().Where(o => o.activeSelf).SelectMany(o => o.Components.OfType<MonoBehaviour>().ToArray()))
            {
                if (due(behaviour))
                {
                    behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
                }
            }
        }
    }
}
