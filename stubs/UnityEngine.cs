// Stand-in for the Unity engine's UnityEngine namespace: only the members this project calls,
// with plain behaviour so the scripts run on .NET without Unity. Not the engine.
//
// What a host has to drive, since there is no engine loop:
// * MonoBehaviour.StepCoroutines() once per frame, to advance coroutines started with StartCoroutine;
// * Time.deltaTime, set to the length of the frame before the frame's work;
// * the Unity messages (Start, Update) are not sent by this stand-in: a host calls them itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>Base of everything that lives in a scene; only the name is kept.</summary>
    public class Object
    {
        public virtual string name { get; set; }
    }

    /// <summary>A part of a GameObject. Created by GameObject.AddComponent, which sets gameObject.</summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject == null ? null : gameObject.transform; }
        }

        /// <summary>The Unity 4 shortcut: the Camera on the same GameObject, or null.</summary>
        public Camera camera
        {
            get { return gameObject == null ? null : gameObject.GetComponent<Camera>(); }
        }

        public override string name
        {
            get { return gameObject == null ? base.name : gameObject.name; }
            set
            {
                if (gameObject == null) base.name = value;
                else gameObject.name = value;
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>Handle of a coroutine started by MonoBehaviour.StartCoroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> frames = new Stack<IEnumerator>();

        public bool isDone { get; internal set; }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        /// <summary>
        /// Runs the coroutine at once up to its first yield, as Unity does, then keeps it for StepCoroutines.
        /// A yielded WWW or Coroutine is waited for; a yielded IEnumerator runs as a nested coroutine;
        /// any other yielded value (null included) waits one frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            Coroutine co = new Coroutine();
            co.frames.Push(routine);
            Advance(co);
            if (!co.isDone) running.Add(co);
            return co;
        }

        /// <summary>One frame of coroutines: each running coroutine whose wait is over moves to its next yield.</summary>
        public static void StepCoroutines()
        {
            Coroutine[] snapshot = running.ToArray();
            foreach (Coroutine co in snapshot)
            {
                if (!co.isDone && !IsWaiting(co.frames.Peek().Current)) Advance(co);
                if (co.isDone) running.Remove(co);
            }
        }

        static bool IsWaiting(object yielded)
        {
            if (yielded is WWW www) return !www.isDone;
            if (yielded is Coroutine other) return !other.isDone;
            return false;
        }

        // Moves the coroutine on until it yields something to wait for, or ends. An exception ends the
        // coroutine and is logged, as Unity does.
        static void Advance(Coroutine co)
        {
            while (co.frames.Count > 0)
            {
                IEnumerator top = co.frames.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    co.frames.Clear();
                    break;
                }
                if (!more)
                {
                    co.frames.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.frames.Push(nested);
                    continue;
                }
                return;
            }
            co.isDone = true;
        }
    }

    /// <summary>An object in the scene: a name, a Transform and a list of components.</summary>
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();

        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AttachComponent(new Transform());
            all.Add(this);
        }

        public Transform transform
        {
            get { return GetComponent<Transform>(); }
        }

        /// <summary>The first created GameObject with this name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in all)
            {
                if (go.name == name) return go;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            AttachComponent(component);
            return component;
        }

        /// <summary>The first component that is a T, or null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return default;
        }

        void AttachComponent(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is Camera cam) Camera.Register(cam);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    /// <summary>A 4x4 matrix; mRC is row R, column C.</summary>
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

        public void SetColumn(int index, Vector4 column)
        {
            switch (index)
            {
                case 0: m00 = column.x; m10 = column.y; m20 = column.z; m30 = column.w; break;
                case 1: m01 = column.x; m11 = column.y; m21 = column.z; m31 = column.w; break;
                case 2: m02 = column.x; m12 = column.y; m22 = column.z; m32 = column.w; break;
                case 3: m03 = column.x; m13 = column.y; m23 = column.z; m33 = column.w; break;
                default: throw new IndexOutOfRangeException("Matrix4x4 column index " + index);
            }
        }
    }

    /// <summary>A rotation as a unit quaternion (x, y, z: the vector part; w: the scalar part).</summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        /// <summary>A rotation of angle degrees around axis (right-handed about the axis as given; the axis is normalised).</summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (length < 1e-12) return identity;
            double half = angle * Math.PI / 360.0;
            double s = Math.Sin(half) / length;
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

        /// <summary>The rotation b followed by a.</summary>
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>The vector v rotated by q (q v q*).</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // t = 2 (q.xyz x v); v' = v + w t + q.xyz x t
            float tx = 2f * (q.y * v.z - q.z * v.y);
            float ty = 2f * (q.z * v.x - q.x * v.z);
            float tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
        }
    }

    /// <summary>Position and rotation of a GameObject, in world space (there is no parenting).</summary>
    public sealed class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        /// <summary>Rotates by angle degrees around axis, the axis given in the object's own frame.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        /// <summary>Rotates position and rotation by angle degrees around the world-space axis through point.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }

        public static bool operator ==(Color lhs, Color rhs)
        {
            return lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a;
        }

        public static bool operator !=(Color lhs, Color rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return other is Color c && this == c;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(r, g, b, a);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    /// <summary>A camera component. main is the first camera added to a GameObject.</summary>
    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();

        public static Camera main
        {
            get { return cameras.Count > 0 ? cameras[0] : null; }
        }

        internal static void Register(Camera cam)
        {
            cameras.Add(cam);
        }

        public Color backgroundColor { get; set; }

        /// <summary>Vertical field of view in degrees (the Unity 4 name).</summary>
        public float fov { get; set; } = 60f;

        /// <summary>Kept as set; not derived from the transform.</summary>
        public Matrix4x4 worldToCameraMatrix { get; set; }
    }

    /// <summary>Frame timing. There is no engine clock: the host sets deltaTime for each frame.</summary>
    public static class Time
    {
        public static float deltaTime { get; set; } = 0.02f;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    /// <summary>The display and the window. There is no display here: fixed sizes that SetResolution changes.</summary>
    public static class Screen
    {
        static Resolution monitor = new Resolution { width = 1920, height = 1080 };

        public static Resolution currentResolution { get { return monitor; } }
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        static string dataPath;

        public static bool runInBackground { get; set; }

        /// <summary>
        /// The folder for files that persist between runs: the one set here, else $ROUTERSIM_DATA, else
        /// ~/RouterSimData (the temporary folder's RouterSimData when there is no home folder). Created when read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = dataPath;
                if (string.IsNullOrEmpty(path)) path = Environment.GetEnvironmentVariable("ROUTERSIM_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    if (string.IsNullOrEmpty(home)) home = Path.GetTempPath();
                    path = Path.Combine(home, "RouterSimData");
                }
                path = Path.GetFullPath(path);
                Directory.CreateDirectory(path);
                return path;
            }
            set { dataPath = value; }
        }
    }

    /// <summary>
    /// Small persistent settings, kept in persistentDataPath/PlayerPrefs.txt, one "int|string TAB key TAB value"
    /// line each. Every change is written to the file at once; Save() writes it again.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, object> values;
        static string loadedFrom;

        public static bool HasKey(string key)
        {
            return Load().ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Load().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load()[key] = value;
            Write();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Load().TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Load()[key] = value ?? string.Empty;
            Write();
        }

        public static void DeleteAll()
        {
            Load().Clear();
            Write();
        }

        public static void Save()
        {
            Load();
            Write();
        }

        static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, FileName);
        }

        // Reads the file the first time, and again whenever persistentDataPath has changed.
        static Dictionary<string, object> Load()
        {
            string path = FilePath();
            if (values != null && loadedFrom == path) return values;

            values = new Dictionary<string, object>();
            loadedFrom = path;
            if (!File.Exists(path)) return values;

            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]);
                string text = Unescape(parts[2]);
                if (parts[0] == "int" && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
                else if (parts[0] == "string") values[key] = text;
            }
            return values;
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string kind = kv.Value is int ? "int" : "string";
                string text = kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)kv.Value;
                sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(loadedFrom, sb.ToString(), Encoding.UTF8);
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>An image. The stand-in does not decode pixels: it only knows its name.</summary>
    public sealed class Texture2D : Object
    {
        internal Texture2D(string name)
        {
            this.name = name;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A Texture2D named path when the file Resources/&lt;path&gt;.png exists beside the executable, else null.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return File.Exists(file) ? new Texture2D(path) : null;
        }
    }

    /// <summary>
    /// A web request that is never sent: the stand-in makes no network call. It is done at once.
    /// </summary>
    public sealed class WWW
    {
        public WWW(string url)
        {
        }

        public bool isDone { get { return true; } }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s ?? string.Empty);
        }
    }

    /// <summary>Log messages go to Debug.output (standard error by default), never to standard output.</summary>
    public static class Debug
    {
        public static TextWriter output { get; set; } = System.Console.Error;

        public static void Log(object message)
        {
            Write(string.Empty, message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        static void Write(string prefix, object message)
        {
            TextWriter w = output;
            if (w == null) return;
            w.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
            w.Flush();
        }
    }

    public enum KeyCode
    {
        None,
        Backspace,
        Tab,
        Return,
        Escape,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
    }

    public class GUIContent
    {
        public GUIContent()
        {
        }

        public GUIContent(string text)
        {
            this.text = text;
        }

        public string text { get; set; } = string.Empty;
    }

    public class GUIStyle
    {
        public bool wordWrap { get; set; }
    }
}
