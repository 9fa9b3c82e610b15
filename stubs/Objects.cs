// Stand-in for the Unity engine: objects, components, the transform hierarchy, Instantiate and
// Destroy, written from the calls that the scripts and the host make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the object with its children and its components' field values; a field that points
        /// into the original's hierarchy points into the copy. The copy has no parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Every instance field, private or not, is copied below, where Unity copies only the
            // fields it serializes.
            var map = new Dictionary<object, object>();
            var copy = Copy(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            field.SetValue(pair.Value, Remap(field.GetValue(from), map));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject from, Transform parent, Dictionary<object, object> map)
        {
            // The copy keeps the original's name, where Unity adds "(Clone)" to the name of the
            // copy it returns.
            var to = new GameObject(from.name) { tag = from.tag, layer = from.layer };
            to.SetActive(from.activeSelf);
            to.transform.parent = parent;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (var c in from.components.Where(c => !(c is Transform)))
                map[c] = to.Add(c.GetType());
            foreach (var child in from.transform.children.ToList())
                Copy(child.gameObject, to.transform, map);
            return to;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Object[] array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
                return copy;
            }
            return value;
        }

        /// <summary>Takes effect at the end of the frame, or t seconds later; the earliest call wins.</summary>
        public static void Destroy(GameObject obj, float t = 0f)
        {
            float due = Time.time + t;
            if (!Engine.doomed.TryGetValue(obj, out var before) || due < before) Engine.doomed[obj] = due;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        /// <summary>A new object belongs to the scene that is loaded.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>This object first, then its active children.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            return transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Only an exact name is matched here, where Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string value) => gameObject.CompareTag(value);
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            // Inactive parents are searched too, where Unity by default skips components on
            // inactive objects.
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the coroutine up to its first yield now; the frame carries it on.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Console.WriteLine(message);
    }

    /// <summary>A child keeps its offset from its parent and turns with it.</summary>
    public sealed class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => up;
            set
            {
                var p = position;
                var r = rotation;
                up?.children.Remove(this);
                // World scale is not kept here, where Unity adjusts localScale so the world scale
                // stays the same.
                up = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // The parents' scale is left out, where Unity scales a child's offset by its parents'
            // scale.
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        /// <summary>A direct child by name, active or not.</summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 point)
        {
            var d = point - position;
            if (d.magnitude > 0f) rotation = Quaternion.LookRotation(d);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 v) => position += rotation * v;
    }
}
