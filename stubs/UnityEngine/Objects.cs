// Stand-in for the Unity engine: objects, components and the transform hierarchy that src/ uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        // A destroyed object compares equal to null and converts to false, as in Unity.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Clone(original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Clone(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.eulerAngles = rotation.euler;
            return copy;
        }

        /// <summary>Copies the object with its children and components; references inside the copy point at the copy.</summary>
        static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Object c in map.Values)
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object nv)) f.SetValue(c, nv);
            if (copy.activeInHierarchy) copy.AwakeActive();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            copy.components.Clear();
            foreach (Component c in source.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            copy.transform = (Transform)map[source.transform];
            copy.transform.children = new List<Transform>();
            copy.transform._parent = null;
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        public static void Destroy(Object o) { if (o) Engine.destroyQueue.Add(o); }

        public static T FindObjectOfType<T>() where T : Object =>
            FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>The components of type T on active objects, in the order the objects were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value && activeInHierarchy) AwakeActive();
        }

        /// <summary>Awake, once, for the behaviours of this object and of its active children.</summary>
        internal void AwakeActive()
        {
            foreach (MonoBehaviour m in GetComponentsInChildren().OfType<MonoBehaviour>().ToList())
                if (m.gameObject.activeInHierarchy) Engine.Awake(m);
        }

        /// <summary>Adds a component; a UI component turns the transform into a RectTransform, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(T).Namespace == "UnityEngine.UI" && !(transform is RectTransform))
            {
                var rt = new RectTransform { gameObject = this, _parent = transform._parent, children = transform.children, position = transform.position, localScale = transform.localScale };
                if (rt._parent != null) rt._parent.children[rt._parent.children.IndexOf(transform)] = rt;
                foreach (Transform child in rt.children) child._parent = rt;
                components[0] = transform = rt;
            }
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Itself first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T c = GetComponent<T>();
            if (c != null) return c;
            foreach (Transform child in transform.children)
                if (child.gameObject.activeSelf && (c = child.gameObject.GetComponentInChildren<T>()) != null) return c;
            return default;
        }

        internal IEnumerable<Component> GetComponentsInChildren() =>
            components.Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren()));

        /// <summary>An active object by name, or by a path such as "/Canvas/EnergySlider".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/', 2);
            if (parts.Length == 1 && !name.StartsWith("/"))
                return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
            GameObject root = Engine.objects.FirstOrDefault(g => g.transform.parent == null && g.name == parts[0]);
            GameObject found = parts.Length == 1 ? root : root?.transform.Find(parts[1])?.gameObject;
            return found != null && found.activeInHierarchy ? found : null;
        }

        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        Vector3 euler;
        /// <summary>World position; moving a parent leaves its children where they are.</summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public Transform parent => _parent;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(localScale, _parent.lossyScale);

        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float a) => ((a % 360) + 360) % 360;

        public void Rotate(float x, float y, float z) => eulerAngles = euler + new Vector3(x, y, z);
        public Vector3 up => Turn(new Vector3(0, 1, 0));
        public Vector3 right => Turn(new Vector3(1, 0, 0));

        /// <summary>Turns a vector by the Euler angles, z first, then x, then y, as Unity does.</summary>
        Vector3 Turn(Vector3 v)
        {
            float z = euler.z * Mathf.Deg2Rad, x = euler.x * Mathf.Deg2Rad, y = euler.y * Mathf.Deg2Rad;
            v = new Vector3(v.x * Mathf.Cos(z) - v.y * Mathf.Sin(z), v.x * Mathf.Sin(z) + v.y * Mathf.Cos(z), v.z);
            v = new Vector3(v.x, v.y * Mathf.Cos(x) - v.z * Mathf.Sin(x), v.y * Mathf.Sin(x) + v.z * Mathf.Cos(x));
            return new Vector3(v.x * Mathf.Cos(y) + v.z * Mathf.Sin(y), v.y, -v.x * Mathf.Sin(y) + v.z * Mathf.Cos(y));
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
        }

        /// <summary>A child by name or by a path such as "PanelVisit/Text", inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public Transform FindChild(string path) => Find(path);
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Time.time + time));
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class GUISkin : Object { }
    public class GUIStyle { }
    public enum TextureWrapMode { Repeat, Clamp }
    public class Texture : Object { public TextureWrapMode wrapMode = TextureWrapMode.Clamp; }

    public class Material : Object
    {
        public Texture mainTexture;
        public void SetTexture(string property, Texture t) { if (property == "_MainTex") mainTexture = t; }
    }

    public class Mesh : Object { public Vector2[] uv = new Vector2[4]; }
    public class MeshFilter : Component { public Mesh mesh; }
    public class Renderer : Behaviour { public Material material; public Material sharedMaterial { get => material; set => material = value; } }
    public class MeshRenderer : Renderer { }
    public class TextMesh : Component { public string text; }
    public class ParticleSystem : Component { }
    public class GUITexture : Behaviour { public Rect pixelInset; }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;
        /// <summary>Disabling the source or its object stops it, as in Unity.</summary>
        public bool isPlaying => playing && enabled && gameObject.activeInHierarchy;
        public void Play() => playing = enabled && gameObject.activeInHierarchy;
        public void Stop() => playing = false;
    }

    public static class AudioListener { public static bool pause; }

    public class AnimationEvent { public float time; public string functionName; }
    public class AnimationClip : Object { public float length; public AnimationEvent[] events = new AnimationEvent[0]; }
    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips; }

    /// <summary>Plays the first clip once, by unscaled time times speed, and sends each event it passes.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        float time;

        public void SetTime(double t) => time = (float)t;

        internal void Advance(float dt)
        {
            AnimationClip clip = runtimeAnimatorController.animationClips[0];
            float next = Math.Min(time + dt * speed, clip.length);
            foreach (AnimationEvent e in clip.events)
                if (e.time > time && e.time <= next) Engine.Send(gameObject, e.functionName);
            time = next;
        }
    }

    /// <summary>Named only by the script that keeps a handle to the Android ad plug-in; nothing here talks to Android.</summary>
    public class AndroidJavaObject { }
}

namespace UnityEngine.SceneManagement { class Placeholder { } }
namespace UnityEngine.SocialPlatforms { class Placeholder { } }
