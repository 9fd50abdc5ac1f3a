// Stand-in for the Unity engine (UnityEngine): objects, components and their lifecycle, scenes, time, input,
// prefs and JSON, run in-process with nothing drawn; the host drives it frame by frame through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static HashSet<KeyCode> released = new HashSet<KeyCode>();
        internal static int frame;
        internal static string activeScene = "";
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static List<Action> later = new List<Action>();
        static AsyncOperation pendingLoad;
        static string pendingScene;
        static int pendingFrame;
        static bool building;

        public static event Action Resetting;

        public static bool QuitRequested { get; internal set; }

        public static IEnumerable<GameObject> Roots => roots.ToArray();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
                throw new ArgumentException("No scene is registered as " + name);
            foreach (var root in roots.Where(root => !root.persistent).ToArray())
                Object.Destroy(root);
            activeScene = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (var root in roots.ToArray())
                Wake(root);
        }

        public static void RunFrame(float delta)
        {
            frame++;
            Time.deltaTime = Time.unscaledDeltaTime = delta;
            Time.time += delta;
            released = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
            var actions = later;
            later = new List<Action>();
            foreach (var action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            if (pendingLoad != null && frame > pendingFrame)
            {
                var operation = pendingLoad;
                pendingLoad = null;
                LoadScene(pendingScene);
                operation.isDone = true;
            }
            var behaviours = new List<Behaviour>();
            foreach (var root in roots.ToArray())
                Collect(root, behaviours);
            foreach (var b in behaviours)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (var b in behaviours.Where(b => b.started && Runs(b)))
                Call(b, "Update");
            foreach (var routine in routines.ToArray())
                routine.Resume();
            routines.RemoveAll(r => r.done);
            foreach (var b in behaviours.Where(b => b.started && Runs(b)))
                Call(b, "LateUpdate");
            released.Clear();
        }

        public static void ReleaseKey(KeyCode key) => pendingKeys.Add(key);
        public static void SetScreenSize(int width, int height) => Screen.SetResolution(width, height, true);

        public static void Reset()
        {
            foreach (var root in roots.ToArray())
                Object.Destroy(root);
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
            frame = 0;
            QuitRequested = false;
            later.Clear();
            routines.Clear();
            pendingKeys.Clear();
            released.Clear();
            pendingLoad = null;
            activeScene = "";
            PlayerPrefs.Reload();
            Resetting?.Invoke();
        }

        public static void Later(Action action) => later.Add(action);

        internal static AsyncOperation RequestScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return null;
            }
            pendingScene = name;
            pendingFrame = frame;
            return pendingLoad = new AsyncOperation();
        }

        internal static bool HasScene(string name) => scenes.ContainsKey(name);

        // Awake for every component that is now active in the hierarchy and never woke.
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy)
                return;
            foreach (var c in go.components.ToArray())
            {
                if (!c.awoken && !c.destroyed && go.activeInHierarchy)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            }
            foreach (var child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        // Coroutines end with their behaviour, and when its object stops being active.
        internal static void StopInactive()
        {
            foreach (var routine in routines.Where(r => r.owner == null || !r.owner.gameObject.activeInHierarchy))
                routine.done = true;
        }

        // Lifecycle methods are found by name on the most derived type that declares them, any access.
        internal static void Call(Component c, string name)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                        null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = method;
            }
            try
            {
                if (method?.Invoke(c, null) is IEnumerator routine && c is MonoBehaviour behaviour)
                    behaviour.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static bool Runs(Behaviour b) => b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        static void Collect(GameObject go, List<Behaviour> behaviours)
        {
            behaviours.AddRange(go.components.OfType<Behaviour>());
            foreach (var child in go.transform.children)
                Collect(child.gameObject, behaviours);
        }
    }

    public class Object
    {
        internal bool destroyed;
        string _name = "";

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);

        // At once, not at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                else
                    Engine.roots.Remove(go);
                Kill(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                Kill(c);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
            Engine.StopInactive();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var root in Engine.roots)
            {
                var found = Find<T>(root);
                if (found != null)
                    return found;
            }
            return null;
        }

        static T Find<T>(GameObject go) where T : Object
        {
            if (!go.activeSelf)
                return null;
            var found = go.components.OfType<T>().FirstOrDefault();
            foreach (var child in go.transform.children)
            {
                if (found == null)
                    found = Find<T>(child.gameObject);
            }
            return found;
        }

        static void Kill(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
                Kill(child.gameObject);
            foreach (var c in go.components.ToArray())
                Kill(c);
            go.destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c.awoken)
                Engine.Call(c, "OnDestroy");
            c.destroyed = true;
        }

        static Object Clone(Object original, Vector3? position)
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(source, map);
            foreach (var pair in map.Where(pair => pair.Key is Component))
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            root.name = source.name + "(Clone)";
            if (position.HasValue)
                root.transform.localPosition = position.Value;
            root.transform.SetParent(null);
            return original is Component ? map[original] : root;
        }

        // A fresh tree of objects and fresh components, whose own initializers run; fields are copied after.
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                component.gameObject = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Public fields, as Unity serializes them; a reference into the copied tree points into the copy.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var value = field.GetValue(from);
                if (value is Object o && map.TryGetValue(o, out var mapped))
                {
                    value = mapped;
                }
                else if (value is Array array)
                {
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        if (copy.GetValue(i) is Object element && map.TryGetValue(element, out var mappedElement))
                            copy.SetValue(mappedElement, i);
                    }
                    value = copy;
                }
                field.SetValue(to, value);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            if (root)
                Engine.roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                Engine.Wake(this);
            else
                Engine.StopInactive();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
                return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal bool done;

        // Runs on to the next yield that has to wait (a CustomYieldInstruction that is already over does not).
        internal void Step()
        {
            try
            {
                do
                {
                    done = !routine.MoveNext();
                    wait = routine.Current;
                    frame = Engine.frame;
                }
                while (!done && wait is CustomYieldInstruction instruction && !instruction.keepWaiting);
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e);
            }
        }

        // yield null waits for the next frame, an AsyncOperation until it is done, a CustomYieldInstruction
        // while it keeps waiting.
        internal void Resume()
        {
            if (done || frame == Engine.frame)
                return;
            bool ready = wait is AsyncOperation operation ? operation.isDone
                : wait is CustomYieldInstruction instruction ? !instruction.keepWaiting
                : !(wait is Coroutine coroutine) || coroutine.done;
            if (ready)
                Step();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        internal Transform()
        {
        }

        public Transform parent { get; internal set; }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform p) => SetParent(p, true);

        // No world maths: the local values stay as they are either way.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (parent != null)
                parent.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parent = p;
            if (p != null)
                p.children.Add(this);
            else
                Engine.roots.Add(gameObject);
            Engine.Wake(gameObject);
            Engine.StopInactive();
        }

        public void SetAsLastSibling()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Add(this);
            }
            else
            {
                Engine.roots.Remove(gameObject);
                Engine.roots.Add(gameObject);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);

        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        // No layout: the size is sizeDelta.
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                var change = value - offsetMin;
                sizeDelta -= change;
                anchoredPosition += Vector2.Scale(change, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                var change = value - offsetMax;
                sizeDelta += change;
                anchoredPosition += Vector2.Scale(change, pivot);
            }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest();
            Engine.Later(() =>
            {
                request.assetBundle = new AssetBundle { name = Path.GetFileName(path) };
                request.isDone = true;
            });
            return request;
        }

        // The art is not in the project: a blank sprite, with a texture, named after the asset.
        public T LoadAsset<T>(string name) where T : Object
        {
            if (!_sprites.TryGetValue(name, out var sprite))
                _sprites[name] = sprite = new Sprite { name = name, texture = new Texture2D { name = name } };
            return sprite as T ?? sprite.texture as T;
        }

        public string[] GetAllScenePaths() => Engine.HasScene(name) ? new[] { name } : new string[0];
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => !_predicate();
    }

    public struct Vector2(float x, float y)
    {
        public float x = x, y = y;

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override bool Equals(object other) => other is Vector2 v && x == v.x && y == v.y;
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3(float x, float y, float z = 0)
    {
        public float x = x, y = y, z = z;

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color(float r, float g, float b, float a = 1f)
    {
        public float r = r, g = g, b = b, a = a;

        public static Color white => new Color(1, 1, 1);
        public static bool operator ==(Color x, Color y) =>
            (x.r - y.r) * (x.r - y.r) + (x.g - y.g) * (x.g - y.g) + (x.b - y.b) * (x.b - y.b) + (x.a - y.a) * (x.a - y.a) < 1e-10f;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Color32(byte r, byte g, byte b, byte a)
    {
        public byte r = r, g = g, b = b, a = a;

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        public override string ToString() => "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
    }

    public struct Rect(float x, float y, float width, float height)
    {
        public float x = x, y = y, width = width, height = height;

        public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();

        public static int Range(int min, int max) => _random.Next(min, max);
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.released.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static string version => typeof(Object).Assembly.GetName().Version.ToString(3);
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        // DoNotVerify: the same folder, also when it does not exist yet.
        public static string persistentDataPath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "FourPics");

        public static void Quit() => Engine.QuitRequested = true;
        public static void OpenURL(string url) => Console.Error.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
#if DEBUG
        public static bool isDebugBuild => true;
#else
        public static bool isDebugBuild => false;
#endif

        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogError(object message) => Log("Error: " + message);
    }

    // Kept in memory; Save writes them all to PlayerPrefs.json in persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, object> Values => _values ??= Load();
        internal static void Reload() => _values = Load();

        static Dictionary<string, object> Load()
        {
            if (!File.Exists(FilePath))
                return new Dictionary<string, object>();
            return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)).ToDictionary(
                pair => pair.Key, pair => pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : (object)pair.Value.GetString());
        }

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    // Public fields only, as Unity serializes them; properties are neither read nor written.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { DropProperties } }
        };

        static void DropProperties(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if (info.Properties[i].AttributeProvider is PropertyInfo)
                    info.Properties.RemoveAt(i);
            }
        }

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
