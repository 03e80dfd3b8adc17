// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the types and members that the
// scripts of src/Assets use, working for real, plus what the example needs to build its scene.
// Engine.cs runs the frames; every change a player would see or hear is one line of Engine.Show.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// In this stub, Object's == and bool test references only, so an object counts as present
        /// whenever it is not null. Unity's versions also treat a destroyed object as null.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !ReferenceEquals(a, b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public AudioSource audio => GetComponent<AudioSource>();

        public void SetActive(bool value)
        {
            if (value != activeSelf)
                Engine.Show(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// In this stub position is a plain field, so children stay put when their parent moves. In
    /// Unity, moving a transform moves its children.
    /// </summary>
    public class Transform : Component
    {
        // positions are world positions: a new parent keeps them, as Unity's does
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => Rotate(new Vector3(xAngle, yAngle, zAngle));
    }

    public enum Space
    {
        Self
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component
    {
    }

    public class GUIText : Component
    {
    }

    public class Renderer : Component
    {
        private bool p_enabled = true;

        public bool enabled
        {
            get => p_enabled;
            set
            {
                if (value != p_enabled)
                    Engine.Show(name + ": sprite " + (value ? "shown" : "hidden"));
                p_enabled = value;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        private Sprite p_sprite;

        public Sprite sprite
        {
            get => p_sprite;
            set
            {
                if (value != p_sprite)
                    Engine.Show(name + ": sprite " + value?.name);
                p_sprite = value;
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        private bool p_mute;
        public AudioClip clip;

        public bool mute
        {
            get => p_mute;
            set
            {
                if (value != p_mute)
                    Engine.Show(name + (value ? ": muted" : ": unmuted"));
                p_mute = value;
            }
        }

        public void Play() => Engine.Show(name + ": plays " + clip?.name);
        public void Stop() => Engine.Show(name + ": stops");
    }

    public static class AudioListener
    {
        private static float p_volume = 1;

        public static float volume
        {
            get => p_volume;
            set
            {
                Engine.Show("volume " + value);
                p_volume = value;
            }
        }

        internal static void Reset() => p_volume = 1;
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
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float d = Distance(current, target);
            if (d <= maxDistanceDelta || d == 0)
                return target;
            float k = maxDistanceDelta / d;
            return new Vector3(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k,
                current.z + (target.z - current.z) * k);
        }

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public struct Quaternion
    {
        private float x, y, z, w;

        private Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        internal static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: around z, then x, then y
        internal static Quaternion Euler(Vector3 e) => Axis(e.y, 0, 1, 0) * Axis(e.x, 1, 0, 0) * Axis(e.z, 0, 0, 1);

        private static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00}, {w:0.00})");
    }

    // an orthographic camera at z -10 looking along z: 100 pixels a unit, the screen 1600 x 1000
    public class Camera
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - 800) / 100, (p.y - 500) / 100, p.z - 10);
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 100 + 800, p.y * 100 + 500, p.z + 10);
        public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(p) };
    }

    public struct Ray
    {
        internal Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // the front collider (the least z) whose unit square holds the point, among the active ones
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (var go in Engine.objects)
            {
                var c = go.GetComponent<Collider>();
                var p = go.transform.position;
                if (c && go.activeInHierarchy && Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.y - ray.origin.y) <= 0.5f
                    && p.z - ray.origin.z <= maxDistance && (!hitInfo.collider || p.z < hitInfo.collider.transform.position.z))
                    hitInfo.collider = c;
            }
            return hitInfo.collider;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static bool b_held, b_down, b_escape;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && b_escape;
        /// <summary>
        /// The button argument is ignored, so every index gives the one finger. In Unity, 1 and 2
        /// are the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => b_down;
        public static bool GetMouseButton(int button) => b_held;
    }

    public enum SystemLanguage
    {
        French,
        Portuguese,
        Russian,
        Spanish,
        Unknown
    }

    public static class Application
    {
        // the machine's culture, as Unity takes the phone's language
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                if (!culture.IsNeutralCulture)
                    culture = culture.Parent;
                // English, and any language this enum lacks, give Unknown here. Unity has its own
                // value for English and many other languages.
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url) => Engine.Show("open " + url);

        public static void Quit()
        {
            Engine.Show("quit");
            Engine.quit = true;
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Random
    {
        internal static System.Random p_random = new System.Random();

        public static int Range(int min, int max) => p_random.Next(min, max);
    }
}

namespace UnityEngine.UI
{
    // c_astronavt has a using of this namespace and uses nothing of it
    internal class Text
    {
    }
}
